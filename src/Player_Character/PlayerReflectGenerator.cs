/*
 * Launches reflecting shots in random directions, spaced out over frames. The Lv1–Lv9 overrides
 * set power, delay, shot count, bounce count and speed. LoopInstance pulls each shot from
 * insAttackCreater, places it 2 units above the generator and passes those values with a random
 * angle to RefAtt.SetReflect. UpdateProc copies the reflect weapon level into intNowLv before the
 * base update.
 */
using Assets.script;
using Assets.script.AttackObj;
using System;
using System.Collections;
using UnityEngine;

namespace Assets.script.Player_Character
{
    /// <summary>
    /// 反射弾生成
    /// </summary>
    public class PlayerReflectGenerator : PlayerCreaterBase
    {
        /// <summary>
        /// 初期の反射数
        /// </summary>
        private const int INIT_REFLECT_CNT = 5;

        /// <summary>
        /// 初期の移動速度
        /// </summary>
        private const float INIT_MOVESPEED = 30f;

        /// <summary>
        /// 発射可能な一回の最大値
        /// </summary>
        private const int INIT_MAX_SHOOT = 1;

        /// <summary>
        /// 初期の攻撃力
        /// </summary>
        private const int INIT_POWER = 2;

        /// <summary>
        /// 初期の遅延
        /// </summary>
        private const int INIT_DELAY = 420;

        /// <summary>
        /// 次発射の遅延時間
        /// </summary>
        private const int NEXT_SHOOT_DELAY = 15;

        /// <summary>
        /// 反射回数
        /// </summary>
        private int intReflectCnt;
        /// <summary>
        /// No initializer, so it is 0 until a level override assigns it.
        /// </summary>
        private float fMoveSpeed;


        #region レベル変更関数

        /// <summary>
        /// LV９の変更
        /// </summary>
        protected override void Lv9Setting()
        {
            base.Lv9Setting();
            // INIT_DELAY / 5 is integer division, so 420 / 5 = 84 and the delay becomes 336.
            intDelayTime = INIT_DELAY - Mathf.FloorToInt((INIT_DELAY / 5) * 1);
        }


        /// <summary>
        /// LV８の変更
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            // Up from the initial 5 and the Lv4Setting value of 7.
            this.intReflectCnt = 8;
        }



        /// <summary>
        /// LV７の変更
        /// </summary>
        protected override void Lv7Setting()
        {
            base.Lv7Setting();
            // Up from the initial 30 and the Lv3Setting value of 33.
            this.fMoveSpeed = 36;
        }


        /// <summary>
        /// LV６の変更
        /// </summary>
        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            intShootMax = 2;
        }

        /// <summary>
        /// LV５の変更
        /// </summary>
        protected override void Lv5Setting()
        {
            base.Lv5Setting();
            intAttackPower = 4;
        }


        /// <summary>
        /// LV４の変更
        /// </summary>
        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            this.intReflectCnt = 7;
        }

        /// <summary>
        /// LV３の変更
        /// </summary>
        protected override void Lv3Setting()
        {
            base.Lv3Setting();
            this.fMoveSpeed = 33;
        }

        /// <summary>
        /// LV２の変更
        /// </summary>
        protected override void Lv2Setting()
        {
            base.Lv2Setting();
            // 420 - 420 / 10 = 420 - 42 = 378.
            this.intDelayTime = INIT_DELAY - Mathf.FloorToInt((INIT_DELAY / 10) * 1);
        }

        /// <summary>
        ///LV１の変更
        /// </summary>
        protected override void Lv1Setting()
        {
            //初期設定
            base.Lv1Setting();
            // Baseline values for all five fields the other overrides change.
            intAttackPower = INIT_POWER;
            intDelayTime = INIT_DELAY;
            intShootMax = INIT_MAX_SHOOT;
            intReflectCnt = INIT_REFLECT_CNT;
            fMoveSpeed = INIT_MOVESPEED;
        }

        #endregion レベル変更関数



        /// <summary>
        /// ループ処理
        /// </summary>
        /// <returns></returns>
        protected override IEnumerator LoopInstance()
        {
            // Read once: intShootMax plus the SHOOT_ADD buff level. For example, 2 at level 6 with
            // buff 1 gives 3 shots.
            int intWrShootCnt = intShootMax+ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD];
            Debug.Log("反射弾>"+intWrShootCnt.ToString());
            for (int i = 0; i < intWrShootCnt; i++)
            {
                GameObject objReflect = insAttackCreater.ReflectTransfar();
                if (objReflect != null)
                {
                    objReflect.SetActive(true);
                    // This is the integer Range overload, whose upper bound of 361 is exclusive.
                    // Angles are whole degrees from 0 to 360, and 0 and 360 give the same heading.
                    float fAngle = UnityEngine.Random.Range(0, 360 + 1);
                    // Placed after activation, 2 units above the generator.
                    objReflect.transform.position = new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z);
                    objReflect.transform.GetComponent<RefAtt>().SetReflect
                        (intAttackPower,intReflectCnt,fMoveSpeed,fAngle);
                }
                // Waits NEXT_SHOOT_DELAY after each shot, including when the pool returned null.
                yield return Common.WaitTime(NEXT_SHOOT_DELAY);
            }
        }

        protected override void UpdateProc()
        {
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.REFLECT];
            base.UpdateProc();
        }
    }
}
