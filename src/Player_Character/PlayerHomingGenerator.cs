/*
 * Fires homing shots from above the player on each PlayerCreaterBase cycle, with power, delay,
 * speed, turn rate and count tied to the HOMING weapon level. Level changes replay the LvNSetting
 * overrides in rising order. Each cycle LoopInstance takes shots from the pool one by one, a short
 * wait apart, and passes power, speed and turn speed to HomingAtt.
 */
using Assets.script.AttackObj;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerHomingGenerator : PlayerCreaterBase
    {
        private const int SECOND_DELAY = 10;
        private const float INIT_HOMING_SPEED = 20.0f;
        private const int DELAY_SHOOT = 180;
        private const int INIT_SHOOT_MAX = 1;
        private const int INIT_SHOOT_POWER = 3;
        private const float INIT_HOMING_OFFSET_Y = 2.0f;
        private const float INIT_ROT_SPEED = 500.0f;

        /// <summary>
        /// Move and turn speeds rise together: 20 and 500 at Lv1, 25 and 750 at Lv5, 30 and 1000 at
        /// Lv8.
        /// </summary>
        private float fMoveSpeed = INIT_HOMING_SPEED;
        private float fRotSpeed = INIT_ROT_SPEED;
        /// <summary>
        /// Lv9になっているか
        /// </summary>
        protected override void Lv9Setting()
        {
            base.Lv9Setting();
            //9レベルになったときの設定
            intShootMax = 3;
        }
        /// <summary>
        /// Lv8になっているか
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            //8レベルになったときの設定
            fMoveSpeed = 30.0f;
            fRotSpeed = 1000.0f;
        }
        /// <summary>
        /// Lv7になっているか
        /// </summary>
        protected override void Lv7Setting()
        {
            base.Lv7Setting();
            //7レベルになったときの設定
            intAttackPower = 9;
        }
        /// <summary>
        /// Lv6になっているか
        /// </summary>
        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            //6レベルになったときの設定
            intShootMax = 2;
        }
        /// <summary>
        /// Lv5になっているか
        /// </summary>
        protected override void Lv5Setting()
        {
            base.Lv5Setting();
            //5レベルになったときの設定
            fMoveSpeed = 25.0f;
            fRotSpeed = 750.0f;
        }
        /// <summary>
        /// Lv4になっているか
        /// </summary>
        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            //4レベルになったときの設定
            intAttackPower = 6;
        }
        /// <summary>
        /// Lv3になっているか
        /// </summary>
        protected override void Lv3Setting()
        {
            // Lv3 delay is 180 - 36 = 144, down from 162 at Lv2.
            base.Lv3Setting();
            //3レベルになったときの設定
            intDelayTime = DELAY_SHOOT - Mathf.FloorToInt(36f);
        }
        /// <summary>
        /// Lv2になっているか
        /// </summary>
        protected override void Lv2Setting()
        {
            // Lv2 delay is 180 - 18 = 162.
            base.Lv2Setting();
            //2レベルになったときの設定
            intDelayTime = DELAY_SHOOT - Mathf.FloorToInt(18f);
        }
        /// <summary>
        /// Lv1になっているか
        /// </summary>
        protected override void Lv1Setting()
        {
            base.Lv1Setting();
            //1レベルなったときの設定
            intAttackPower = INIT_SHOOT_POWER;
            intDelayTime = DELAY_SHOOT;
            fMoveSpeed = INIT_HOMING_SPEED;
            intShootMax = INIT_SHOOT_MAX;
            fRotSpeed = INIT_ROT_SPEED;
        }
        protected override void UpdateProc()
        {
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.HOMING];
            base.UpdateProc();
        }
        protected override IEnumerator LoopInstance()
        {
            //最大数にレベルの分を足したものをインスタンスする
            GameObject wrkBullet = null;
            // The loop condition reads the SHOOT_ADD buff again on each pass, so a buff change
            // during a burst changes how many shots remain.
            for (int i = 0; i < intShootMax + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD]; i++)
            {
                //攻撃オブジェクトを生成する
                wrkBullet = insAttackCreater.HomingWeponTransfar();
                if (wrkBullet != null)
                {
                    wrkBullet.SetActive(true);
                    // Shots spawn INIT_HOMING_OFFSET_Y, 2 units, above the player.
                    wrkBullet.transform.position = new Vector3(this.transform.position.x,
                                                               this.transform.position.y + INIT_HOMING_OFFSET_Y,
                                                               this.transform.position.z);
                    wrkBullet.transform.GetComponent<HomingAtt>().SetHoming(intAttackPower, fMoveSpeed, fRotSpeed);
                    // Counted only when a pooled shot was obtained.
                    Common.BurretActiveCount++;
                }

                //次の生成までの待ち時間
                yield return Common.WaitTime(SECOND_DELAY);
            }
            yield return null;
        }
    }
}
