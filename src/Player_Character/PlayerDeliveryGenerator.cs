/*
 * Drops recovery items at random spots around the player on a long timer tied to the
 * RECOVERY_ITEM_DELIVERY buff level. It reuses the PlayerCreaterBase level replay but overrides
 * InstanceProc, so the wait uses BuffCoolDownDecFix. Each cycle LoopInstance instantiates
 * intMakeLimit new copies of preRecveryItem, a short wait apart. RandomSet places each copy.
 */
using Assets.script.AttackObj;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerDeliveryGenerator : PlayerCreaterBase
    {
        private const int INIT_SECONDRY_DELAY = 10;
        private const int INIT_DELI_CONT = 1;
        private const int INIT_DELAY = 600;
        private const int DELIVERI_DEC = 30;
        private const float MAKE_MAX_DISTANCE = 15f;

        /// <summary>
        /// Items per drop: 1 at Lv1, 2 at Lv8 and 3 at Lv9.
        /// </summary>
        private int intMakeLimit;

        [SerializeField, Tooltip("生成元回復アイテム")]
        private GameObject preRecveryItem;

        /// <summary>
        /// ランダムセット
        /// </summary>
        /// <param name="wrkObj"></param>
        private void RandomSet(GameObject wrkObj)
        {
            wrkObj.SetActive(true);
            // Items start high above the ground, at y 100.
            const float YPOS = 100.0f;
            //初期値は自分の位置情報
            wrkObj.transform.position = transform.position;
            // Only x and z of a point inside a sphere of radius 15 are used, so the horizontal
            // offset is at most 15. For example, (3, -8, 4) puts the item at player x + 3, y 100,
            // player z + 4.
            Vector3 vec3Rd = Random.insideUnitSphere * MAKE_MAX_DISTANCE;
            //座標をランダムで算出し、オブジェクトの配置
            wrkObj.transform.position = new Vector3(wrkObj.transform.position.x + vec3Rd.x,
                                                    YPOS,
                                                    wrkObj.transform.position.z + vec3Rd.z);
        }
        /// <summary>
        /// Lv9になっているか
        /// </summary>
        protected override void Lv9Setting()
        {
            base.Lv9Setting();
            //9レベルになったときの設定
            intMakeLimit = 3;
        }
        /// <summary>
        /// Lv8になっているか
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            //8レベルになったときの設定
            intMakeLimit = 2;
        }
        /// <summary>
        /// Lv7になっているか
        /// </summary>
        protected override void Lv7Setting()
        {
            // The delay falls by 30 per level, from 600 at Lv1 to 420 at Lv7. Lv8 and Lv9 keep
            // 420.
            base.Lv7Setting();
            //7レベルになったときの設定
            intDelayTime = 420;
        }
        /// <summary>
        /// Lv6になっているか
        /// </summary>
        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            //6レベルになったときの設定
            intDelayTime = 450;
        }
        /// <summary>
        /// Lv5になっているか
        /// </summary>
        protected override void Lv5Setting()
        {
            base.Lv5Setting();
            //5レベルになったときの設定
            intDelayTime = 480;
        }
        /// <summary>
        /// Lv4になっているか
        /// </summary>
        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            //4レベルになったときの設定
            intDelayTime = 510;
        }
        /// <summary>
        /// Lv3になっているか
        /// </summary>
        protected override void Lv3Setting()
        {
            base.Lv3Setting();
            //3レベルになったときの設定
            intDelayTime = 540;
        }
        /// <summary>
        /// Lv2になっているか
        /// </summary>
        protected override void Lv2Setting()
        {
            base.Lv2Setting();
            //2レベルになったときの設定
            intDelayTime = 570;
        }
        /// <summary>
        /// Lv1になっているか
        /// </summary>
        protected override void Lv1Setting()
        {
            base.Lv1Setting();
            //1レベル時の設定
            intDelayTime = INIT_DELAY;
            intMakeLimit = INIT_DELI_CONT;
        }

        protected override IEnumerator LoopInstance()
        {
            GameObject recv = null;
            for (int i = 0; i < intMakeLimit; i++)
            {
                // Each item is a new instance of the prefab, not an object taken from
                // insAttackCreater.
                recv = Instantiate(preRecveryItem);
                //生成した後にランダムで位置決めを行う
                RandomSet(recv);
                // Spacing between the items of one drop.
                yield return Common.WaitTime(INIT_SECONDRY_DELAY);
            }
        }
        protected override void UpdateProc()
        {
            // The level comes from the buff table, not the weapon table.
            intNowLv = ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.RECOVERY_ITEM_DELIVERY];
            base.UpdateProc();
        }
        /// <summary>
        /// Replaces the base loop. The wait goes through BuffCoolDownDecFix, and isDelayEnd is not
        /// touched.
        /// </summary>
        protected override IEnumerator InstanceProc()
        {
            while (true)
            {
                if (Common.g_GameState == Common.GAME_STATE.GO)
                {
                    //ディレイに合わせてアイテムを生成する
                    yield return Common.WaitTime(PasiveBuffAdd.BuffCoolDownDecFix(intDelayTime));
                    //匿名メソッドを開始する
                    StartCoroutine(LoopInstance());
                }
                else
                {
                    // Waits one frame while the state is not GO.
                    yield return null;
                }
            }
        }


    }
}
