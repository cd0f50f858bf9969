/*
 * Hits enemies that enter its trigger while the collider is on. The collider is on from Start
 * until Common.WaitTime(4) completes. Any object tagged Enemy that enters gets DamegeProc(999) on
 * its Enemy component. If the object has a child with an Animator, the whole object is destroyed
 * once that animation's layer-0 state finishes.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.script.Enemy_Character;
using UnityEngine;

namespace Assets.script.AttackObj
{
    /// <summary>
    /// 復活魔法
    /// </summary>
    public class ReviveAtt : MonoBehaviour
    {


        Collider insCollider;

        Animator anim;

        void Start()
        {
            // Without children, anim stays null and Update never destroys the object.
            if (transform.childCount != 0)
            {
                anim = transform.GetChild(0).GetComponent<Animator>();
            }
            

            insCollider = GetComponent<Collider>();

            StartCoroutine(AttackStay());
        }



        private void Update()
        {
            if (anim != null)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                {
                    Destroy(transform.gameObject);
                }
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.tag == "Enemy")
            {
                Debug.Log("敵HIT");

                // The fixed 999 goes straight to Enemy.DamegeProc and does not pass through
                // PasiveBuffAdd.
                other.transform.GetComponent<Enemy>().DamegeProc(999);
                
            }
        }





        //攻撃関連
        /// <summary>
        /// 攻撃ごとの時間計測
        /// </summary>
        /// <returns></returns>
        private IEnumerator AttackStay()
        {
            insCollider.enabled = true;

            yield return Common.WaitTime(4);

            insCollider.enabled = false;
        }

    }
}
