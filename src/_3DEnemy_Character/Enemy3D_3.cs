/*
 * An enemy that approaches with the inherited movement and, once inside the approach limit, fires
 * a shot, switches to pattern 2 and becomes deletable. Pattern 2 adds a steady upward drift of
 * fUpperMove per second on top of the inherited pattern 2 movement. When isCenterFlip is set, the
 * sprite is flipped after every inherited update so that it faces the player.
 */
using UnityEngine;
using Assets.script._3DPlayer_Character;

namespace Assets.script._3DEnemy_Character
{
    // 3D敵３
    public class Enemy3D_3 : Enemy3D_base
    {
        [SerializeField, Tooltip("近寄る距離オフセット")] float fAppLimitOffSet = 3;
        [SerializeField, Tooltip("上に逃げる速度（Lerp未使用）")] float fUpperMove;
        [SerializeField, Tooltip("プレイヤー基準スプライト反転")] bool isCenterFlip;

        /// <summary>
        /// フリップ判定
        /// </summary>
        private void FlipChk()
        {
            // With isCenterFlip off, flipX is left as it is.
            if (isCenterFlip)
            {
                // The comparison uses world X; an enemy to the right of the player is flipped.
                if (transform.position.x > tranPlayer.position.x)
                {
                    sprRend.flipX = true;
                }
                else
                {
                    sprRend.flipX = false;
                }
            }
        }

        // 親クラスでは回転扱いで使いたいところがあるのでUpdateは違うところで定義
        protected override void UpdateProc()
        {
            // 親のUpdate処理を入れる
            base.UpdateProc();
            // フリップ判定
            FlipChk();
        }

        // プレイヤーに近づく
        protected override void MovePattern1()
        {
            // プレイヤーへ向かって近づく処理
            base.MovePattern1();

            // プレイヤーに近づくと　↑　へ逃げる
            // プレイヤーエリアより一定距離近いと逃げるモード
            if (ApproachLimit(fAppLimitOffSet))
            {
                // 隊列外れて飛び出す
                MakeShootFire(-0.5f);
                // 次のパターン
                enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_2;

                // Deletion is only allowed from the moment the enemy leaves its formation.
                isDelOk = true;
            }
        }

        // 後ろの画面外に行くと自動消滅
        protected override void MovePattern2()
        {
            base.MovePattern2();

            // The position is read again after the inherited pattern 2 has moved the enemy, so the
            // rise is added to that result rather than overwriting it.
            Vector3 vec3DestPos = transform.localPosition;
            // Y軸移動
            vec3DestPos.y += fUpperMove * Time.deltaTime;
            transform.localPosition = vec3DestPos; // 移動値を代入
        }
    }
}
