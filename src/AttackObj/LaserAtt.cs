/*
 * Shows a laser that follows the player's facing. SetLaser aims it and starts LaserChaice, which
 * eases the yaw each frame toward the player's direction plus an offset. Enabling stops the
 * current SE, starts adcShootSe through PlayBgs and raises Common.BurretActiveCount. When the
 * layer-0 animation finishes, the laser stops that sound, reparents to ObjPool and deactivates;
 * disabling lowers the count and resets its position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.script.character_base;
using Assets.script.Player_Character;


namespace Assets.script.AttackObj
{

    /// <summary>
    /// レーザーの攻撃
    /// </summary>
    public class LaserAtt : AttackObjBase
    {
        //攻撃関係

        Animator insMyAnim;

        Player insPlayer;

        protected override void AwakeProc()
        {
            base.AwakeProc();
            tranOrgParent = GameObject.Find("ObjPool").transform;
            // This requires active objects named ObjPool and Player, and the latter must carry a
            // Player component.
            insPlayer = GameObject.Find("Player").transform.GetComponent<Player>();
            insMyAnim = GetComponent<Animator>();
        }


        protected override void StartProc()
        {
            base.StartProc();
        }

        protected override void UpdateProc()
        {
            base.UpdateProc();
            // normalizedTime reaches 1 when one play of the state ends, so the laser lasts one
            // animation length.
            if (insMyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                insAudioMake.StopBgs();

                transform.parent = tranOrgParent;
                gameObject.SetActive(false);
            }
        }

        protected override void HitProc(Collider other)
        {
            base.HitProc(other);

            other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);
        }

        protected override void OnEnableProc()
        {
            base.OnEnableProc();

            insAudioMake.StopSe();
            insAudioMake.PlayBgs(adcShootSe);
            Common.BurretActiveCount++;
        }

        protected override void OnDisableProc()
        {
            base.OnDisableProc();
            

            Common.BurretActiveCount--;

            transform.position = vec3InitPos;

            
        }

        /// <summary>
        /// レーザー設定
        /// </summary>
        public void SetLaser(int intPower, float fRotY, float fDirection,float fTarningSpeed=0.15f)
        {
            Vector3 vec3Rot = transform.rotation.eulerAngles;
            vec3Rot.y = fRotY + fDirection;
            transform.rotation = Quaternion.Euler(vec3Rot);

            intAttackPoint = PasiveBuffAdd.BuffAttackUp(intPower);


            // The coroutine loops forever. Unity stops it when the object is deactivated, and the
            // next SetLaser call starts a new one.
            StartCoroutine(LaserChaice(fDirection,fTarningSpeed));
        }

        private IEnumerator LaserChaice(float fDirection,float fTarningSpeed)
        {
            while (true)
            {

                // Adds 90 degrees to the Y of the player's direction; fDirection is added below,
                // keeping the same offset that SetLaser applied.
                float fDirectionY = insPlayer.getDirection.y + 90;


                Vector3 vec3Rot = transform.rotation.eulerAngles;
                // LerpAngle with the default t of 0.15 closes 15% of the remaining gap each frame
                // and goes the short way around 360. For example, a 40-degree gap becomes 34.
                // Because t is not scaled by deltaTime, the turning rate depends on the frame
                // rate.
                vec3Rot.y = Mathf.LerpAngle(
                    vec3Rot.y, fDirectionY + fDirection, fTarningSpeed);
                

                transform.rotation = Quaternion.Euler(vec3Rot);

                yield return null;
            }
        }


    }
}
