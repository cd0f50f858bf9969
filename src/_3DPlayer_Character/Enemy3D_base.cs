/*
 * Drives an ordinary enemy that waits until its sprite renderer is first visible, then moves under
 * EnemyArea, turns on drawing and starts move pattern 1. Each frame UpdateProc checks for that
 * entry first; only while Common.g_GameState is GO does it run, in order, the shared forward
 * motion, the chosen pattern, the damage or defeat animation, the off-screen removal check and the
 * shadow follow. A player bullet hit goes through DamegeProc, which sets enmAnimPattern to DAMEGE
 * or DEFAUTED. The defeat path spawns objPreDefauted and destroys the enemy with its shadow.
 */
using UnityEngine;
using Assets.script._3DPlayer_Character;
using Assets.script.character_base;
using Assets.script.Audio;
using Assets.script._3DEnemy_Character;

namespace Assets.script._3DPlayer_Character
{
    /// <summary>
    /// 基盤となる動きの通常敵
    /// </summary>
    public class Enemy3D_base : CharacterAnimetion
    {
        //------------------------
        // 画面端リミット
        //------------------------
        protected const float LIMIT_Y_MAX = 1.15f;
        protected const float LIMIT_Y_MIN = -1.27f;
        protected const float LIMIT_X_MAX = 2.85f;
        protected const float LIMIT_X_MIN = -2.85f;
        protected const float LIMIT_Z_MIN = -13f;

        //敵別に設定可能な項目

        /// <summary>
        /// 独自の動き
        /// </summary>
        protected enum ENEMY_MOVE_PATTEN
        {
            PATTEN_1,   //パターン１
            PATTEN_2,   //パターン２
            PATTEN_3,   //パターン３
            STOP,       //そのまま

            MAX,
        }
        [Header("---敵別設定---")]
        [SerializeField, Tooltip("こちらに近寄ってくるスピード")]
        protected float fSpeed = 3f;
        [SerializeField, Tooltip("敵グラ")]
        protected Sprite sprChar = null;
        [SerializeField, Tooltip("影スプライトレンダー")]
        protected SpriteRenderer srndShadow = null;
        [SerializeField, Tooltip("攻撃プレファブ")]
        GameObject objPreShoot = null;
        [SerializeField, Tooltip("やられプレファブ")]
        protected GameObject objPreDefauted = null;

        /// <summary>
        /// Stays STOP until RenderIn switches it to PATTEN_1 on first sight, so no pattern code
        /// runs before the enemy has appeared.
        /// </summary>
        protected ENEMY_MOVE_PATTEN enmMovePtn = ENEMY_MOVE_PATTEN.STOP;    //自分の動きのパターン

        protected Transform tranPlayer; //プレイヤーの位置記録

        /// <summary>
        /// Counts frames spent in the current pattern; MovePattern1 treats 0 as its first frame and
        /// does its one-time setup then.
        /// </summary>
        protected int intMoveCount; //動きの時間を数える用

        /// <summary>
        /// Set true on entry in RenderIn, and gates CommonMove, so the enemy does not advance
        /// before it has been seen.
        /// </summary>
        protected bool isCommonMove;    //共通の動きをするか
        protected bool isDelOk;         //消えてもいいか

        /// <summary>
        /// Frame counter for DamegeAnimetion, which resets it to 0 when the flash ends, so the next
        /// hit starts again at frame 1.
        /// </summary>
        protected int intDamegeAnimeCount;  //ダメージアニメーション用

        /// <summary>
        /// Set once in RenderIn. It stops RenderIn from running again and gates EnemyMoveSelect.
        /// </summary>
        protected bool isEncount;   //接触したか

        //------------------------
        // デバッグ用
        //------------------------
        private void OnDrawGizmos()
        {
            // Editor-only marker: a yellow wire sphere of radius 0.5 at the enemy's position.
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, 0.5f);
        }

