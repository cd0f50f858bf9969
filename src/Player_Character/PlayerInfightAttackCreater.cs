/*
 * Swings sickle attacks in front of the player on its own timer, separate from PlayerCreaterBase.
 * Start launches RespwnInfight, which waits the shop-shortened delay and starts InstanceInfight
 * each cycle without waiting for it. InstanceInfight attaches pooled sickle objects to the player
 * a few WaitTime units apart. Update watches the SICKLE weapon level and calls SetUpWeponData when
 * it changes, which sets count, delay and power in level order.
 */
using Assets.script.AttackObj;
using Assets.script.Enemy_Character;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerInfightAttackCreater : MonoBehaviour
    {
        /// <summary>
        /// 鎌の基本的なデータ
        /// </summary>
        private const int INIT_SWORD_DELAY = 70;
        private const int INIT_POWER = 2;
        private const int INIT_MAKE_CNT = 1;
        private const int SECONDRY_DELAY = 5;
        private const int LV2_SHOOT_MAX = 2;
        private const int LV5_SHOOT_MAX = 3;
        private const int ADD_POWER = 2;
        private const float DEC_DELAY_PER = 0.1f;

        /// <summary>
        /// Cycle length: 70 until Lv3, then shortened in RespwnInfight by the shop delay buff.
        /// </summary>
        private int intDelayTime = INIT_SWORD_DELAY;
        private int intAttackPower = INIT_POWER;
        private int intShootMax = INIT_MAKE_CNT;

        /// <summary>
        /// Last level applied. It starts at 0, so level 0 never runs SetUpWeponData.
        /// </summary>
        private int intOldSickleLv;

        private Player insPlayer;

        /// <summary>
        /// 攻撃オブジェクトのクリエーター
        /// </summary>
        [SerializeField, Tooltip("アタックオブジェクトクリエーターにアタッチ")]
        protected AttackObjCreater insAttackCreater;
        /// <summary>
        /// リスタートインファイト
        /// </summary>
        /// <returns></returns>
        private IEnumerator RespwnInfight()
        {
            while (true)
            {
                // Removes a rounded share of the delay, e.g. 63 with ShopBuff_Delay 0.1 gives 63 -
                // round(6.3) = 57.
                yield return Common.WaitTime(intDelayTime - Mathf.RoundToInt(intDelayTime * Shop.ShopCommon.ShopBuff_Delay));
                StartCoroutine(InstanceInfight());
            }
        }

        /// <summary>
        /// インスタンスインファイト
        /// </summary>
        /// <returns></returns>
        private IEnumerator InstanceInfight()
        {
            // The count is fixed when the swing starts, e.g. 3 at Lv5 plus SHOOT_ADD 1 gives 4.
            int intMaxMake = (intShootMax + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD]);
            GameObject wrkGameObject = null;
            Vector3 vec3InstPos = transform.position;
            for(int i = 0; i < intMaxMake; i++)
            {
                wrkGameObject = insAttackCreater.InfightTransfar();
                if(wrkGameObject != null)
                {
                    // The integer overload of Random.Range gives an angle offset from -30 to 29.
                    wrkGameObject.transform.GetComponent<InfightAtt>().SetInfightObj(intAttackPower, 
                                                                                     insPlayer.getDirection.y,
                                                                                     Random.Range(-30,30));
                    // Parented to the player so the sickle moves with it, then placed 3.6 ahead
                    // and 0.5 up in local space.
                    wrkGameObject.transform.SetParent(this.transform);
                    wrkGameObject.transform.localPosition = new Vector3(0,0.5f,3.6f);
                    // Activated only after it is configured and placed.
                    wrkGameObject.SetActive(true);
                    Common.BurretActiveCount++;
                }
                //次の生成までの待ち時間
                yield return Common.WaitTime(SECONDRY_DELAY);
            }
        }

        /// <summary>
        /// 初回処理
        /// </summary>
        private void Start()
        {
            insPlayer = GetComponent<Player>();
            StartCoroutine(RespwnInfight());
        }

        /// <summary>
        /// 毎フレーム処理
        /// </summary>
        private void Update()
        {
            if (intOldSickleLv != ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.SICKLE])
            {
                SetUpWeponData();
                intOldSickleLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.SICKLE];
            }
        }


        /// <summary>
        /// 武器データのセットアップ
        /// </summary>
        private void SetUpWeponData()
        {

            // The checks climb in level order, so the highest level reached sets the value. Delay
            // is 63 at Lv3, 56 at Lv6 and 49 at Lv8. Power is 4 at Lv4, 6 at Lv7 and 8 at Lv9.
            // Count is 2 at Lv2 and 3 at Lv5.
            if (ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.SICKLE] >= 2)
            {
                intShootMax = LV2_SHOOT_MAX;
            }
            if (ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.SICKLE] >= 3)
            {
                intDelayTime = INIT_SWORD_DELAY - Mathf.FloorToInt(7f);
            }
            if (ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.SICKLE] >= 4)
            {
                intAttackPower = INIT_POWER + ADD_POWER;
            }
            if (ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.SICKLE] >= 5)
            {
                intShootMax = LV5_SHOOT_MAX;
            }
            if (ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.SICKLE] >= 6)
            {
                intDelayTime = INIT_SWORD_DELAY - Mathf.FloorToInt(14f);
            }
            if (ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.SICKLE] >= 7)
            {
                intAttackPower = 6;
            }
            if (ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.SICKLE] >= 8)
            {
                intDelayTime = INIT_SWORD_DELAY - Mathf.FloorToInt(21f);
            }
            if (ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.SICKLE] >= 9)
            {
                intAttackPower = 8;
            }
        }
    }
}
