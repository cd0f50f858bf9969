/*
 * An enemy like Enemy3D_3, but during pattern 1 it also slides its world X toward the player's X.
 * Once inside the approach limit, it fires, switches to pattern 2, becomes deletable and reverses
 * the sign of fSpeed. Pattern 2 is entirely the inherited movement. Sprite flipping toward the
 * player runs after every inherited update when isCenterFlip is set.
 */
using UnityEngine;
using Assets.script._3DPlayer_Character;

namespace Assets.script._3DEnemy_Character
{
    // 3D敵３ダッシュ
    public class Enemy3D_3dash : Enemy3D_base
    {
        [SerializeField, Tooltip("近寄る距離オフセット")] float fAppLimitOffSet = 3;
        [SerializeField, Tooltip("プレイヤー基準スプライト反転")] bool isCenterFlip;

        /// <summary>
        /// フリップ判定
        /// </summary>
        private void FlipChk()
        {
            if (isCenterFlip)
            {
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

            // X軸移動
            Vector3 vec3DestPos = transform.position;

            // X軸移動
            vec3DestPos.x = Mathf.Lerp(vec3DestPos.x, tranPlayer.position.x, 0.025f);
            // The value is written to the world position. With a factor of 0.025, a gap of 4 units
            // shrinks to 3.9 on the next frame, so the X alignment is gradual.
            transform.position = vec3DestPos;          // 移動値を代入

            // プレイヤーに近づくと　軸を合わせて　→　へ逃げる
            // プレイヤーエリアより一定距離近いと逃げるモード
            if (ApproachLimit(fAppLimitOffSet))
            {
                // 隊列外れて飛び出す
                MakeShootFire(-0.5f);
                // 次のパターン
                enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_2;
                isDelOk = true;
                // fSpeed changes sign on the same frame the pattern leaves 1, so it is flipped
                // once per transition out of pattern 1.
                fSpeed = -fSpeed;
            }
        }

        // 後ろの画面外に行くと自動消滅
        protected override void MovePattern2()
        {
            base.MovePattern2();
        }
    }
}