        /// <summary>
        /// 関数処理：消去
        /// </summary>
        private void DestroyProc()
        {
            // MovePattern1 moves the shadow under the enemy's parent. Putting it back under this
            // object first means Destroy takes the shadow with it instead of leaving it in the
            // scene.
            srndShadow.transform.parent = transform;
            Destroy(transform.gameObject);
        }

        /// <summary>
        /// 影の連動
        /// </summary>
        private void ShadowChaice()
        {
            // 影の位置移動
            srndShadow.transform.position = new Vector3(transform.position.x,
                                                         srndShadow.transform.position.y,
                                                         transform.position.z);
        }

        /// <summary>
        /// 動き呼び出し
        /// </summary>
        private void EnemyMoveSelect()
        {
            // 出現していたら
            if (isEncount)
            {
                // Runs only after isEncount is set. STOP and MAX match no working case, so the
                // enemy just keeps its shared motion.
                switch (enmMovePtn)
                {
                    // パターン１
                    case ENEMY_MOVE_PATTEN.PATTEN_1: MovePattern1(); break;
                    // パターン２
                    case ENEMY_MOVE_PATTEN.PATTEN_2: MovePattern2(); break;
                    // パターン３
                    case ENEMY_MOVE_PATTEN.PATTEN_3: MovePattern3(); break;
                    // とまる
                    case ENEMY_MOVE_PATTEN.STOP: break;
                }
            }
        }

        /// <summary>
        /// 死亡チェック
        /// </summary>
        private void ObjDestoroyChk()
        {
            // Removal needs both isDelOk and a sprite that no camera renders any more, so a
            // visible enemy is never removed here.
            if (isDelOk)
            {
                if (!sprRend.isVisible)
                {
                    DestroyProc();
                }
            }
        }

        /// <summary>
        /// アニメーション選択
        /// </summary>
        private void AnimationSelect()
        {
            // Only DAMEGE and DEFAUTED do anything here; any other state, such as MOVE, leaves the
            // sprite as it is.
            switch (enmAnimPattern)
            {
                // ダメージ
                case ANIMETION_PATERN.DAMEGE: DamegeAnimetion(); break;
                // やられ
                case ANIMETION_PATERN.DEFAUTED: DefautedAnimetion(); break;
            }
        }

        /// <summary>
        /// 死亡演出
        /// </summary>
        protected void DefautedEffect()
        {
            GameObject objEffect;
            // 自分の位置にキラキラ演出
            objEffect = Instantiate(objPreDefauted);
            // Placed at the enemy's position. The effect is not parented, so it outlives the enemy
            // destroyed just below.
            objEffect.transform.position = transform.position;

            // Destroys on the first DEFAUTED frame, so the defeat shows only as the spawned
            // effect.
            DestroyProc();
        }

        /// <summary>
        /// 攻撃
        /// </summary>
        protected void MakeShootFire(float fOffsetZ = 0f)
        {
            //ファイアボールの作成
            GameObject objEffect = Instantiate(objPreShoot);
            // Spawns at the enemy's position, shifted along world Z by fOffsetZ; the default 0
            // puts it exactly on the enemy.
            objEffect.transform.position = new Vector3(transform.position.x,
                                                       transform.position.y,
                                                       transform.position.z + fOffsetZ);
            // Parented to the enemy's parent rather than to the enemy, so the bullet keeps flying
            // after the enemy moves or is destroyed.
            objEffect.transform.parent = transform.parent;
            // The prefab must carry an Enemy3DAttack (or subclass) component; the enemy's attack
            // point becomes the bullet's damage, which Player3D reads through GetPow.
            objEffect.transform.GetComponent<Enemy3DAttack>().SetPow = GetAttackPoint;
        }

