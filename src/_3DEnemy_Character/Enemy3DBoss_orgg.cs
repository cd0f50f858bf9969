/*
 * Drives a boss that walks along x under the player and faces them through flipX. While it is in
 * move pattern 1, PlayerAirChk turns on a rapid air attack whenever the player's y is above the
 * boss's y minus 0.2. When the boss lines up with the player within 0.01 in x, it may charge: it
 * locks onto the player at call 70, rushes there after call 90, then walks back to its start
 * point. A cooldown of ChageCooldownTime seconds then turns further charge chances into single
 * shots. intAnimeCount is shared by both move patterns. Defeat first freezes the animation and
 * physics, then turns the box collider into a trigger.
 */
using Assets.script.character_base;
using Assets.script._3DPlayer_Character;
using UnityEngine;
namespace Assets.script._3DEnemy_Character
{
    public class Enemy3DBoss_orgg : Enemy3DBoss
    {
        private enum ATTACK_PATTERN
        {
            /// <summary>
            /// 末端
            /// </summary>
            NONE = 0,
            /// <summary>
            /// 攻撃パターン1
            /// </summary>
            ATTACK1,
            /// <summary>
            /// 滞空時
            /// </summary>
            ATTACK_AIR,
            /// <summary>
            /// 終了
            /// </summary>
            MAX
        }

        /// <summary>移動速度(横）X</summary>
        [SerializeField]
        [Tooltip("左右移動速度")]
        private float fMoveSpeedX = 2.0f;
        /// <summary>突進速度X</summary>
        [SerializeField]
        [Tooltip("突進速度")]
        private float fMoveSpeedChage = 2.0f;
        /// <summary>
        /// Seconds passed to Invoke, so the default 6 means six seconds of game time before charges
        /// can start again.
        /// </summary>
        [SerializeField]
        [Tooltip("突進クールダウン")]
        private int ChageCooldownTime = 6;


        /// <summary>
        /// Counts calls of the air attack. PlayerAirChk resets it when the player drops low, so
        /// each new air attack starts its 10-call spacing afresh.
        /// </summary>
        private int intAttackAnime = 0;
        /// <summary>
        /// Shared by MovePattern1's cooldown shots and MovePattern2's charge timing, and set to 0
        /// when a charge starts or ends.
        /// </summary>
        private int intAnimeCount = 0;

        /// <summary>
        /// Separate from the base class's private field of the same name; this one is the point a
        /// charge returns to.
        /// </summary>
        private Vector3 vec3InitPos;
        /// <summary>
        /// Set when a charge has finished and cleared by ChageCooldown.
        /// </summary>
        private bool isChageStop = false;

        private ATTACK_PATTERN enmAttPtn = ATTACK_PATTERN.NONE;
        /// <summary>
        /// False while rushing at the target, true while walking back.
        /// </summary>
        private bool isReturnPos = false;
        private Vector3 vec3TargetPos;


        protected override void StartProc()
        {
            base.StartProc();
            vec3InitPos = transform.position;
        }
        protected override void UpdateProc()
        {
            // Order per frame: base update, the air attack for the pattern chosen last frame,
            // facing, then choosing the pattern for the next frame.
            base.UpdateProc();
            if (enmAttPtn == ATTACK_PATTERN.ATTACK_AIR)
            {
                AttackAir();
            }
            FlipChk();
            PlayerAirChk();
        }
        //プレイヤーと己が同じ高さなら滞空攻撃
        private void PlayerAirChk()
        {
            if (isEncount)
            {
                //移動パターンの初期かつ接敵済み？
                if (enmMovePtn == Enemy3D_base.ENEMY_MOVE_PATTEN.PATTEN_1)
                {
                    // Example: with the boss at y 1.0 and the player at y 0.85, 0.8 < 0.85, so the
                    // air attack runs; with the player at y 0.75 it stops and its counter resets.
                    if (transform.position.y - 0.2f < tranPlayer.position.y)
                    {
                        enmAttPtn = ATTACK_PATTERN.ATTACK_AIR;
                    }
                    else
                    {
                        enmAttPtn = ATTACK_PATTERN.NONE;
                        intAttackAnime = 0;
                    }

                }
            }
        }
        /// <summary>
        /// プレイヤーの自配置から見て
        /// 良い感じのタイミングでＦｌｉｐをする判定
        /// </summary>
        private void FlipChk()
        {
            //プレイヤーの座標が己の座標以上なら
            if (transform.position.x <= tranPlayer.position.x)
            {
                //Flipして向ける
                sprRend.flipX = true;
            }
            else
            {
                //Flipして向ける
                sprRend.flipX = false;
            }
        }
        //滞空攻撃
        private void AttackAir()
        {
            // Fires on every tenth call.
            intAttackAnime++;
            //一定間隔で発射
            if (intAttackAnime % 10 == 0)
            {
                MakeShootFire();
            }
        }
        //移動パターン２
        protected override void MovePattern2()
        {
            base.MovePattern2();
            intAnimeCount++;

            Vector3 vec3Pos = transform.position;

            // Call 1 speeds up the animation as a wind-up. The target is fixed at call 70, 20
            // calls before the rush, so a player who moves in that gap is not followed.
            if (intAnimeCount == 1)
            {
                //アニメスピード上げる
                myAnim.speed = 5f;
            }
            //攻撃する前にプレイヤーの座標を取得しておく
            if (intAnimeCount == 70)
            {
                // Keeps the boss's own height and aims 1 unit short of the player in z.
                vec3TargetPos = new Vector3(tranPlayer.position.x,
                                            transform.position.y,
                                           tranPlayer.position.z - 1f);
            }
            //突っ込んで
            if (intAnimeCount > 90)
            {
                // Rushes at fMoveSpeedChage per second until it is exactly on the target, then
                // walks back to vec3InitPos at the same speed. Arriving there resets the count,
                // starts the cooldown through Invoke and returns to move pattern 1.
                if (!isReturnPos)
                {
                    vec3Pos = Vector3.MoveTowards(vec3Pos, vec3TargetPos,
                                                fMoveSpeedChage * Time.deltaTime);
                    //目標に到達したら
                    if (vec3TargetPos == vec3Pos)
                    {
                        //戻り開始
                        isReturnPos = true;
                        Debug.Log("戻り開始");
                    }
                }
                else
                {
                    //アニメスピード戻す
                    myAnim.speed = 1f;
                    //戻る
                    vec3Pos = Vector3.MoveTowards(vec3Pos, vec3InitPos,
                                                fMoveSpeedChage * Time.deltaTime);

                    //戻った
                    if (vec3InitPos == vec3Pos)
                    {
                        //戻り終了
                        isReturnPos = false;

                        //戻ったらカウントリセして終了
                        intAnimeCount = 0;
                        //逆突進のクールダウンスタート
                        isChageStop = true;
                        //クールダウン後に解除
                        Invoke("ChageCooldown", ChageCooldownTime);
                        //攻撃パターンを移動に戻す
                        enmMovePtn = Enemy3D_base.ENEMY_MOVE_PATTEN.PATTEN_1;

                        //アニメスピード戻す
                        myAnim.speed = 1f;
                    }
                }
            }

            transform.position = vec3Pos;
        }

