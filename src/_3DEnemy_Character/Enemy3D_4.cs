/*
 * An enemy that bobs in place, rising to fJumpPos above its starting height and then sinking back,
 * over and over. A shooting coroutine starts at the top of each rise and is stopped when the enemy
 * is back at its start height. The start position is recorded once in StartProc. isFall selects
 * between rising and falling, and corShot holds the running coroutine, so the two must be reset
 * together at the bottom.
 */
using System.Collections;
using UnityEngine;
using Assets.script._3DPlayer_Character;

namespace Assets.script._3DEnemy_Character
{
    // 3D敵４
    public class Enemy3D_4 : Enemy3D_base
    {
        [SerializeField, Tooltip("ジャンプ距離加算制限")] float fJumpPos = 0.5f;
        [SerializeField, Tooltip("落下速度")] float fFallSpeed = 0.005f;

        /// <summary>
        /// World position recorded in StartProc; both the jump peak and the landing point are
        /// measured from it.
        /// </summary>
        private Vector3 vec3OriginalPos;    // もとの座標
        /// <summary>
        /// false while rising toward the peak, true while sinking back to the start height.
        /// </summary>
        private bool isFall;                // 落ちるモード
        /// <summary>
        /// null whenever no shooting coroutine is running; that is what stops a second one being
        /// started.
        /// </summary>
        private Coroutine corShot;          // 打つ用コルーチン

        /// <summary>
        /// 最初だけ行う
        /// </summary>
        protected override void StartProc()
        {
            base.StartProc();
            // 今のポスを記録
            vec3OriginalPos = transform.position;
            Debug.Log(vec3OriginalPos.y);
        }
        // 跳び上がってから攻撃しつつ落ちる
        protected override void MovePattern1()
        {
            base.MovePattern1();

            // Y軸移動
            Vector3 vec3DestPos = transform.position;

            // Rising uses Lerp at 0.1 per frame, so it slows near the peak and counts as arrived
            // within 0.1 of it. With fJumpPos = 0.5 from y = 0, it enters the 0.4 to 0.6 band on
            // the 16th frame.
            if (!isFall)
            {
                // Y軸移動
                vec3DestPos.y = Mathf.Lerp(vec3DestPos.y, vec3OriginalPos.y + fJumpPos, 0.1f);
                // 元の座標+指定の高さで一度止まり攻撃させる
                if (vec3DestPos.y < vec3OriginalPos.y + fJumpPos + 0.1f && vec3DestPos.y > vec3OriginalPos.y + fJumpPos - 0.1f)
                {
                    // プレイヤーが出てきたら攻撃開始
                    if (corShot == null)
                    {
                        // The null check keeps each rise from starting more than one shooter.
                        corShot = StartCoroutine(ShotAuto());
                    }
                    // 落ちるモード
                    isFall = true;
                }
            }
            else
            {
                // MoveTowards moves at most fFallSpeed per frame (not per second) and never
                // overshoots, so the exact equality test below is eventually met.
                vec3DestPos.y = Mathf.MoveTowards(vec3DestPos.y, vec3OriginalPos.y, fFallSpeed);
                if (vec3DestPos.y == vec3OriginalPos.y)
                {
                    // 攻撃をとめる
                    StopCoroutine(corShot);
                    // Clearing the handle lets the next rise start a fresh shooter.
                    corShot = null;
                    // 上に戻るモード
                    isFall = false;
                }
            }

            // The value is written to the world position, the same space vec3OriginalPos was
            // recorded in.
            transform.position = vec3DestPos;                   // 移動値を代入
        }

        // シュート攻撃
        private IEnumerator ShotAuto()
        {
            // 削除可能
            isDelOk = true;

            // The loop never ends on its own; it runs until MovePattern1 calls StopCoroutine.
            while (true)
            {
                if (isEncount)
                {
                    // The integer Random.Range excludes its maximum, so the wait value is 5 to 9.
                    yield return Common.WaitTime(Random.Range(5, 10));
                    MakeShootFire(0f);
                }
                else
                {
                    // While not encountered, the coroutine checks again every frame without
                    // shooting.
                    yield return null;
                }
            }
        }
    }
}
