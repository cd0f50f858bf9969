/*
 * Spins an attack around its Y axis at fMoveSpeed degrees per second and damages whatever it
 * touches. SetWips sets the heading, spin speed and damage, and starts WipsDuration unless a run
 * is already going. When that wait ends, the collider turns off and the sprite fades out. The
 * object then returns to tranOrgParent at vec3InitPos, lowers Common.BurretActiveCount and
 * deactivates. Enabling turns the collider back on and restores full color.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.AttackObj
{
    /// <summary>
    /// 風魔法
    /// </summary>
    public class WipsAtt : AttackObjBase
    {
        private float fMoveSpeed = 200;

        Collider insCollider;

        Coroutine corWipsDuration;

        protected override void OnEnableProc()
        {
            base.OnEnableProc();
            insCollider.enabled = true;
            insSprend.color = Color.white;
        }

        protected override void AwakeProc()
        {
            base.AwakeProc();

            insCollider = GetComponent<Collider>();
        }

        protected override void UpdateProc()
        {
            base.UpdateProc();
            Vector3 vec3RotEulerAngle = transform.rotation.eulerAngles;
            vec3RotEulerAngle.y += fMoveSpeed * Time.deltaTime;

            // eulerAngles returns 0 to 360, so this reset fires only when a frame's step crosses
            // 360; the small excess past 360 is dropped.
            if (vec3RotEulerAngle.y > 360) vec3RotEulerAngle.y = 0;
            transform.rotation = Quaternion.Euler(vec3RotEulerAngle);
        }


        protected override void HitProc(Collider other)
        {
            base.HitProc(other);

            other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);
        }

        public void SetWips(int intPoint = 1, float fRot = 0, float fRotSpeed = 200, int intDuration = 360)
        {


            // The null check makes repeated calls during a run do nothing; WipsDuration clears
            // corWipsDuration at its end.
            if (corWipsDuration == null)
            {
                //設定値を初期値に戻す
                Vector3 vec3Rot = transform.rotation.eulerAngles;
                transform.rotation = Quaternion.Euler(vec3Rot.x, fRot, vec3Rot.z);

                fMoveSpeed = fRotSpeed;

                intAttackPoint = PasiveBuffAdd.BuffAttackUp(intPoint);

                corWipsDuration = StartCoroutine(WipsDuration(intDuration));
            }
        }


        /// <summary>
        /// 攻撃持続
        /// </summary>
        /// <returns></returns>
        private IEnumerator WipsDuration(int intDuration)
        {
            yield return Common.WaitTime(intDuration);

            // Damage stops before the fade begins, so the fading sprite cannot hit anything.
            insCollider.enabled = false;

            // Alpha drops by 0.025 per frame, so a fade from 1 takes 40 frames, about 0.67 s at 60
            // fps.
            while (true)
            {
                //プレイヤーが置いた攻撃の色を少しずつ薄くして消えているよと教えてあげようとしている
                Color color = insSprend.color;
                //攻撃の色を徐々に透明にする
                color.a -= 0.025f;

                //最後に見える攻撃の色
                insSprend.color = color;

                //もし攻撃の透明度が0だったら処理を抜け出す
                if (color.a <= 0)
                {
                    break;
                }

                yield return null;
            }


            //もとの場所に戻す
            transform.SetParent(tranOrgParent);
            transform.position = vec3InitPos;

            Common.BurretActiveCount--;

            //nullにしないと毎回処理を動かしてしまう
            corWipsDuration = null;

            //待機状態に戻す
            gameObject.SetActive(false);
        }
    }
}
