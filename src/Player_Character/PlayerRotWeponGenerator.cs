/*
 * Spawns rotating weapons attached to the generator and spaced at equal angles around it.
 * BeforeUpdateProc rebuilds the angle table in lstRotTbl whenever the shot count plus the
 * SHOOT_ADD buff changes. Once isDelayEnd is set, LoopInstance gives each weapon one of those
 * angles with the current power, rotation speed and duration. StartProc sets the starting values
 * and the Lv1–Lv9 overrides change them.
 */
using Assets.script;
using Assets.script.AttackObj;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerRotWeponGenerator : PlayerCreaterBase
    {
        /// <summary>
        /// 初期の攻撃力
        /// </summary>
        private const int INIT_ATTACK_POW = 1;

        /// <summary>
        /// 初期の発射限界値
        /// </summary>
        private const int INIT_SHOT_MAX = 2;

        /// <summary>
        /// 回転武器の角度の配列
        /// </summary>
        private List<float> lstRotTbl = new List<float>();

        /// <summary>
        /// 旧のShootMax
        /// </summary>
        private int intOldShootMax;

        /// <summary>
        /// 武器の回転速度
        /// </summary>
        private float fRotSpeed = 200f;


        /// <summary>
        /// Passed to SetWips as the weapon's duration: 360 by default, 420 in Lv5Setting and 480 in
        /// Lv7Setting.
        /// </summary>
        private int intDuration = 360;

        /// <summary>
        /// レベル９の時の設定
        /// </summary>
        protected override void Lv9Setting()
        {
            base.Lv9Setting();
            this.intShootMax = 4;
        }


        /// <summary>
        /// レベル８の時の設定
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            this.intAttackPower = 4;
        }
        /// <summary>
        /// レベル７の時の設定
        /// </summary>
        protected override void Lv7Setting()
        {
            base.Lv7Setting();
            this.intDuration = 480;
        }


        /// <summary>
        /// レベル６の時の設定
        /// </summary>
        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            this.intDelayTime = 330;
        }



        /// <summary>
        /// レベル５の時の設定
        /// </summary>
        protected override void Lv5Setting()
        {
            // Assigned before the base call, while the duration below is set after it.
            this.intShootMax = 3;
            base.Lv5Setting();
            this.intDuration = 420;
        }

        /// <summary>
        /// レベル４の時の設定
        /// </summary>
        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            this.fRotSpeed = 250f;
        }



        /// <summary>
        /// レベル３の時の設定
        /// </summary>
        protected override void Lv3Setting()
        {
            base.Lv3Setting();
            this.intDelayTime = 345;
        }


        /// <summary>
        /// レベル２の時の設定
        /// </summary>
        protected override void Lv2Setting()
        {
            base.Lv2Setting();
            this.intAttackPower = 2;
        }


        /// <summary>
        /// レベル１の時の設定
        /// </summary>
        protected override void Lv1Setting()
        {
            base.Lv1Setting();
            this.intShootMax = 2;
        }

        /// <summary>
        /// ループを回す処理
        /// </summary>
        /// <returns>コルーチン</returns>
        protected override IEnumerator LoopInstance()
        {
            // Nothing spawns until the inherited isDelayEnd flag is true. The coroutine yields
            // either way.
            if (isDelayEnd)
            {
                //始めのショット数分生成
                int intMaxShot = intShootMax+ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD];
                GameObject objRotWepon;
                // Index i into lstRotTbl relies on AddCanonSetting having sized the table from the
                // same sum of intShootMax and the buff level.
                for (int i = 0; i < intMaxShot; i++)
                {
                    objRotWepon = insAttackCreater.RotWeponTransfar();
                    if (objRotWepon != null)
                    {
                        objRotWepon.SetActive(true);
                        //プレイヤーに合わせて動かす
                        objRotWepon.transform.SetParent(this.transform, false);
                        // Parented with worldPositionStays false, so this offset is local to the
                        // generator and the weapon moves with it.
                        objRotWepon.transform.localPosition = new Vector3(0, 3.05f, 1.47f);
                        
                            // Each weapon gets its own start angle from the table; three weapons
                            // get 0, 120 and 240.
                            objRotWepon.transform.GetComponent<WipsAtt>().
                            SetWips(intAttackPower, lstRotTbl[i], fRotSpeed, intDuration);

                            Common.BurretActiveCount++;

                    }
                }
                yield return null;
            }
            yield return null;
        }

        protected override void BeforeUpdateProc()
        {
            // The base work runs first, then the angle table is brought in line with the current
            // shot count.
            base.BeforeUpdateProc();
            //回転武器の位置取得
            AddCanonSetting();
        }


        protected override void UpdateProc()
        {
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.WIPS];
            base.UpdateProc();
        }

        protected override void StartProc()
        {
            base.StartProc();
            this.intShootMax = 2;
            // Starting delay of 720, lowered to 345 by Lv3Setting and 330 by Lv6Setting.
            this.intDelayTime = 720;
            this.intAttackPower = 1;
        }

        /// <summary>
        /// 回転大砲の設定
        /// </summary>
        private void AddCanonSetting()
        {
            int intWrShootMax = intShootMax + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD];
            // intOldShootMax starts at 0, so the first nonzero sum builds the table. A sum of 0
            // leaves it empty and never reaches the division below.
            if (intOldShootMax != intWrShootMax)
            {
                lstRotTbl.Clear();
                for (int i = 0; i < intWrShootMax; i++)
                {
                    // 360 / n is integer division before it is stored as float. With n = 7 the
                    // step is 51, giving angles 0, 51 up to 306, so the last and first are 54
                    // degrees apart.
                    lstRotTbl.Add(i * (360 / intWrShootMax));
                }
                intOldShootMax = intWrShootMax;
            }
        }
    }
}
