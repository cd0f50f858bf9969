/*
 * Barrier attack object: SetBaria places it at a fixed local offset and starts a coroutine. The
 * coroutine makes the player immortal for the given duration, plays the BariaEnd animation, then
 * clears immortality and returns the barrier to the pool. Enable and disable keep
 * Common.BurretActiveCount in step.
 */
using UnityEngine;
using System.Collections;
using Assets.script.Player_Character;
namespace Assets.script.AttackObj
{
public class BariaAtt : AttackObjBase
{
   private Animator insAnim;
   private Player insPlayer;

   protected override void AwakeProc()
   {
      base.AwakeProc();
      insAnim = transform.GetChild(0).GetComponent<Animator>();
      insPlayer = GameObject.Find("Player").transform.GetComponent<Player>();
   }
   protected override void HitProc(Collider other)
   {
   }

   protected override void OnEnableProc()
   {
      base.OnEnableProc();
      Common.BurretActiveCount++;
   }
   protected override void OnDisableProc()
   {
      base.OnDisableProc();
      Common.BurretActiveCount--;
      // Clears any BariaEnd trigger still set, so the next activation starts without it pending.
      insAnim.ResetTrigger("BariaEnd");
   }

   /// <summary>
   /// バリアをセットする
   /// </summary>
   /// <param name="intExistCnt">持続時間</param>
   public void SetBaria(int intExistCnt)
   {
      transform.localPosition = new Vector3(0, 2.5f, 2.5f);
      StartCoroutine(BariaProc(intExistCnt));
   }

   /// <summary>
   /// バリアのアクションを行う
   /// </summary>
   /// <returns>pass</returns>
   IEnumerator BariaProc(int intExistCnt)
   {
      insPlayer.BuffImotal = true;
      yield return Common.WaitTime(intExistCnt);
      insAnim.SetTrigger("BariaEnd");
      yield return null;
      // Polls animator layer 1 until its current state has played once through. The one-frame
      // yield before lets the trigger take effect first.
      while (insAnim.GetCurrentAnimatorStateInfo(1).normalizedTime <= 1f)
      {
         yield return null;
      }
      insPlayer.BuffImotal = false;
      transform.SetParent(tranOrgParent);
      transform.position = vec3InitPos;
      this.gameObject.SetActive(false);
   }
}
}
