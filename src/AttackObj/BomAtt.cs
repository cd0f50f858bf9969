/*
 * Thrown bomb: SetBomb sets the buffed attack power and runs two coroutines at once. One slides
 * the bomb along a jittered heading for 20 frames; the other waits, explodes and deactivates it.
 * Hits on the target tag deal intAttackPoint through the other collider's CharacterAnimetion.
 */
using UnityEngine;
using System.Collections;
using Assets.script.character_base;

namespace Assets.script.AttackObj
{
   public class BomAtt : AttackObjBase
   {
      private Animator insAnim;
      private const float MOVE_SPEED = 20f;
      private const int RAND_BURE = 30;

      /// <summary>
      /// 爆発オーディオ
      /// </summary>
      [SerializeField, Tooltip("爆発音")]
      private AudioClip adcExplode;

      protected override void AwakeProc()
      {
         base.AwakeProc();
         insAnim = transform.GetComponent<Animator>();
      }

      protected override void HitProc(Collider other)
      {
         base.HitProc(other);
         // The hit collider must carry CharacterAnimetion, or this line throws.
         other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);
      }

      protected override void OnEnableProc()
      {
         base.OnEnableProc();
         Common.BurretActiveCount++;
      }
      
      protected override void OnDisableProc()
      {
         base.OnDisableProc();
         // Undoes the explosion scaling so the next use starts at normal size.
         this.transform.localScale = Vector3.one;
         Common.BurretActiveCount--;
      }

      /// <summary>
      /// 爆弾の用意
      /// </summary>
      /// <param name="intPower">攻撃力(バフ後ではない)</param>
      /// <param name="intExplodeDelay">爆発遅延</param>
      /// <param name="fExplosionSize">爆発範囲</param>
      /// <param name="fDirection">発射軸</param>
      public void SetBomb(int intPower, int intExplodeDelay, float fExplosionSize, float fDirection)
      {
         intAttackPoint = PasiveBuffAdd.BuffAttackUp(intPower);
         StartCoroutine(MoveBomb(fDirection));
         StartCoroutine(Explode(intExplodeDelay, fExplosionSize));
      }

      /// <summary>
      /// 投げられた爆弾の移動アニメーション
      /// </summary>
      /// <returns>pass</returns>
      private IEnumerator MoveBomb(float fDirection)
      {
         // Int Range excludes the max, hence the +1. With RAND_BURE 30 the jitter is -30 to 30
         // degrees, so fDirection 90 becomes anything from 60 to 120.
         int intRand = Random.Range(-RAND_BURE, RAND_BURE + 1);
         fDirection += intRand; //ランダム性を加える
         Vector3 vec3Move; //移動ベクトル格納用
         Vector3 vec3Rot = transform.rotation.eulerAngles;
         this.transform.rotation = Quaternion.Euler(vec3Rot.x, fDirection, vec3Rot.z);
         // Travel counts frames, not time: 20 frames at MOVE_SPEED per second. At 60 fps that is
         // about 20*20/60, roughly 6.7 units.
         for (int i = 0; i < 20; i++)
         {
            //フレーム毎に移動
            vec3Move = transform.position; //移動するベクトル
            vec3Move += transform.forward * MOVE_SPEED * Time.deltaTime;
            transform.position = vec3Move;
            yield return null;
         }
      }

      /// <summary>
      /// 爆弾の爆発アニメーション
      /// </summary>
      /// <returns></returns>
      private IEnumerator Explode(int intExplodeDelay, float fExplosionSize)
      {
         yield return Common.WaitTime(intExplodeDelay);
         insAudioMake.PlaySe(adcExplode);
         insAnim.Play("BombExplode");
         // Scaling the whole object also enlarges its collider, widening the blast.
         this.transform.localScale = Vector3.one * fExplosionSize;
         yield return null;
         // Waits until layer 0's state has played through once. The earlier frame yield lets Play
         // take effect first.
         while (insAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f)
         {
            yield return null;
         }
         this.gameObject.SetActive(false);
      }
   }
}