        /// <summary>
        /// 設定したオフセットがプレイヤーとの間隔リミット以内か
        /// </summary>
        /// <param name="fOffsetLimit">リミット</param>
        /// <returns></returns>
        protected bool ApproachLimit(float fOffsetLimit)
        {
            // True when the enemy's world Z is below the player's Z plus the limit: with the
            // player at z 0 and a limit of 2, an enemy at z 1.5 gives true and one at z 2.5 gives
            // false. tranPlayer is assigned in StartProc, so call this only after Start.
            bool isLimit = false;
            //設定したオフセットがプレイヤーとの間隔リミット以内か
            if (transform.position.z < tranPlayer.position.z + fOffsetLimit) isLimit = true;
            return isLimit;
        }

        //------------------------
        // 基盤関数呼び出し
        //------------------------
        protected override void AwakeProc() { base.AwakeProc(); }
        protected override void OnEnableProc() { base.OnEnableProc();}

        /// <summary>
        /// 最初の処理
        /// </summary>
        protected override void StartProc()
        {
            base.StartProc();
            // The player lookup below needs an object named PlayerParent in the scene; if none
            // exists, Find returns null and reading .transform throws.
            sprNowSprite = sprChar;
            // プレイヤーの参照
            tranPlayer = GameObject.Find("PlayerParent").transform;
        }

        /// <summary>
        /// 更新
        /// </summary>
        protected override void UpdateProc()
        {
            // RenderIn runs before the game-state check, so an enemy can register its appearance
            // even while play is not in GO.
            base.UpdateProc();

            // 画面内に入ったら
            RenderIn();

            // ゲームプレイ中
            if (Common.g_GameState == Common.GAME_STATE.GO)
            {
                // 共通の動き
                CommonMove();

                // 動きを選択
                EnemyMoveSelect();

                // アニメーション
                AnimationSelect();

                // 消えるか
                ObjDestoroyChk();

                // 影の連動
                ShadowChaice();
            }
        }

        //------------------------
        // 当たり判定
        //------------------------
        protected override void OnTriggerEnterProc(Collider other)
        {
            // 無敵時以外、やられていない時にプレイヤーの弾に当たったら
            if (!Imotal && other.tag == "PlayerTama" && !Defauted)
            {
                // The bullet's damage comes from Player3DAttack. The hit effect is shown only when
                // the hit left the enemy in DAMEGE, not on the defeating hit. The bullet is
                // destroyed either way.
                DamegeProc(other.gameObject.transform.GetComponent<Player3DAttack>().GetDamegePoint);

                // ダメージ演出なら
                if (enmAnimPattern == ANIMETION_PATERN.DAMEGE)
                {
                    // 当たり判定出現
                    HitEffectSet(other.transform);
                }
                // 呼び出し元を削除する★
                Destroy(other.transform.gameObject);
            }

        }

        /// <summary>
        /// 当たり判定演出
        /// </summary>
        /// <param name="tran">トランスフォーム</param>
        protected override void HitEffectSet(Transform tran)
        {
            // Positions the hit effect relative to child 0: it is parented there, lifted 0.1 above
            // the hit point and moved 0.5 in front of that child's Z. The object must have at
            // least one child, or GetChild throws.
            base.HitEffectSet(tran);

            // 当たった中心に出現
            objDamegeEffect.transform.position = tran.position;
            // クリップ
            float fOffsetZ = this.transform.GetChild(0).position.z;   //影の位置
            objDamegeEffect.transform.parent = this.transform.GetChild(0);
            // 影より少し前面に出るように
            objDamegeEffect.transform.position = new Vector3(tran.position.x,
                                                             tran.position.y + 0.1f,
                                                             fOffsetZ - 0.5f);
            // Set after reparenting, so the 0.3 scale is relative to child 0.
            objDamegeEffect.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            // 当たり判定演出表示
            objDamegeEffect.SetActive(true);
        }

