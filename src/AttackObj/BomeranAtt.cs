/*
 * Moves a boomerang attack forward along its facing for fReturnDelay seconds, then moves it
 * backward along the same axis while keeping its height. SetBomeran sets speed, damage and
 * heading, and each enable zeroes the timer and direction flag. A hit passes intAttackPoint to
 * DamegeProc on the struck object's CharacterAnimetion, and disabling puts the object back at
 * vec3InitPos.
 */
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.AttackObj
{
    /// <summary>
    /// ブーメランの攻撃
    /// </summary>
    public class BomeranAtt : AttackObjBase
    {
        /// <summary>
        /// 移動できる時間
        /// </summary>
        private float fReturnDelay = 0.5f;

        private float fMoveSpeed = 40;

        /// <summary>
        /// 移動時間計測用
        /// </summary>
        private float fTimer;

        /// <summary>
        /// true:戻ってくる
        /// </summary>
        private bool isReverse;

        /// <summary>
        /// ブーメラン挙動
        /// </summary>
        private void BoomeranMove()
        {
            // Counts only time since enable, because OnEnableProc zeroes it; the turn happens
            // after fReturnDelay seconds, 0.5 by default.
            fTimer += Time.deltaTime;

            Vector3 posXZ = transform.position;
            // Height is saved here so that only X and Z change; a tilted forward vector cannot
            // carry the boomerang up or down.
            float y = transform.position.y;

            //最大移動時間(delay)を過ぎるまで前進する
            if (!isReverse)
            {
                posXZ += transform.forward * fMoveSpeed * Time.deltaTime;

                if (fTimer >= fReturnDelay)
                {
                    isReverse = true;
                }
            }
            //最大移動時間を越えると逆移動する
            else
            {
                // The turn negates the speed but keeps the facing, so the return retraces the
                // outgoing line. For example, at the default speed of 40 and a 0.5 s delay, it
                // travels about 20 units out before turning.
                posXZ += transform.forward * -fMoveSpeed * Time.deltaTime;
            }
            transform.position = new Vector3(posXZ.x, y, posXZ.z);
        }

        protected override void UpdateProc()
        {
            base.UpdateProc();

            //移動挙動
            BoomeranMove();
        }

        protected override void HitProc(Collider other)
        {
            base.HitProc(other);

            other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);
        }
        protected override void OnEnableProc()
        {
            base.OnEnableProc();

            //最大移動時間初期化
            fTimer = 0;

            isReverse = false;
        }

        protected override void OnDisableProc()
        {
            base.OnDisableProc();

            transform.position = vec3InitPos;
        }

        /// <summary>
        /// ブーメランセッティング
        /// </summary>
        public void SetBomeran(int intShootPow, float fMove, float fDirection)
        {
            // Speed and damage are the values returned by the PasiveBuffAdd helpers, not the raw
            // arguments.
            fMoveSpeed = PasiveBuffAdd.BuffShotSpeedUp(fMove);
            intAttackPoint = PasiveBuffAdd.BuffAttackUp(intShootPow);

            Vector3 vec3Rot = transform.rotation.eulerAngles;
            // Only the yaw is replaced, so any X and Z tilt the prefab already has is kept.
            transform.rotation = Quaternion.Euler(vec3Rot.x, fDirection, vec3Rot.z);
        }
    }
}
