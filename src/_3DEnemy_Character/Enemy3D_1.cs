/*
 * Moves a small enemy in two stages. From intMoveCount 2, a coroutine sinks it to a random height.
 * Move pattern 2 then sways it left and right from a 20-step table, stops the common forward
 * motion and fires once at count 70, and after count 240 lets it drift up and to the left.
 */
using Assets.script._3DPlayer_Character;
using Assets.script.character_base;
using System.Collections;
using UnityEngine;
namespace Assets.script._3DEnemy_Character
{
    public class Enemy3D_1 : Enemy3D_base
    {
        //移動する座標のテーブル
        int intTblIndex = 0;
        //追加プロパティ
        //追加プロパティ
        [Header("---追加分---")]
        [SerializeField]
        [Tooltip("左右や上下に行く速度")]
        private float fEtcSpeed = 0.25f;

        /// <summary>移動するテーブル</summary>
        private float[] tblMove = {-2.0f,-2.0f,-2.0f,-2.0f,-2.0f,
                                     2.0f, 2.0f, 2.0f, 2.0f, 2.0f,
                                     2.0f, 2.0f, 2.0f, 2.0f, 2.0f,
                                    -2.0f,-2.0f,-2.0f,-2.0f,-2.0f,};

        //移動パターン１
        private IEnumerator Move1_Iterator()
        {
            Vector2 vec2Target = Vector2.zero;
            //移動目標
            vec2Target.y = Random.Range(LIMIT_Y_MIN, LIMIT_Y_MAX);

            while (true)
            {
                Vector3 vec3Pos = transform.localPosition;
                vec3Pos.y -= fEtcSpeed * Time.deltaTime;
                transform.localPosition = vec3Pos;
                // The loop stops once the enemy is below the random target; an enemy that starts
                // below it still moves one step.
                if (vec3Pos.y < vec2Target.y)
                {
                    break;
                }
                yield return null;
            }
            // Resetting the count makes pattern 2's 70 and 240 thresholds count from the end of
            // the sink.
            intMoveCount = 0;
            //移動パターン２へ
            enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_2;
        }
        protected override void MovePattern1()
        {
            base.MovePattern1();

            if (intMoveCount == 2)
            {
                StartCoroutine(Move1_Iterator());
            }
        }
        //移動パターン２
        protected override void MovePattern2()
        {
            base.MovePattern2();
            Vector3 vec3Pos = transform.localPosition;
            //数フレーム待って
            if (intMoveCount == 70)
            {
                //前移動を止める
                isCommonMove = false;
                //ここで今まで通り発射
                MakeShootFire();
            }

            //直接移動せずテーブルをよみ加算
            //テーブル最後まで進んだか
            if (tblMove.Length - 1 > intTblIndex)
            {
                // The index is advanced before it is read and wraps from 19 to 0, so every 20
                // calls read the whole table once: 5 steps left, 10 right, 5 left, a net shift of
                // zero at a steady frame rate.
                intTblIndex++;
            }
            else
            {
                intTblIndex = 0;
            }
            // Example at 60 fps: each step is 2 × 0.0167 ≈ 0.033, so the sway reaches about 0.17
            // to each side of its center.
            vec3Pos.x += tblMove[intTblIndex] * Time.deltaTime;
            //だいぶ待って
            if (intMoveCount > 240)
            {
                // Added on top of the sway, so from count 240 the whole swaying motion creeps up
                // and to the left at fEtcSpeed per second.
                vec3Pos.y += fEtcSpeed * Time.deltaTime;
                vec3Pos.x -= fEtcSpeed * Time.deltaTime;
            }
            transform.localPosition = vec3Pos;
            // Set on every pattern-2 call.
            isDelOk = true;
        }
    }
}
