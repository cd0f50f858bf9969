/*
 * Runs a short melee attack. Each enable starts DelChk, which waits for the Animator's layer-0
 * state to finish once. It then puts the object back at vec3InitPos under ObjPool with zero
 * rotation, deactivates it and lowers Common.BurretActiveCount. SetInfightObj sets the yaw, the
 * damage and the tilt of the child sprite.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.AttackObj
{
    public class InfightAtt : AttackObjBase
    {
        //攻撃関係
        private IEnumerator DelChk()
        {

            //攻撃のモーション判定、待機
            Animator insAnim = transform.GetComponent<Animator>();
            //0番アニメーションが終わるまで待つ
            while (insAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
            {
                yield return null;
            }

            transform.position = vec3InitPos;

            // Reparenting moves the object under ObjPool, detaching it from its parent during the
            // attack; this requires an object named ObjPool in the scene.
            transform.SetParent(GameObject.Find("ObjPool").transform);

            transform.rotation = Quaternion.Euler(0, 0, 0);

            //消す
            gameObject.SetActive(false);
            Common.BurretActiveCount--;
        }

        protected override void OnEnableProc()
        {
            base.OnEnableProc();

            StartCoroutine(DelChk());


        }

        protected override void HitProc(Collider other)
        {
            base.HitProc(other);

            other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);
        }

        public void SetInfightObj(int intPoint,float fMyYRot,float fChildSprZRot= -30)
        {
            Vector3 vec3Rot = transform.rotation.eulerAngles;
            transform.rotation = Quaternion.Euler(vec3Rot.x,fMyYRot,vec3Rot.z);
            intAttackPoint = PasiveBuffAdd.BuffAttackUp(intPoint);


            Vector3 vec3ChildSprRot = transform.GetChild(0).rotation.eulerAngles;

            // Integer Random.Range excludes its maximum, so the child gets a Y between -10 and 9
            // and the given Z (default -30). Its X is read from the child's world rotation and
            // written as a local value.
            transform.GetChild(0).localRotation = Quaternion.Euler(vec3ChildSprRot.x , Random.Range(-10,10), fChildSprZRot);
        }
    }
}
