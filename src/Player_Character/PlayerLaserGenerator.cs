/*
 * Sweeps rotating lasers from a point above the player on each PlayerCreaterBase cycle, with
 * power, delay, beam width and turn speed tied to the LASER weapon level. Level changes replay the
 * LvNSetting overrides in rising order. Each cycle LoopInstance spawns every beam of the burst in
 * one frame, parents them to the player and spreads their start angles evenly around the circle.
 */
using Assets.script.AttackObj;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerLaserGenerator : PlayerCreaterBase
    {
        private const int INIT_POWER = 2;
        private const int INIT_DELAY = 260;
        private const float INIT_SIZE = 0.1f;
        private const int INIT_SHOOT = 1;
        private const float INIT_TARNING_SPEED = 0.05f;

        /// <summary>
        /// Beam width on the x axis: 0.1 at Lv1, 0.5 at Lv5 and 1.0 at Lv8.
        /// </summary>
        private float fSize = INIT_SIZE;
        /// <summary>
        /// Turn speed: 0.05 at Lv1, 0.1 at Lv4 and 0.05 + 0.1 = 0.15 at Lv9.
        /// </summary>
        private float fTarningSpeed = INIT_TARNING_SPEED;
        /// <summary>
        /// Lv9になっているか
        /// </summary>
        protected override void Lv9Setting()
        {
            base.Lv9Setting();
            //9レベルになったときの設定
            fTarningSpeed = INIT_TARNING_SPEED + 0.1f;
        }
        /// <summary>
        /// Lv8になっているか
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            //8レベルになったときの設定
            fSize = 1.0f;
        }
        /// <summary>
        /// Lv7になっているか
        /// </summary>
        protected override void Lv7Setting()
        {
            // Lv7 delay is 260 - 52 = 208, after 234 from Lv2.
            base.Lv7Setting();
            //7レベルになったときの設定
            intDelayTime = INIT_DELAY - Mathf.FloorToInt(52f);
        }
        /// <summary>
        /// Lv6になっているか
        /// </summary>
        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            //6レベルになったときの設定
            intAttackPower = 4;
        }
        /// <summary>
        /// Lv5になっているか
        /// </summary>
        protected override void Lv5Setting()
        {
            base.Lv5Setting();
            //5レベルになったときの設定
            fSize = 0.5f;
        }
        /// <summary>
        /// Lv4になっているか
        /// </summary>
        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            //4レベルになったときの設定
            fTarningSpeed = 0.1f;
        }
        /// <summary>
        /// Lv3になっているか
        /// </summary>
        protected override void Lv3Setting()
        {
            base.Lv3Setting();
            //3レベルになったときの設定
            intAttackPower = 3;
        }
        /// <summary>
        /// Lv2になっているか
        /// </summary>
        protected override void Lv2Setting()
        {
            //2レベルになったときの設定
            intDelayTime = INIT_DELAY - Mathf.FloorToInt(26f);
            base.Lv2Setting();
        }
        /// <summary>
        /// Lv1になっているか
        /// </summary>
        protected override void Lv1Setting()
        {
            base.Lv1Setting();
            //1レベル時の設定
            intAttackPower = INIT_POWER;
            intDelayTime = INIT_DELAY;
            intShootMax = INIT_SHOOT;
            fTarningSpeed = INIT_TARNING_SPEED;
            fSize = INIT_SIZE;
        }
        protected override IEnumerator LoopInstance()
        {
            GameObject wrkBullet;
            // Beams per burst include the SHOOT_ADD buff level.
            int intSumMakeCount = intShootMax + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD];
            for (int i = 0; i < intSumMakeCount; i++)
            {
                //攻撃オブジェクトを生成する
                wrkBullet = insAttackCreater.LaserWeponTransfar();
                if (wrkBullet != null)
                {
                    wrkBullet.SetActive(true);
                    // Parenting keeps the beams centred 4 units above the player as it moves.
                    wrkBullet.transform.SetParent(this.transform);
                    wrkBullet.transform.localPosition = new Vector3(0, 4.0f, 0);
                    wrkBullet.transform.localScale = new Vector3(fSize, 1.0f, 1.0f);
                    // Start angles split 360 degrees evenly; for example, 3 beams start at 0, 120
                    // and 240. The division happens only inside the loop, so a count of 0 never
                    // reaches it.
                    wrkBullet.transform.GetComponent<LaserAtt>().SetLaser(intAttackPower,
                                                                          insPlayer.getDirection.y + 90.0f,
                                                                          360f / intSumMakeCount * i,
                                                                          fTarningSpeed);
                }
            }
            yield return null;
        }
        protected override void UpdateProc()
        {
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.LASER];
            base.UpdateProc();
        }
    }
}
