/*
 * Drops bombs at the player's position, with power, fuse, size and count tied to the BOMBER weapon
 * level. PlayerCreaterBase reads that level each frame through UpdateProc. When the level changes,
 * it replays Lv1Setting up to the current level's setting in rising order. Its timed loop starts
 * LoopInstance once per delay. LoopInstance then takes pooled bomb objects from the attack creator
 * one after another and hands each the current settings through SetBomb.
 */
using Assets.script.AttackObj;
using Assets.script.Enemy_Character;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerBombGenerator : PlayerCreaterBase
    {
        /// <summary>
        /// Pause between bombs of one burst, passed to Common.WaitTime.
        /// </summary>
        private const int NEXT_DELAY = 15;
        private const int INIT_EXPLODE_DELAY = 180;
        private const int INIT_ATTACK_POWER = 3;
        private const int INIT_SHOOT_DELAY = 180;
        private const float INIT_SCALE = 1;
        private const int INIT_SHOOT_MAX = 1;
        //爆発までの時間
        private int intExplodeDelay;
        /// <summary>
        /// Size factor handed to SetBomb. It is 1 at Lv1, then Lv2, Lv5 and Lv8 overwrite it with
        /// 1.25, 1.3 and 1.5.
        /// </summary>
        private float fScale;
        /// <summary>
        /// Lv9になっているか
        /// </summary>
        protected override void Lv9Setting()
        {
            base.Lv9Setting();
            //9レベルになったときの設定
            intAttackPower = 9;
        }
        /// <summary>
        /// Lv8になっているか
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            //8レベルになったときの設定
            fScale = 1.5f;
        }
        /// <summary>
        /// Lv7になっているか
        /// </summary>
        protected override void Lv7Setting()
        {
            base.Lv7Setting();
            //7レベルになったときの設定
            int diff = INIT_SHOOT_DELAY - Mathf.FloorToInt(72f);
            // The fuse becomes 180 - 72 = 108. The shot delay is diff plus fuse, 108 + 108 = 216,
            // so a new burst waits twice the fuse.
            intExplodeDelay = INIT_SHOOT_DELAY - Mathf.FloorToInt(72f);
            intDelayTime = diff + intExplodeDelay;
        }
        /// <summary>
        /// Lv6になっているか
        /// </summary>
        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            //6レベルになったときの設定
            intShootMax = 3;
        }
        /// <summary>
        /// Lv5になっているか
        /// </summary>
        protected override void Lv5Setting()
        {
            base.Lv5Setting();
            //5レベルになったときの設定
            fScale = 1.3f;
        }
        /// <summary>
        /// Lv4になっているか
        /// </summary>
        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            //4レベルになったときの設定
            int diff = INIT_SHOOT_DELAY - Mathf.FloorToInt(36f);
            // Same scheme as Lv7 with 36: fuse 144 and shot delay 144 + 144 = 288. At level 7 or
            // more, Lv7 overwrites both afterwards.
            intExplodeDelay = INIT_SHOOT_DELAY - Mathf.FloorToInt(36f);
            intDelayTime = diff + intExplodeDelay;
        }
        /// <summary>
        /// Lv3になっているか
        /// </summary>
        protected override void Lv3Setting()
        {
            base.Lv3Setting();
            //3レベルになったときの設定
            intShootMax = 2;
        }
        /// <summary>
        /// Lv2になっているか
        /// </summary>
        protected override void Lv2Setting()
        {
            base.Lv2Setting();
            //2レベルになったときの設定
            fScale = 1.25f;
        }
        /// <summary>
        /// Lv1になっているか
        /// </summary>
        protected override void Lv1Setting()
        {
            base.Lv1Setting();
            //1レベルなったときの設定
            intShootMax = INIT_SHOOT_MAX;
            // A level change always replays from Lv1, so this resets every value later levels
            // change. The shot delay starts at 180 * 2 = 360.
            intAttackPower = INIT_ATTACK_POWER;
            intExplodeDelay = INIT_EXPLODE_DELAY;
            intDelayTime = INIT_SHOOT_DELAY * 2;
            fScale = INIT_SCALE;
        }
        protected override IEnumerator LoopInstance()
        {
            //持っているレベル + 最大数
            int intSumMakeCount = intShootMax + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD];
            // A burst holds intShootMax plus the SHOOT_ADD buff level, e.g. 3 at Lv6 plus buff 1
            // gives 4 bombs.
            GameObject wrkBullet;
            for (int i = 0; i < intSumMakeCount; i++)
            {
                //攻撃オブジェクトを生成する
                wrkBullet = insAttackCreater.BomberTransfar();
                // The pool can return null. That bomb is skipped but the wait below still runs, so
                // the burst keeps its spacing.
                if (wrkBullet != null)
                {
                    wrkBullet.SetActive(true);
                    wrkBullet.transform.position = new Vector3(this.transform.position.x,
                                                                          this.transform.position.y + 0.23f,
                                                                          this.transform.position.z);
                    // The heading is the player's y-facing plus DIRECTION_HOSEI, 90 degrees.
                    wrkBullet.transform.GetComponent<AttackObj.BomAtt>().SetBomb(intAttackPower,
                                                                                 intExplodeDelay,
                                                                                 fScale,
                                                                                 insPlayer.getDirection.y + DIRECTION_HOSEI);
                }
                //次の生成までの待ち時間
                yield return Common.WaitTime(NEXT_DELAY);
            }
        }
        protected override void UpdateProc()
        {
            // The level is set before base.UpdateProc, so PlayerCreaterBase.Update compares it
            // with the previous level in the same frame.
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.BOMBER];
            base.UpdateProc();
        }
    }
}
