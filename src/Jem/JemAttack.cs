/*
 * Attack effect that damages the enemies it touches. AwakeProc reads its damage from the effect
 * table entry for the equipped amulet and scales it by the shop buff. SetAtt places it on the
 * player, turns it about Y and opens the box collider for a timed window through ColSet.
 * UpdateProc deactivates the object once layer 0's animation has played through.
 */
using Assets.script.Enemy_Character;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Jem
{
    /// <summary>
    /// 攻撃タイプのオブジェクト
    /// </summary>
    public class JemAttack : JemBase
    {
        BoxCollider colBox;

        /// <summary>
        /// 再生成した時の処理
        /// </summary>
        protected override void AwakeProc()
        {
            base.AwakeProc();
            insAnimator = transform.GetChild(0).GetComponent<Animator>();
            intPoint = SubWeponInfo.SubWeponEffective.GetJemEffective[(int)Common.EquipAmuret].EffPoint;
            // The cast truncates: 10 with a 1.5 buff gives 15.
            intPoint = (int)(intPoint * Shop.ShopCommon.ShopBuff_AmyuretEffctive);
        }

        private void OnTriggerEnter(Collider other)
        {
            if(other.tag == "Enemy")
            {
                // An Enemy-tagged object must have an Enemy component. Each entry into the box
                // deals damage once.
                other.gameObject.GetComponent<Enemy>().DamegeProc(intPoint);
            }
        }

        /// <summary>
        /// スタート時処理
        /// </summary>
        protected override void StartProc()
        {
            base.StartProc();
            colBox = GetComponent<BoxCollider>();
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        protected override void UpdateProc()
        {
            base.UpdateProc();

            // A normalizedTime of 1 or more means the current state has played once through; the
            // object is deactivated, not destroyed.
            if (insAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                transform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 攻撃準備処理
        /// </summary>
        /// <param name="fRot">攻撃方向</param>
        public void SetAtt(float fRot = 0.0f)
        {
            transform.position = insPlayer.transform.position;

            Vector3 vecRot = transform.rotation.eulerAngles;
            vecRot.y = fRot;
            transform.rotation = Quaternion.Euler(vecRot);
            StartCoroutine(ColSet());
        }

        /// <summary>
        /// 当たり判定の調整
        /// </summary>
        IEnumerator ColSet()
        {
            // Hits register only between the first wait and the end of the second, because the
            // collider is off outside that window.
            yield return Common.WaitTime(5);
            colBox.enabled = true;
           
            yield return Common.WaitTime(25);
            colBox.enabled = false;
        }
    }
}
