/*
 * Spawns thunder attacks one after another with a short pause between them. The Lv1–Lv9 overrides
 * set power, delay, count and size. LoopInstance pulls each attack from insAttackCreater, sets its
 * x and z scale to fSize and passes the current power through SetThander. UpdateProc copies the
 * thunder weapon level into intNowLv before the base update.
 */
using Assets.script;
using Assets.script.AttackObj;
using System.Collections;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerThanderGeneretor : PlayerCreaterBase
    {
        /// <summary>
        /// サンダー初期の遅延
        /// </summary>
        private const int INIT_DELAY = 200;

        /// <summary>
        /// サンダー初期の発弾本数
        /// </summary>
        private const int INIT_SHOOT_MAX = 1;

        /// <summary>
        /// サンダー初期の攻撃力
        /// </summary>
        private const int INIT_POWER = 2;

        /// <summary>
        /// 次の発弾への遅延時間
        /// </summary>
        private const int NEXT_MAKE_DELAY = 5;

        /// <summary>
        /// サンダーの初期サイズ
        /// </summary>
        private const float INIT_SIZE = 0.5f;

        /// <summary>
        /// Horizontal scale for each spawn: 0.5 in Lv1Setting, 0.75 in Lv4Setting and 1 in
        /// Lv8Setting. It is 0 until one of them runs.
        /// </summary>
        private float fSize;


        /// <summary>
        /// LV９時の設定
        /// </summary>
        protected override void Lv9Setting()
        {
            base.Lv9Setting();
            intShootMax = 3;
        }


        /// <summary>
        /// LV８時の設定
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            fSize = 1f;
        }

        /// <summary>
        /// LV７時の設定
        /// </summary>
        protected override void Lv7Setting()
        {
            base.Lv7Setting();
            intAttackPower = 6;
        }

        /// <summary>
        /// LV６時の設定
        /// </summary>
        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            // 200 / 5 = 40 in integer division, so the delay becomes 160.
            intDelayTime = INIT_DELAY - Mathf.FloorToInt((INIT_DELAY / 5) * 1);
        }


        /// <summary>
        /// LV５時の設定
        /// </summary>
        protected override void Lv5Setting()
        {
            // Set before the base call.
            intShootMax = 2;
            base.Lv5Setting();
        }

        /// <summary>
        /// LV４時の設定
        /// </summary>
        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            fSize =0.75f;
        }


        /// <summary>
        /// LV３時の設定
        /// </summary>
        protected override void Lv3Setting()
        {
            base.Lv3Setting();
            intAttackPower = 4;
        }


        /// <summary>
        /// LV２時の設定
        /// </summary>
        protected override void Lv2Setting()
        {
            base.Lv2Setting();
            // 200 / 10 = 20, giving a delay of 180.
            intDelayTime = INIT_DELAY - Mathf.FloorToInt((INIT_DELAY / 10) * 1);
        }

        /// <summary>
        /// LV１時の設定
        /// </summary>
        protected override void Lv1Setting()
        {
            base.Lv1Setting();

            // Baseline values for all four fields the other overrides change.
            intAttackPower = INIT_POWER;
            intDelayTime = INIT_DELAY;
            intShootMax = INIT_SHOOT_MAX;
            fSize = INIT_SIZE;
        }

        /// <summary>
        /// コルーチン
        /// </summary>
        /// <returns></returns>
        protected override IEnumerator LoopInstance()
        {
            // Read once as intShootMax plus the SHOOT_ADD buff level. For example, 3 at level 9
            // with buff 0 gives 3 strikes.
            int intNowMakeCnt = intShootMax+ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD];
            for (int intCntLoop = 0; intCntLoop < intNowMakeCnt; intCntLoop++)
            {
                //引数の分作成する
                GameObject insMakeObj = insAttackCreater.ThanderTransfar();
                if (insMakeObj != null)
                {
                    insMakeObj.SetActive(true);
                    // Only x and z are replaced, so the object's own y scale is kept. Position is
                    // not set here.
                    Vector3 vec3Scale = insMakeObj.transform.localScale;
                    vec3Scale.x = fSize;
                    vec3Scale.z = fSize;
                    insMakeObj.transform.localScale = vec3Scale;
                    // Power is the only value passed to the attack.
                    insMakeObj.GetComponent<ThanderAtt>().SetThander(intAttackPower);
                }
                // Waits NEXT_MAKE_DELAY between spawns, also after a null from the pool.
                yield return Common.WaitTime(NEXT_MAKE_DELAY);
            }
        }

        protected override void UpdateProc()
        {
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.THANDER];
            base.UpdateProc();
        }
    }
}