        /// <summary>
        /// ダメージ処理の呼び出し
        /// </summary>
        /// <param name="intDamegePoint">ダメージ</param>
        public override void DamegeProc(int intDamegePoint)
        {
            // ダメージ処理
            Damege(intDamegePoint);

            // やられたら
            if (Defauted)
            {
                // やられ演出
                enmAnimPattern = ANIMETION_PATERN.DEFAUTED;
                // Returning keeps the defeat state from being overwritten by DAMEGE below.
                return;
            }
            // ダメージ
            enmAnimPattern = ANIMETION_PATERN.DAMEGE;
        }

        /// <summary>
        /// Hook for subclasses, called once at the end of RenderIn after the base entry setup.
        /// </summary>
        protected virtual void RenderInAddProc()
        {

        }

        //----------------------
        // 共通の処理関数
        //----------------------
        /// <summary>
        /// 画面内に入ったら
        /// </summary>
        protected virtual void RenderIn()
        {
            // 画面内に見えていてまだ出現していない場合
            if (sprRend.isVisible && !isEncount)
            {
                isEncount = true;
                // Starts the forward motion in CommonMove from the same frame the enemy is first
                // seen.
                isCommonMove = true;

                //出現エリア
                transform.parent = GameObject.Find("EnemyArea").transform;

                //パターンを決める
                enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_1;
                //描画
                sprRend.enabled = true;

                //子クラス用追加処理
                RenderInAddProc();
            }
        }

        /// <summary>
        /// 共通の動き
        /// </summary>
        protected virtual void CommonMove()
        {
            // 動きがＯＮ
            if (isCommonMove)
            {
                // プレイヤーがやられてない場合
                if (Common.gPlayerState != Common.OBJ_STATE.DEFAUTED)
                {
                    // それぞれのスピードで移動
                    transform.localPosition += transform.forward * fSpeed * Time.deltaTime;
                }
            }
        }

        //----------------------
        // 敵別、動き処理
        //----------------------
        //共通、動きパターン１
        protected virtual void MovePattern1()
        {
            //初期処理
            if (intMoveCount == 0)
            {
                // First pattern-1 frame only: shows the sprite and shadow.
                sprRend.enabled = true;
                srndShadow.enabled = true;
                // Moving the shadow under the enemy's parent stops it inheriting the enemy's
                // transform; ShadowChaice then copies only X and Z each frame, so the shadow keeps
                // its own height.
                srndShadow.transform.parent = transform.parent;
            }
            // Counts every frame, so the setup above runs exactly once.
            intMoveCount++;
        }
        //共通、動きパターン２
        protected virtual void MovePattern2()
        {
            // The base patterns 2 and 3 only count frames; subclasses supply the motion.
            intMoveCount++;
        }
        //共通、動きパターン３
        protected virtual void MovePattern3()
        {
            intMoveCount++;
        }

        //----------------------
        // アニメーション処理
        //----------------------
        /// <summary>
        /// 敵含む標準のダメージアニメーション
        /// </summary>
        protected virtual void DamegeAnimetion()
        {
            // Trace: frame 1 plays the hit sound and tints red, frames 2–4 keep red, and frame 5
            // restores white, returns to MOVE and resets the counter, so the flash lasts four
            // updates.
            intDamegeAnimeCount++;

            //初期処理
            if (intDamegeAnimeCount == 1)
            {
                // insAudioMake and adcHitEffectSe come from the CharacterAnimetion base.
                insAudioMake.PlaySe(adcHitEffectSe);

                // 赤く
                sprRend.color = Color.red;
            }

            // 抜ける
            if (intDamegeAnimeCount == 5)
            {
                // 戻す
                sprRend.color = Color.white;
                // 移動モードへ
                enmAnimPattern = ANIMETION_PATERN.MOVE;
                intDamegeAnimeCount = 0;
            }
        }

        /// <summary>
        /// 敵含む標準のやられアニメーション
        /// </summary>
        protected virtual void DefautedAnimetion()
        {
            // Defeat has no frame-by-frame animation here: the effect is spawned and the enemy
            // destroyed at once.
            DefautedEffect();
        }
    }
}
