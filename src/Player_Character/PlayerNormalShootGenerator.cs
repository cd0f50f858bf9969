/*
 * Fires the player's straight bullets in bursts. Once Lv6Setting sets isTailGun, each pass adds a
 * second bullet with negated speed. StartProc sets the starting power, delay and burst size, and
 * the Lv2–Lv9 overrides change them. Each burst pulls bullets from insAttackCreater and aims them
 * from the player's facing. Each bullet is placed just above and ahead of the generator and
 * counted in Common.BurretActiveCount.
 */
using Assets.script;
using Assets.script.AttackObj;
using Fungus;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Player_Character
{
    /// <summary>
    /// 通常ショットの生成
    /// </summary>
    public class PlayerNormalShootGenerator : PlayerCreaterBase
    {
        /// <summary>
        /// ２本撃ち時のディレイ
        /// </summary>
        private const int SECONDRY_DELAY = 5;

        /// <summary>
        /// ショットの初期遅延時間
        /// </summary>
        private const int INIT_DELAY_TIME = 90;

        /// <summary>
        /// ショットの初期攻撃力
        /// </summary>
        private const int INIT_ATTACK_POWER = 1;

        /// <summary>
        /// 一回で登場するショットの最大数
        /// </summary>
        private const int INIT_MAX_COUNT = 3;

        /// <summary>
        /// ショットの初期移動速度
        /// </summary>
        private const float INIT_MOVE_SPEED = 25f;

        /// <summary>
        /// ショットの遅延減少率
        /// </summary>
        private const float DELAY_DEC = 0.2f;


        /// <summary>
        /// ショットの移動速度加算率
        /// </summary>
        private const float MOVE_SPEED_ADD_PER = 0.25f;


        /// <summary>
        /// Starts at 25 and is changed only by Lv7Setting.
        /// </summary>
        private float fMoveSpeed = INIT_MOVE_SPEED;

        /// <summary>
        /// 後発砲のフラグ
        /// </summary>
        private bool isTailGun;


        protected override IEnumerator LoopInstance()
        {
            // Read once: intShootMax plus the SHOOT_ADD buff level. For example, 5 at level 5 with
            // buff 1 gives 6 passes.
            int intMaxMake = intShootMax + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD];

            GameObject insBurret;
            GameObject insBurretWrk;
            for (int i = 0; i < intMaxMake; i++)//生成する発数
            {
                insBurret = insAttackCreater.BurretTransfar();
                if (insBurret != null)
                {
                    insBurret.SetActive(true);
                    // Aims along the player's y rotation offset by 90 degrees, and targets objects
                    // tagged Enemy.
                    insBurret.transform.GetComponent<BuretAtt>().SetBurret("Enemy", fMoveSpeed, intAttackPower, (
                        insPlayer.getDirection.y + 90.0f
                        ));
                    // Placed 1.05 above the generator and 1.00 further along world z, after
                    // activation and setup.
                    insBurret.transform.position = new Vector3(transform.position.x, transform.position.y + 1.05f, transform.position.z + 1.00f);
                    Common.BurretActiveCount++;
                }

                // With isTailGun set, the same pass also spawns a bullet with negated speed from
                // the same spot and angle. A null from the pool skips only that bullet.
                if (isTailGun)
                {
                    insBurretWrk = insAttackCreater.BurretTransfar();
                    if (insBurretWrk != null)
                    {
                        insBurretWrk.SetActive(true);
                        insBurretWrk.transform.GetComponent<BuretAtt>().SetBurret("Enemy", -fMoveSpeed, intAttackPower, (
                            insPlayer.getDirection.y + 90.0f
                            ));
                        insBurretWrk.transform.position = new Vector3(transform.position.x, transform.position.y + 1.05f, transform.position.z + 1.00f);
                        Common.BurretActiveCount++;
                    }
                }

                // Waits SECONDRY_DELAY between passes, even when the pool gave no bullet.
                yield return Common.WaitTime(SECONDRY_DELAY);
            }
        }

        /// <summary>
        /// Supplies the plain bullet pool as this generator's transfer object.
        /// </summary>
        protected override GameObject TransferObj()
        {
            return insAttackCreater.BurretTransfar();
        }

        protected override void StartProc()
        {
            base.StartProc();
            // There is no Lv1Setting override here, so these values are the baseline: power 1,
            // delay 90, 3 per burst.
            intAttackPower = INIT_ATTACK_POWER;
            intDelayTime = INIT_DELAY_TIME;
            intShootMax = INIT_MAX_COUNT;

        }

        protected override void UpdateProc()
        {
            base.UpdateProc();
            // Read after the base update, so the base sees the level stored on the previous call.
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.BURET];

        }

        /// <summary>
        /// レベル２の設定
        /// </summary>
        protected override void Lv2Setting()
        {
            base.Lv2Setting();
            intShootMax = INIT_MAX_COUNT + 1;
        }

        /// <summary>
        /// レベル３の設定
        /// </summary>
        protected override void Lv3Setting()
        {
            base.Lv3Setting();
            // 90 - floor(90 * 0.2) = 90 - 18 = 72.
            intDelayTime = INIT_DELAY_TIME - Mathf.FloorToInt(
                ((INIT_DELAY_TIME * DELAY_DEC))
                );
        }

        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            intAttackPower = INIT_ATTACK_POWER * 2;

        }

        protected override void Lv5Setting()
        {
            base.Lv5Setting();
            intShootMax = INIT_MAX_COUNT + 2;
        }

        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            isTailGun = true;
        }

        protected override void Lv7Setting()
        {
            base.Lv7Setting();
            // 25 + floor(25 * 0.25) = 25 + floor(6.25) = 31.
            fMoveSpeed = INIT_MOVE_SPEED + Mathf.FloorToInt(INIT_MOVE_SPEED * MOVE_SPEED_ADD_PER);
        }

        protected override void Lv8Setting()
        {
            // Does not call the base version: 90 - floor(18 * 2) = 90 - 36 = 54.
            intDelayTime = INIT_DELAY_TIME - Mathf.FloorToInt(
                ((INIT_DELAY_TIME * DELAY_DEC))
                 * 2
                );
        }

        protected override void Lv9Setting()
        {
            // Also skips the base call; power becomes 3.
            intAttackPower = INIT_ATTACK_POWER * 3;
        }
    }
}
