/*
 * Leaves burning patches behind the player while it moves, with damage, lifetime and size tied to
 * the FIRE weapon level. The timed loop of PlayerCreaterBase is replaced by an InstanceProc that
 * yields once and ends. Instead, BeforeUpdateProc, called every frame after the level check, runs
 * FireInstance. A patch spawns only when the position changed since the last recorded one and no
 * MakeStopWait cooldown is running, which spaces patches by NOT_MAKE_TIME.
 */
using Assets.script.AttackObj;
using UnityEngine;
using System.Collections;

namespace Assets.script.Player_Character
{
    public class PlayerFireBootsGenerator : PlayerCreaterBase
    {
        /// <summary>
        /// Position at the last detected move. It starts at the origin, so the first frame away
        /// from it counts as moving.
        /// </summary>
        private Vector3 vec3OldPos;

        private const int INIT_POWER = 1;
        private const int INIT_EXIST = 240;
        private const float INIT_SIZE = 0.5f;
        private const int NOT_MAKE_TIME = 20;

        /// <summary>
        /// Lifetime passed to each patch: 240 at Lv1, 270 at Lv4 and 300 at Lv9.
        /// </summary>
        private int intExistTime;
        private float fSize = 0.5f;
        /// <summary>
        /// Non-null while the spawn cooldown runs; MakeStopWait clears it.
        /// </summary>
        private Coroutine cor;
        /// <summary>
        /// Lv9になっているか
        /// </summary>
        protected override void Lv9Setting()
        {
            base.Lv9Setting();
            //9レベルになったときの設定
            intExistTime = 300;
        }
        /// <summary>
        /// Lv8になっているか
        /// </summary>
        protected override void Lv8Setting()
        {
            base.Lv8Setting();
            //8レベルになったときの設定
            intAttackPower = 5;
        }
        /// <summary>
        /// Lv7になっているか
        /// </summary>
        protected override void Lv7Setting()
        {
            base.Lv7Setting();
            //7レベルになったときの設定
            intAttackPower = 4;
        }
        /// <summary>
        /// Lv6になっているか
        /// </summary>
        protected override void Lv6Setting()
        {
            base.Lv6Setting();
            //6レベルになったときの設定
            intAttackPower = 3;
        }
        /// <summary>
        /// Lv5になっているか
        /// </summary>
        protected override void Lv5Setting()
        {
            base.Lv5Setting();
            //5レベルになったときの設定
            fSize = 1.0f;
        }
        /// <summary>
        /// Lv4になっているか
        /// </summary>
        protected override void Lv4Setting()
        {
            base.Lv4Setting();
            //4レベルになったときの設定
            intExistTime = 270;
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
            base.Lv2Setting();
            //2レベルになったときの設定
            fSize = 0.75f;
        }
        /// <summary>
        /// Lv1になっているか
        /// </summary>
        protected override void Lv1Setting()
        {
            base.Lv1Setting();
            //1レベル時の設定
            intAttackPower = INIT_POWER;
            intExistTime = INIT_EXIST;
            fSize = INIT_SIZE;
        }

        protected override IEnumerator InstanceProc()
        {
            // Ends at once, so no periodic burst is made.
            yield return null;
        }
        protected override void UpdateProc()
        {
            intNowLv = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.FIRE];
            base.UpdateProc();
        }
        protected override void BeforeUpdateProc()
        {
            base.BeforeUpdateProc();
            FireInstance();
        }
        private void FireInstance()
        {
            // Exact vector comparison, so any change in position counts as movement.
            if (vec3OldPos != transform.position)
            {
                if (cor == null)
                {
                    GameObject wrkFire = insAttackCreater.FireBootsTransfar();
                    // If the pool gives nothing, no cooldown starts and the next moving frame
                    // tries again.
                    if (wrkFire != null)
                    {
                        wrkFire.SetActive(true);
                        wrkFire.transform.position = new Vector3(transform.position.x,
                                                                 transform.position.y + 0.3f,
                                                                 transform.position.z);
                        // Patches hit objects tagged Enemy.
                        wrkFire.transform.GetComponent<FireRunAtt>().SetFireBoots(intAttackPower, intExistTime,"Enemy");
                        wrkFire.transform.localScale = new Vector3(fSize, fSize, fSize);
                        cor = StartCoroutine(MakeStopWait());
                    }
                }
                // Updated on every move, even during cooldown, so standing still once the cooldown
                // ends spawns nothing.
                vec3OldPos = transform.position;
            }
        }

        private IEnumerator MakeStopWait()
        {
            // After 20 WaitTime units the next move may spawn a patch.
            yield return Common.WaitTime(NOT_MAKE_TIME);
            cor = null;
        }
    }
}
