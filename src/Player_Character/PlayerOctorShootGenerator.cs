/*
 * Fires a ring of bullets spread evenly around the player's facing, all within one frame. The
 * Lv1–Lv9 overrides set power, delay, speed and intShootMax. With the SHOOT_ADD buff level added,
 * intShootMax picks the ring size from tblShootCount. Each bullet comes from insAttackCreater, is
 * placed just above the generator and is counted in Common.BurretActiveCount.
 */
using Assets.script;
using Assets.script.AttackObj;
using System.Collections;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerOctorShootGenerator : PlayerCreaterBase
    {        /// <summary>
             /// 八方向弾の攻撃力
             /// </summary>
        private const int INIT_POWER = 1;

        /// <summary>
        /// 八方向弾の弾発射の最大値
        /// </summary>
        private const int INIT_SHOOT_MAX = 1;


        /// <summary>
        /// 八方向弾の移動速度
        /// </summary>
        private const float INIT_MOVE_SPEED = 25f;

        /// <summary>
        /// 初期の発弾遅延時間
        /// </summary>
        private const int INIT_DELAY = 240;

        /// <summary>
        /// 遅延減少率
        /// </summary>
        private const float DEC_DELAY = 0.2f;

        /// <summary>
        /// 移動速度加算率
        /// </summary>
        private const float ADD_SPEED = 0.25f;

        /// <summary>
        /// 発射限界
        /// </summary>
        private int[] tblShootCount = {
            1,2,4,8,16
        };

        /// <summary>
        /// 発射弾の移動速度
        /// </summary>
        private float fMoveSpeed;

        /// <summary>
        /// LV９の時の決め
        /// </summary>
        protected override void Lv9Setting()
        {
            // With a buff of 1 or more, this already reaches the last table entry of 16.
            base.Lv9Setting();
            intShootMax = 3;
        }

        /// <summary>
        /// LV８の時の決め
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            intAttackPower = 3;

        }

        /// <summary>
        /// LV７の時の決め
        /// </summary>
        protected override void Lv7Setting()
        {
            base.Lv7Setting();
            // 25 + floor(6.25 * 2) = 25 + 12 = 37.
            fMoveSpeed = INIT_MOVE_SPEED + Mathf.FloorToInt((INIT_MOVE_SPEED * ADD_SPEED) * 2);
        }

        /// <summary>
        /// LV６の時の決め
        /// </summary>
        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            // 240 - floor(48 * 2) = 240 - 96 = 144.
            intDelayTime = INIT_DELAY - Mathf.FloorToInt(
                ((INIT_DELAY * DEC_DELAY))
                 * 2
                );

        }

        /// <summary>
        /// LV５の時の決め
        /// </summary>
        protected override void Lv5Setting()
        {
            base.Lv5Setting();
            // 25 + floor(6.25) = 31.
            fMoveSpeed = INIT_MOVE_SPEED + Mathf.FloorToInt((INIT_MOVE_SPEED * ADD_SPEED) * 1);
        }

        /// <summary>
        /// LV４の時の決め
        /// </summary>
        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            intShootMax = 2;
        }

        /// <summary>
        /// LV３の時の決め
        /// </summary>
        protected override void Lv3Setting()
        {
            base.Lv3Setting();
            // 240 - floor(240 * 0.2) = 240 - 48 = 192.
            intDelayTime = INIT_DELAY - Mathf.FloorToInt(
                ((INIT_DELAY * DEC_DELAY))
                 * 1
                );
        }

        /// <summary>
        /// LV２の時の決め
        /// </summary>
        protected override void Lv2Setting()
        {
            base.Lv2Setting();
            intAttackPower = 2;
        }

        /// <summary>
        /// LV１の時の決め
        /// </summary>
        protected override void Lv1Setting()
        {
            base.Lv1Setting();
            // Baseline values for the fields the other overrides change. fMoveSpeed has no
            // initializer and stays 0 until a level override assigns it.
            intShootMax = INIT_SHOOT_MAX;
            intAttackPower = INIT_POWER;
            intDelayTime = INIT_DELAY;
            fMoveSpeed = INIT_MOVE_SPEED;

        }

        /// <summary>
        /// ループ処理
        /// </summary>
        /// <returns></returns>
        protected override IEnumerator LoopInstance()
        {
            GameObject insBurret;
            // The shot count doubles with each step of the table: index 1 gives 2 directions, 2
            // gives 4, 3 gives 8. Past the end of the table the last step (16) is kept.
            int intMaxMake = tblShootCount[Mathf.Min(intShootMax+ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD], tblShootCount.Length - 1)];
            // This is integer division. 8 directions give 45 degrees each, but 16 give 22 rather
            // than 22.5, so the last bullet sits at 330 and leaves a 30-degree space before the
            // first.
            int intAngle = 360 / intMaxMake;
            for (int intCntLoop = 0; intCntLoop < intMaxMake; intCntLoop++)
            {
                // A null from the pool skips that direction. The rest keep their angles, because
                // each angle comes from intCntLoop.
                insBurret = insAttackCreater.OctHexWeponTransfar();
                if (insBurret != null)
                {
                    insBurret.SetActive(true);
                    insBurret.transform.position = new Vector3(transform.position.x, transform.position.y + 1.06f, transform.position.z);
                    // The angle is the player's y rotation plus intAngle times the loop index, so
                    // 8 bullets add 0, 45, 90 and so on up to 315.
                    insBurret.transform.GetComponent<BuretAtt>().SetBurret("Enemy", fMoveSpeed, intAttackPower,

                        insPlayer.getDirection.y + (intAngle * intCntLoop)
                        );
                    Common.BurretActiveCount++;
                }
            }
            // The whole ring is spawned before this single yield, so the bullets have no spacing
            // in time.
            yield return null;
        }

        protected override void UpdateProc()
        {
            // The level is read before the base update runs.
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.OCTOR];
            base.UpdateProc();
        }
    }
}
