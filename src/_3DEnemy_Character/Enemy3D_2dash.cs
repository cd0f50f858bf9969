/*
 * An enemy that eases toward a stop point beside where it appeared, leaves its formation with a
 * shot, then eases back while moving along Z. When rendering starts, RenderInAddProc records the
 * starting local position and sets the stop point's X by fStopOffSet on the side the sprite faces.
 * MovePattern1 eases toward that point and switches to pattern 2 once it is within 0.01 on X and
 * Y. MovePattern2 eases back to the recorded start and marks the enemy deletable once it is within
 * 0.001. Both patterns depend on vec3InInitPos and vec3TargetPos having been set by
 * RenderInAddProc first.
 */
using UnityEngine;
using Assets.script._3DPlayer_Character;

namespace Assets.script._3DEnemy_Character
{
    // 3D敵２ダッシュ（処理は2の子クラスに組み込んでいるので不要。そのまま使って良し。）
    public class Enemy3D_2dash : Enemy3D_2
    {
        [SerializeField, Tooltip("近寄る距離オフセット")] float fAppLimitOffSet = 3;

        /// <summary>
        /// 再生時にプレイヤーのスプライトによって発射位置調整
        /// </summary>
        protected override void RenderInAddProc()
        {
            // 最初の位置
            vec3InInitPos = transform.localPosition;

            // A flipped sprite puts the stop point to the left; for example, start x = 2 with
            // fStopOffSet = 1.5 gives 0.5 when flipped and 3.5 otherwise. Only X is set here.
            if (sprRend.flipX)
            {
                vec3TargetPos.x = vec3InInitPos.x - fStopOffSet;
            }
            else
            {
                vec3TargetPos.x = vec3InInitPos.x + fStopOffSet;
            }
        }

        // プレイヤーに近づいてくる
        protected override void MovePattern1()
        {
            // Lerp with a fixed factor covers a fixed fraction of the remaining gap each frame and
            // never lands exactly, so the arrival test below uses a tolerance of 0.01 rather than
            // equality.
            Vector3 vec3DestPos = transform.localPosition;

            // X軸移動
            vec3DestPos.x = Mathf.Lerp(vec3DestPos.x, vec3TargetPos.x, fMoveSpdX);
            // Y軸移動
            vec3DestPos.y = Mathf.Lerp(vec3DestPos.y, vec3TargetPos.y, fMoveSpdY);

            // Inside the approach limit, the inherited common movement is switched off, but this
            // pattern's own easing keeps running.
            if (ApproachLimit(fAppLimitOffSet))
            {
                isCommonMove = false;
            }

            // 位置関係が同じなら近づいてくる動作停止
            if (vec3DestPos.x < vec3TargetPos.x + 0.01f && vec3DestPos.x > vec3TargetPos.x - 0.01f &&
                vec3DestPos.y < vec3TargetPos.y + 0.01f && vec3DestPos.y > vec3TargetPos.y - 0.01f)
            {
                // 隊列外れて飛び出す
                MakeShootFire(-0.2f);
                // The shot is fired on the same frame the pattern changes, so it happens once per
                // arrival.
                enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_2;           // 次のパターン
            }

            transform.localPosition = vec3DestPos;          // 移動値を代入
        }

        // 画面外に行くと自動消滅
        protected override void MovePattern2()
        {
            Vector3 vec3DestPos = transform.localPosition;

            // X軸移動
            vec3DestPos.x = Mathf.Lerp(vec3DestPos.x, vec3InInitPos.x, fMoveSpdX);
            // Y軸移動
            vec3DestPos.y = Mathf.Lerp(vec3DestPos.y, vec3InInitPos.y, fMoveSpdY);

            // Z keeps moving at fSpeed per second whether or not X and Y have settled.
            vec3DestPos.z += fSpeed * Time.deltaTime;

            //近い位置になったら消滅開始
            if (vec3DestPos.x < vec3InInitPos.x + 0.001f && vec3DestPos.x > vec3InInitPos.x - 0.001f &&
                vec3DestPos.y < vec3InInitPos.y + 0.001f && vec3DestPos.y > vec3InInitPos.y - 0.001f)
            {
                // This tolerance (0.001) is tighter than pattern 1's (0.01), so the return takes
                // more frames before deletion is allowed.
                isDelOk = true;
            }

            transform.localPosition = vec3DestPos;          // 移動値を代入
        }
    }
}
