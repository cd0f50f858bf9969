/*
 * Spawns meteors scattered around the generator's position, with strength set by the meteor weapon
 * level. UpdateProc copies that level into intNowLv before the base update, and the LvNSetting
 * overrides hold the per-level delay, power, count, scale and fall speed. LoopInstance pulls each
 * meteor from insAttackCreater. RandomSet then places it at random and gives it the current power
 * and speed.
 */
using Assets.script;
using Assets.script.AttackObj;
using System;
using System.Collections;
using UnityEngine;

namespace Assets.script.Player_Character
{
    /// <summary>
    /// 隕石生成
    /// </summary>
    public class PlayerMeteoGenerator : PlayerCreaterBase
    {
        /// <summary>
        /// 初期のズーム
        /// </summary>
        private const int INIT_ZOOM = 1;

        /// <summary>
        /// 初期のショットパワー
        /// </summary>
        private const int INIT_SHOOT_POW = 5;

        /// <summary>
        /// 初期の遅延時間
        /// </summary>
        private const int INIT_DELAY = 300;

        /// <summary>
        /// 一回に登場出来る最大ショット数
        /// </summary>
        private const int INIT_MAX_SHOOT = 1;

        /// <summary>
        /// 次のショットまでの遅延時間
        /// </summary>
        private const int INIT_SECONDRY_DELAY = 10;

        /// <summary>
        /// 生成する距離の最大値
        /// </summary>
        private const float MAKE_MAX_DISTANCE = 15f;

        /// <summary>
        /// 隕石が落ちてくる速度
        /// </summary>
        private const int INIT_FALL_SPEED = 15;


        /// <summary>
        /// ランダム再配置
        /// </summary>
        /// <param name="wrkObj"></param>
        private void RandomSet(GameObject wrkObj)
        {
            // Activates the pooled object and first snaps it to the generator, so the random
            // offset is measured from here.
            wrkObj.SetActive(true);
            wrkObj.transform.position = transform.position;

            // Only x and z of this point inside a radius-15 sphere are used, so the meteor lands
            // within 15 units horizontally and keeps the generator's height. For example, a sample
            // of (9, 11, -4) moves it 9 along x and -4 along z.
            Vector3 wrkRandomSet = UnityEngine.Random.insideUnitSphere * MAKE_MAX_DISTANCE;
            wrkObj.transform.position = new Vector3(wrkObj.transform.position.x + wrkRandomSet.x, wrkObj.transform.position.y,
                                                    wrkObj.transform.position.z + wrkRandomSet.z);

            // Uniform scale from fZoom: 1 as set in Lv1Setting, 1.2 in Lv9Setting.
            wrkObj.transform.localScale = new Vector3(fZoom, fZoom, fZoom);
            wrkObj.transform.GetComponent<MeteoAtt>().SetMeteo(intAttackPower, fMoveSpeed);
        }


        /// <summary>
        /// LV９時の設定
        /// </summary>
        protected override void Lv9Setting()
        {
            base.Lv9Setting();
            fZoom = 1.2f;
        }

        /// <summary>
        /// LV８の時の決め
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            intShootMax = 3;
        }

        /// <summary>
        /// LV７の時の決め
        /// </summary>
        protected override void Lv7Setting()
        {
            base.Lv7Setting();
            // Doubles the initial power: 5 * 2 = 10.
            intAttackPower = INIT_SHOOT_POW * 2;
        }

        /// <summary>
        /// LV６の時の決め
        /// </summary>
        protected override void Lv6Setting()
        {
            // Set before calling the base version: 300 - (330 - 270) = 240.
            intDelayTime = INIT_DELAY - Mathf.FloorToInt((330 - 270) * 1);
            base.Lv6Setting();
        }

        protected override void Lv5Setting()
        {
            base.Lv5Setting();
            intShootMax = 2;
        }

        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            // 5 * 1.5 = 7.5, which is floored to 7.
            intAttackPower = Mathf.FloorToInt((INIT_SHOOT_POW * 1.5f));
        }

        protected override void Lv3Setting()
        {
            // Also set before the base call: 300 - (330 - 300) = 270.
            intDelayTime = INIT_DELAY - Mathf.FloorToInt((330 - 300) * 1);
            base.Lv3Setting();
        }

        protected override void Lv2Setting()
        {
            base.Lv2Setting();
            // 1.5 times the initial fall speed of 15.
            fMoveSpeed = 22.5f;
        }

        protected override void Lv1Setting()
        {
            base.Lv1Setting();
            // Baseline values for all five fields that the other level overrides change.
            intDelayTime = INIT_DELAY;
            intAttackPower = INIT_SHOOT_POW;
            intShootMax = INIT_MAX_SHOOT;
            fZoom = INIT_ZOOM;
            fMoveSpeed = INIT_FALL_SPEED; }
    
        protected override IEnumerator LoopInstance()
        {
            GameObject insMakeObj;

            // The bound is intShootMax plus the SHOOT_ADD buff level. It is re-evaluated before
            // each meteor, so a change during the burst changes the count. For example, 3 at level
            // 8 with buff 1 gives 4 meteors.
            for (int i = 0; i < intShootMax + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD];i++)
            {
                insMakeObj = insAttackCreater.MeteoWeponTransfar();
                // A null from the pool skips this meteor, but the wait below still runs.
                if (insMakeObj != null)
                {
                    RandomSet(insMakeObj);
                }
                // Spaces consecutive meteors by INIT_SECONDRY_DELAY through Common.WaitTime.
                yield return Common.WaitTime(INIT_SECONDRY_DELAY);
            }
        }

        protected override void UpdateProc()
        {
            // The level is refreshed before the base update, so the base works with this frame's
            // value.
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.METEO];
            base.UpdateProc();
        }

        /// <summary>
        /// These hold the initial fall speed and scale until a level override assigns them.
        /// </summary>
        private float fMoveSpeed = INIT_FALL_SPEED;
        private float fZoom = INIT_ZOOM;
    }

}
