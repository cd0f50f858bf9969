/*
 * Flies a bullet straight along its forward axis at fMoveSpeed units per second. On a hit it
 * deactivates, lowers the shared Common.BurretActiveCount, passes intAttackPoint to the target's
 * CharacterAnimetion and goes back to its start position. The SetBurret overloads set the target
 * tag, speed and damage, and the longer one also sets the yaw.
 */
using UnityEngine;
using Assets.script.character_base;


namespace Assets.script.AttackObj
{
    public class BuretAtt : AttackObjBase
    {
        /// <summary>
        /// バレットの移動速度
        /// </summary>
        [SerializeField][Tooltip("移動速度")]
        private float fMoveSpeed=0.1f;

        protected override void UpdateProc()
        {
            base.UpdateProc();
            //バレットの移動処理
            transform.position += transform.forward * fMoveSpeed*Time.deltaTime;
        }

        protected override void HitProc(Collider other)
        {
            Common.BurretActiveCount--;

            gameObject.SetActive(false);

            //当たった相手を検知する
            other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);


            // This reset runs after SetActive(false), so a pooled bullet starts again from
            // vec3InitPos when it is reused.
            transform.position = vec3InitPos;
        }

        public void SetBurret(string strTargetTag,float fSpeed,int intPoint=1,float fRot=0)
        {
            // With three arguments, C# prefers the overload that needs no default parameters, so
            // this calls the other SetBurret instead of calling itself.
            SetBurret(strTargetTag, fSpeed, intPoint);

            Vector3 vec3Rot = transform.rotation.eulerAngles;
            vec3Rot.y = fRot;
            transform.rotation = Quaternion.Euler(vec3Rot);

            // The rotation helper receives the negated yaw as its Z value, when the base class has
            // one.
            if(insSetRotFoword != null)insSetRotFoword.SetRotZ = -fRot;
        }

        /// <summary>
        /// バレットセッティング
        /// </summary>
        public void SetBurret(string strTargetTag,float fSpeed,int intPoint=1)
        {
            intAttackPoint = PasiveBuffAdd.BuffAttackUp(intPoint);

            strBuretTag = strTargetTag;

            fMoveSpeed = PasiveBuffAdd.BuffShotSpeedUp(fSpeed);
        }
    }
}