        //連続突進防止カウント
        private void ChageCooldown()
        {
            isChageStop = false;
        }
        protected override void MovePattern1()
        {
            // Acts only after the encounter. Only x follows the player, at fMoveSpeedX per second,
            // while y and z stay as they are.
            if (enmAttPtn != ATTACK_PATTERN.ATTACK1 && isEncount)
            {
                Vector3 vec3Pos = transform.position;
                //横移動だけでいい
                vec3Pos.x =
                    Mathf.MoveTowards(vec3Pos.x, tranPlayer.position.x,
                                    fMoveSpeedX * Time.deltaTime);

                transform.position = vec3Pos;

                //指定位置にきたら突っ込む（クールダウンを使う
                if (vec3Pos.x < tranPlayer.position.x + 0.01f &&
                    vec3Pos.x > tranPlayer.position.x - 0.01f)
                {
                    //確率
                    if (Random.Range(0, 3) == 2)
                    {
                        // The one-in-three roll is repeated on every call while the boss is lined
                        // up, so a charge usually starts within a few frames.
                        if (!isChageStop)
                        {
                            //攻撃パターンを切り替える
                            enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_2;
                            intAnimeCount = 0;
                        }
                        else
                        {
                            // During cooldown the count rises only on successful rolls, so shots
                            // come on rolls 0, 20, 40 … rather than at a fixed frame interval.
                            if (intAnimeCount % 20 == 0)
                            {
                                MakeShootFire();
                            }
                            intAnimeCount++;
                        }
                    }
                }
            }
        }
        //撃破のアニメーション
        protected override void DefautedAnimetion()
        {
            // Read before base.DefautedAnimetion raises the count, so this sees the previous
            // call's value. It therefore freezes the animation and makes the body kinematic on the
            // second call, after the base's call 1 has started FinishEffect.
            if (intDamegeAnimeCount == 1)
            {
                //ここでアニメーションを止める
                myAnim.speed = 0f;
                //ここで物理無効
                myRig.isKinematic = true;
            }
            // For the same reason this runs on call 301, one call after the base has made the body
            // non-kinematic and launched it; the box collider then becomes a trigger.
            if (intDamegeAnimeCount == 300)
            {
                myRig.constraints &= ~RigidbodyConstraints.None;

                //当たり判定の片方を物理判定消してタイリングのために
                //押し戻されないようにする
                transform.GetComponent<BoxCollider>().isTrigger = true;
            }

            base.DefautedAnimetion();
        }
        /// <summary>
        /// 画面に映ったタイミングでのみの移動形態切り替わり
        /// </summary>
        protected override void RenderIn()
        {
            //レンダーがみれるかつ未接敵なら
            if (sprRend.isVisible && !isEncount)
            {
                //接敵した
                isEncount = true;
                //共通移動を有効にする
                isCommonMove = true;
                // Unlike the shared boss, the HP slider is shown at first sight, because this
                // class's MovePattern1 does not call the boss version that enables it.
                enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_1;
                //ボスのHP表示
                targetSlider.SetActive(true);
                //ここで表示
                sprRend.enabled = true;

                RenderInAddProc();
            }
        }
        protected override void OnTriggerEnterProc(Collider other)
        {
            // Ground contact sets the animator's isGround flag, and OnTriggerExit clears it again.
            base.OnTriggerEnterProc(other);
            //地面に突っ込んだら
            if (other.tag == "Ground")
            {
                //接地にする
                myAnim.SetBool("isGround", true);
            }
        }
        //地面から離れたら
        private void OnTriggerExit(Collider other)
        {
            if (other.tag == "Ground")
            {
                //接地にもどす
                myAnim.SetBool("isGround", false);
            }
        }
    }
}
