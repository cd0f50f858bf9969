/*
 * Runs a boss that paces back and forth in local x between 52.1 and 53.3 instead of using the
 * common forward movement. Every 40 move-pattern calls it picks a random attack and, half the
 * time, also fires a straight shot. The jump attack throws it upward and fires now and then until
 * the animator's isGround flag shows it has landed. The ground flag is kept by the trigger enter
 * and exit handlers, and defeat freezes the animation and physics before the shared boss defeat
 * takes over.
 */
using Assets.script.character_base;
using UnityEngine;
namespace Assets.script._3DEnemy_Character
{
    public class _3DEnemy_Gob : Enemy3DBoss
    {
        /// <summary>
        /// Random.Range(0, 2) in MovePattern1 picks only NONE or ATTACK1; MAX is never chosen.
        /// </summary>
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
            /// 終了
            /// </summary>
            MAX
        }

        [SerializeField]
        [Tooltip("直線攻撃プレファブ")]
        private GameObject ObjPreStreatShot;
        /// <summary>左右移動速度</summary>
        [SerializeField]
        [Tooltip("左右移動速度")]
        private float fXMoveSpeed = 10f;

        private int intAttackAnime = 0;
        private int intAnimeCount = 0;

        private ATTACK_PATTERN enmAttPtn = ATTACK_PATTERN.NONE;

        //地面から離れたら
        private void OnTriggerExit(Collider other)
        {
            if (other.tag == "Ground")
            {
                //接地にもどす
                myAnim.SetBool("isGround", false);
            }
        }
        //左右の往復移動
        protected override void CommonMove()
        {
            // Replaces the common movement, so this boss never advances in z on its own, and
            // pacing stops once defeat has started.
            if (enmAnimPattern != CharacterAnimetion.ANIMETION_PATERN.DEFAUTED)
            {
                Vector3 vec3Pos = transform.localPosition;
                //右へ移動
                if (!sprRend.flipX)
                {
                    // Example: with flipX false and x at 53.35, flipX turns true, and the left
                    // branch below runs in the same call and already moves x back down.
                    if (vec3Pos.x <= 53.3f)
                    {
                        // At 10 per second a frame of about 0.0167 s moves roughly 0.17, so x can
                        // overshoot either bound by up to that much.
                        vec3Pos.x += fXMoveSpeed * Time.deltaTime;
                    }
                    else
                    {
                        sprRend.flipX = true;
                    }
                }
                //左へ移動
                if (sprRend.flipX)
                {
                    if (vec3Pos.x >= 52.1f)
                    {
                        vec3Pos.x -= fXMoveSpeed * Time.deltaTime;
                    }
                    else
                    {
                        // Both branches use flipX as the direction, so the sprite always faces the
                        // way it is moving.
                        sprRend.flipX = false;
                    }
                }
                transform.localPosition = vec3Pos;
            }
        }
        protected override void UpdateProc()
        {
            base.UpdateProc();
            // Set by MovePattern1; while it is ATTACK1, MovePattern1 picks nothing new.
            if (enmAttPtn == ATTACK_PATTERN.ATTACK1)
            {
                Attack1();
            }
        }
        //ジャンプしながら攻撃
        private void Attack1()
        {
            intAttackAnime++;
            // Only the first call applies an upward impulse of 40 to 80.
            if (intAttackAnime == 1)
            {
                //跳ねる
                myRig.AddForce(0f, Random.Range(40f, 80f), 0f, ForceMode.Impulse);
            }
            //一定間隔で確率発射
            if (intAttackAnime % 8 == 0 && Random.Range(0, 4) == 3)
            {
                // Checked every 8 calls with a one-in-four chance, so on average one shot per 32
                // calls of the jump.
                MakeShootFire();
            }
            //着地したら終了
            if (intAttackAnime > 30 && myAnim.GetBool("isGround"))
            {
                // The 30-call minimum keeps the still-set ground flag from the take-off from
                // ending the attack at once.
                enmAttPtn = ATTACK_PATTERN.NONE;
                intAttackAnime = 0;
            }
        }
        //発射位置にプレハブ入りの玉を生成
        protected void MakeShootFire2(float fOffsetZ = 0f)
        {
            GameObject insBullet = Instantiate(ObjPreStreatShot);

            insBullet.transform.position = new Vector3(transform.position.x,
                                                        transform.position.y,
                                                        transform.position.z + fOffsetZ);
            // Parented to the boss's parent rather than the boss, so the shot does not follow the
            // boss; its power is copied from GetAttackPoint.
            insBullet.transform.parent = transform.parent;
            insBullet.transform.GetComponent<Enemy3DAttack>().SetPow = GetAttackPoint;
        }
        protected override void MovePattern1()
        {
            if (isEncount && enmAttPtn == ATTACK_PATTERN.NONE)
            {
                intAnimeCount++;
                //一定間隔で攻撃パターンを選ぶ
                if (intAnimeCount % 40 == 0)
                {
                    // A roll of 0 leaves the pattern at NONE, so the next choice comes 40 calls
                    // later; a roll of 1 starts the jump attack.
                    enmAttPtn = (ATTACK_PATTERN)Random.Range(0, 2);
                    Debug.Log("選択パターン>" + enmAttPtn.ToString());
                    intAnimeCount = 0;
                    // Independent of the pattern roll, so a straight shot can come with either
                    // choice.
                    if (Random.Range(0, 2) == 1)
                    {
                        MakeShootFire2();
                    }
                }
            }
        }
        //撃破のアニメーション
        protected override void DefautedAnimetion()
        {
            // Read before base.DefautedAnimetion raises the count, so this runs on the second
            // call, and the block below on call 301, one call after the base launch.
            if (intDamegeAnimeCount == 1)
            {
                //ここでアニメーションを止める
                myAnim.speed = 0f;
                //ここで物理無効
                myRig.isKinematic = true;
            }
            if (intDamegeAnimeCount == 300)
            {
                myRig.constraints &= ~RigidbodyConstraints.None;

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
                isEncount = true;
                isCommonMove = true;
                // As in the other boss variants, the HP slider is shown at first sight, because
                // this class's MovePattern1 does not call the shared boss version that enables it.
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
            base.OnTriggerEnterProc(other);
            //地面に着いたら
            if (other.tag == "Ground")
            {
                // Attack1 reads this flag to end the jump, and OnTriggerExit clears it when the
                // boss leaves the ground.
                myAnim.SetBool("isGround", true);
            }
        }
    }
}
