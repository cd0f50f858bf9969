/*
 * Throws a fan of boomerangs around the player on each PlayerCreaterBase cycle, with damage,
 * speed, size, delay and count tied to the BOOMERAN weapon level. Level changes replay the
 * LvNSetting overrides in rising order. BeforeUpdateProc runs every frame after that level check
 * and rebuilds lstDirection, the angle offsets for the current shot count. LoopInstance spawns all
 * boomerangs of a burst in one frame and indexes lstDirection by shot number, so the list must
 * hold one angle per shot.
 */
using Assets.script.AttackObj;
using Assets.script.Enemy_Character;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerBoomeranGenerator : PlayerCreaterBase
    {
        /// <summary>
        /// Angle offsets in degrees, one per shot, added to the player's facing. BeforeUpdateProc
        /// rebuilds the list.
        /// </summary>
        private List<float> lstDirection = new List<float>();

        private const int INIT_MAX_SHOOT = 1;
        private const int INIT_DELAY_TIME = 260;
        private const float INIT_MOVE_SPEED = 30f;
        private const int INIT_POWER = 1;
        private const float INIT_SCALE = 1;

        private float fMoveSpeed;
        /// <summary>
        /// BeforeUpdateProc compares this with the current shot count to decide whether
        /// lstDirection is rebuilt.
        /// </summary>
        private int intOldShootCnt;
        /// <summary>
        /// Scale given to each boomerang: 1 on every axis until Lv6 sets 1.12 and Lv8 sets 1.25.
        /// </summary>
        private Vector3 vec3LocalScale = Vector3.one;
        /// <summary>
        /// Lv9になっているか
        /// </summary>
        protected override void Lv9Setting()
        {
            // The base Lv9Setting is empty, so setting the power before or after the call gives
            // the same result.
            intAttackPower = 4;
            base.Lv9Setting();
        }
        /// <summary>
        /// Lv8になっているか
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            //8レベルになったときの設定
            vec3LocalScale.x = 1.25f;
            vec3LocalScale.y = 1.25f;
            vec3LocalScale.z = 1.25f;
        }
        /// <summary>
        /// Lv7になっているか
        /// </summary>
        protected override void Lv7Setting()
        {
            base.Lv7Setting();
            //7レベルになったときの設定
            intShootMax = 3;
        }
        /// <summary>
        /// Lv6になっているか
        /// </summary>
        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            //6レベルになったときの設定
            vec3LocalScale.x = 1.12f;
            vec3LocalScale.y = 1.12f;
            vec3LocalScale.z = 1.12f;
        }
        /// <summary>
        /// Lv5になっているか
        /// </summary>
        protected override void Lv5Setting()
        {
            // Lv5 speed is 30 + 3 = 33.
            base.Lv5Setting();
            //5レベルになったときの設定
            fMoveSpeed = INIT_MOVE_SPEED + Mathf.FloorToInt(3f);
        }
        /// <summary>
        /// Lv4になっているか
        /// </summary>
        protected override void Lv4Setting()
        {
            // Lv4 shortens the cycle from 260 to 260 - 65 = 195.
            base.Lv4Setting();
            //4レベルになったときの設定
            intDelayTime = INIT_DELAY_TIME - Mathf.FloorToInt(65);
        }
        /// <summary>
        /// Lv3になっているか
        /// </summary>
        protected override void Lv3Setting()
        {
            base.Lv3Setting();
            //3レベルになったときの設定
            intAttackPower = 2;
        }
        /// <summary>
        /// Lv2になっているか
        /// </summary>
        protected override void Lv2Setting()
        {
            //2レベルになったときの設定
            intShootMax = 2;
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
            fMoveSpeed = INIT_MOVE_SPEED;
            intDelayTime = INIT_DELAY_TIME;
            intShootMax = INIT_MAX_SHOOT;
        }
        protected override void BeforeUpdateProc()
        {
            base.BeforeUpdateProc();
            // The shot count is intShootMax plus the SHOOT_ADD buff level, e.g. 3 + 2 = 5 selects
            // case 5.
            int intShotCnt = (intShootMax + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD]);
            if (intOldShootCnt != intShotCnt)
            {
                lstDirection.Clear();
                // Counts 1 to 5 use fixed fans around the facing. Case 4 adds a shot straight
                // behind at 180, and case 5 adds two behind at 150 and 210.
                switch (intShotCnt)
                {
                    case 1:
                        lstDirection.Add(0);
                        break;
                    case 2:
                        lstDirection.Add(-30);
                        lstDirection.Add(30);
                        break;
                    case 3:
                        lstDirection.Add(0);
                        lstDirection.Add(-30);
                        lstDirection.Add(30);
                        break;
                    case 4:
                        lstDirection.Add(0);
                        lstDirection.Add(-30);
                        lstDirection.Add(30);
                        lstDirection.Add(180);
                        break;
                    case 5:
                        lstDirection.Add(0);
                        lstDirection.Add(-30);
                        lstDirection.Add(30);
                        lstDirection.Add(150);
                        lstDirection.Add(210);
                        break;
                    // A count above 5 spreads the boomerangs evenly all around.
                    default:
                        // For example, 6 shots give 0, 60, 120, 180, 240 and 300. A count of 0 or
                        // less adds nothing.
                        for (int i = 0; i < intShotCnt; i++)
                        {
                            lstDirection.Add(360f / intShotCnt * i);
                        }
                        break;
                }
            }
        }

        protected override IEnumerator LoopInstance()
        {
            GameObject wrkBullet;
            // The count is read again on every pass, so it must match the lstDirection built this
            // frame. All shots spawn without waiting.
            for (int i = 0; i < (intShootMax + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD]); i++)
            {
                //攻撃オブジェクトを生成する
                wrkBullet = insAttackCreater.BomeranWeponTransfar();
                if (wrkBullet != null)
                {
                    wrkBullet.SetActive(true);
                    wrkBullet.transform.position = new Vector3(this.transform.position.x,
                                                               this.transform.position.y + 1.2f,
                                                               this.transform.position.z);
                    // Vector3 is a struct, so each boomerang gets the scale as it is at spawn
                    // time.
                    wrkBullet.transform.localScale = vec3LocalScale;
                    wrkBullet.transform.GetComponent<BomeranAtt>().SetBomeran(intAttackPower,
                                                                              fMoveSpeed,
                                                                              insPlayer.getDirection.y
                                                                              + lstDirection[i]
                                                                              + DIRECTION_HOSEI);
                    // Only boomerangs actually taken from the pool are counted.
                    Common.BurretActiveCount++;
                }
            }
            // A single yield keeps the method a coroutine for StartCoroutine.
            yield return null;
        }
        protected override void UpdateProc()
        {
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.BOOMERAN];
            base.UpdateProc();
        }
    }
}
