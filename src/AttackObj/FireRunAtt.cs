/*
 * Damages objects it touches with intAttackPoint and lasts for a set time. SetFireBoots sets the
 * damage and target tag, raises Common.BurretActiveCount and starts DelWait. After
 * Common.WaitTime(intExistTime), DelWait deactivates the object and lowers the count again.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.AttackObj
{
    /// <summary>
    /// 火の靴の攻撃
    /// </summary>
    public class FireRunAtt : AttackObjBase
    {

        protected override void OnEnableProc()
        {
            base.OnEnableProc();
        }
        protected override void OnDisableProc()
        {
            base.OnDisableProc();
        }

        protected override void HitProc(Collider other)
        {


            base.HitProc(other);

            other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);
        }

        #region パワーアップ
        private IEnumerator DelWait(int intExistTime)
        {
            yield return Common.WaitTime(intExistTime);


            gameObject.SetActive(false);

            Common.BurretActiveCount--;
        }

        public void SetFireBoots(int intAttPower,int intExistTime,string strTargetTag="Enemy")
        {
            intAttackPoint = PasiveBuffAdd.BuffAttackUp(intAttPower);
            // DelWait lowers the counter that the next line raises, so each SetFireBoots call is
            // paired with one decrement when the wait completes.
            StartCoroutine(DelWait(intExistTime));

            Common.BurretActiveCount++;
            strBuretTag = strTargetTag;
            

        }
        #endregion
    }
}
