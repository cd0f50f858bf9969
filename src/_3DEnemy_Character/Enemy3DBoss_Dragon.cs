/*
 * Drives a dragon boss through a cycle of moves chosen by MoveChange. It first flies to a point on
 * an ellipse around Vec3Center, then circles it every frame while ATTACK_1 fires single shots at
 * random gaps. After 360 to 599 frames, MoveChange picks either a dive to Vec3Center with a
 * 180-frame burst (ATTACK_2) or, one time in three, a series of charges at the player, each ending
 * in three straight shots (ATTACK_3). Both branches hand back to move pattern 1 through Fire2 or
 * MovePattern3, and the orbit direction flips every cycle. enmAttPtn is read in UpdateProc and
 * written by the move patterns, the Fire methods and MoveChange.
 */
using Assets.script.character_base;
using System.Collections;
using UnityEngine;
namespace Assets.script._3DEnemy_Character
{
    public class Enemy3DBoss_Dragon : Enemy3DBoss
    {
        /// <summary>
        /// 攻撃パターン全て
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
            ATTACK_1,
            /// <summary>
            /// 攻撃パターン2
            /// </summary>
            ATTACK_2,
            /// <summary>
            /// 攻撃パターン3
            /// </summary>
            ATTACK_3,
            /// <summary>
            /// 終了
            /// </summary>
            MAX
        }
        //ここからドラゴン---------------------------------------
        //---ここから移動情報---
        /// <summary>
        /// 周回する楕円軌道の楕円基準
        /// </summary>
        Vector3 vec3StartSpherPos = Vector3.zero;
        public float radiusX = 0.3f;          // X方向の半径
        public float radiusY = 0.2f;          // Y方向の半径
        /// <summary>
        /// Used both as the orbit's angular rate in radians per second in RotatePath and as the
        /// straight-line speed in units per second for every MoveTowards here, so changing it
        /// changes both.
        /// </summary>
        public float speed = 1.0f;            // 楕円軌道の速度

        //中心点
        [Header("移動パターン1の動き")]
        public Vector3 Vec3Center;
        //コルチン変数
        private Coroutine corChangeWait;
        //角度
        private float angle = 0;

        //パターン２----------------------------
        private Vector3 vec3TargetPos;
        /// <summary>
        /// True while circling. Fire2 and Fire3 clear it so that pattern 1 first flies back to
        /// vec3StartSpherPos.
        /// </summary>
        private bool isMoveStart = false;
        //攻撃--------------------------------
        //攻撃のクールタイミング
        private int intAttackCnt = 0;
        //ひるみ突撃のクールタイミング
        private int intChaseAttackCnt = 0;
        //ノーマル攻撃のクールタイミング
        private int intNextNormalFire = 30;
        //時計回りか否か
        private bool isCounterClock = false;

        //--移動パターン--
        //移動パターン変えるよ
        [SerializeField]
        [Tooltip("直線攻撃プレファブ")]
        private GameObject ObjPreStreatShot;
        //攻撃変えるよ
        private ATTACK_PATTERN enmAttPtn = ATTACK_PATTERN.NONE;
        //ここからドラゴン---------------------------
        //-----------------------------------
        //ここから初期化プロセスもろもろ
        //-----------------------------------
        //初期化
        protected override void AwakeProc()
        {
            // StartProc is called from Awake here so the Rigidbody and start position exist before
            // RotatePath picks the first orbit point.
            StartProc();
            //周回する楕円軌道の楕円基準
            vec3StartSpherPos = RotatePath();
        }
        //動作更新
        protected override void UpdateProc()
        {
            // The base update runs first, so this frame's move pattern has already set enmAttPtn
            // before the switch below reads it.
            base.UpdateProc();

            switch (enmAttPtn)
            {
                case Enemy3DBoss_Dragon.ATTACK_PATTERN.ATTACK_1:
                    Fire1();
                    break;
                case Enemy3DBoss_Dragon.ATTACK_PATTERN.ATTACK_2:
                    Fire2();
                    break;
                case Enemy3DBoss_Dragon.ATTACK_PATTERN.ATTACK_3:
                    Fire3();
                    break;
            }
        }
        //攻撃パターン1
        private void Fire1()
        {
            // intAttackCnt is reset after every shot, so the modulo test works as an equality
            // test: the first shot comes on call 30 and later ones after 60 to 89 calls.
            intAttackCnt++;
            //30ｆで１回発射（返り値が０）
            if (intAttackCnt % intNextNormalFire == 0)
            {
                //発射したら攻撃クールタイミ　－－
                MakeShootFire();

                //時間を就職しておく
                intNextNormalFire = Random.Range(60, 90);
                intAttackCnt = 0;
            }
        }
        //攻撃パターン2
        private void Fire2()
        {
            // Fires on calls 15, 30 … 180, twelve shots in all, the last one in the same call that
            // ends the burst.
            intAttackCnt++;
            //15ｆで１回発射（返り値が０）
            if (intAttackCnt % 15 == 0)
            {
                //発射
                MakeShootFire();
            }
            //180フレームで終了
            if (intAttackCnt == 180)
            {
                //移動パターンはぐるぐるに移動
                enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_1;
                // MovePattern2 keeps setting ATTACK_2 while the dragon sits on Vec3Center, so
                // switching the move pattern here is what keeps the burst from restarting.
                isMoveStart = false;

                //攻撃完了
                intAttackCnt = 0;
                enmAttPtn = ATTACK_PATTERN.NONE;
            }
        }
        //攻撃パターン3
        private void Fire3()
        {
            // Three straight shots on calls 10, 20 and 30, then the attack ends on call 40.
            intAttackCnt++;
            //気にせず発射
            if (intAttackCnt == 10)
            {
                MakeShootFire2();
            }
            //気にせず発射
            if (intAttackCnt == 20)
            {
                MakeShootFire2();
            }
            //気にせず発射
            if (intAttackCnt == 30)
            {
                MakeShootFire2();
            }
            //攻撃のクールタイミング
            if (intAttackCnt >= 40)
            {
                // One charge is used up. intMoveCount is reset so that MovePattern3's 20-call wait
                // and 10-call aiming start again for the next charge.
                intChaseAttackCnt--;
                intAttackCnt = 0;
                intMoveCount = 0;
                //攻撃完了
                enmAttPtn = ATTACK_PATTERN.NONE;
                isMoveStart = false;
            }
        }
        //発射位置にプレハブ入りの玉を生成
        protected void MakeShootFire2(float fOffsetZ = 0f)
        {
            //(注意点)
            //自身を継続的に参照してはいけないので
            //独立したインスタンスを作りその参照を取得する
            GameObject insBullet = Instantiate(ObjPreStreatShot);

            //プレハブの設置とターゲットの設定
            insBullet.transform.position = new Vector3(transform.position.x,
                                                        transform.position.y,
                                                        transform.position.z + fOffsetZ);
            //弾の親を覚えさせる記憶
            insBullet.transform.parent = transform.parent;
            // The shot is parented to the boss's parent rather than the boss, so it does not
            // follow the dragon; its power is copied from GetAttackPoint.
            insBullet.transform.GetComponent<Enemy3DAttack>().SetPow = GetAttackPoint;
        }
        //共通移動
        //移動パターン１～３
        //移動パターン１
        protected override void MovePattern1()
        {
            // Does nothing until isEncount is set. base.MovePattern1 is not called, so the shared
            // figure-eight and forward movement do not apply here.
            if (isEncount)
            {
                Vector3 vec3Pos = transform.position;
                //ぐるぐるスタートがきたら
                if (isMoveStart)
                {
                    //移動指示が出た時点で動かなくする
                    fSpeed = 0f;
                    // Each frame advances the angle and places the dragon directly on the ellipse,
                    // and re-sets ATTACK_1 and the slider while circling.
                    vec3Pos = RotatePath();

                    //軌道終了したら攻撃をはじめる
                    enmAttPtn = ATTACK_PATTERN.ATTACK_1;
                    //targetSlider表示
                    targetSlider.SetActive(true);
                }
                else
                {
                    //楕円軌道の開始位置まで移動する
                    vec3Pos = Vector3.MoveTowards(vec3Pos, vec3StartSpherPos, speed * Time.deltaTime);
                    //到達したら
                    if (vec3Pos == vec3StartSpherPos)
                    {
                        vec3Pos = vec3StartSpherPos;
                        // Arrival switches to circling and starts MoveChange. The null check on
                        // corChangeWait keeps a second timer from starting before the first has
                        // finished.
                        isMoveStart = true;

                        //コルチンを呼び出す
                        if (corChangeWait == null)
                        {
                            corChangeWait = StartCoroutine(MoveChange());
                        }
                    }

                }
                transform.position = vec3Pos;
            }
        }
        //移動パターン２
        protected override void MovePattern2()
        {
            Vector3 vec3Pos = transform.position;

            // Flies straight to Vec3Center. Once there, ATTACK_2 is set every call until Fire2
            // moves the dragon back to pattern 1.
            vec3Pos = Vector3.MoveTowards(vec3Pos, Vec3Center, speed * Time.deltaTime);
            //ターゲットに突っ込む
            //指定座標にきたら
            if (vec3Pos == Vec3Center)
            {
                enmAttPtn = ATTACK_PATTERN.ATTACK_2;
            }

            transform.position = vec3Pos;
        }
        //移動パターン３
        protected override void MovePattern3()
        {
            // Skipped while a straight attack runs or once the player is defeated, so the dragon
            // holds still in those cases.
            if (enmAttPtn != ATTACK_PATTERN.ATTACK_3 && Common.gPlayerState != Common.OBJ_STATE.DEFAUTED)
            {
                // Fire3 counts intChaseAttackCnt down after each charge, and this branch runs
                // while it is 0 or more, so a start value of 3 gives four charges before the else
                // branch.
                if (intChaseAttackCnt >= 0)
                {
                    Vector3 vec3Pos = transform.position;
                    intMoveCount++;
                    //プレイヤーを見て突撃
                    if (intMoveCount % 10 == 0)
                    {
                        // The target is refreshed every 10 calls, including during the charge, so
                        // the dragon homes in on the player's position, 0.4 further in z.
                        vec3TargetPos = new Vector3(tranPlayer.position.x,
                                                    tranPlayer.position.y,
                                                    tranPlayer.position.z + 0.4f);
                    }
                    //少し待ってから突撃
                    if (intMoveCount > 20)
                    {
                        //指定座標まで移動する
                        vec3Pos = Vector3.MoveTowards(vec3Pos, vec3TargetPos,
                                            speed * Time.deltaTime);
                        //ターゲットに突っ込む
                        //指定座標にきたら
                        if (vec3Pos == vec3TargetPos)
                        {
                            vec3Pos = vec3TargetPos;
                            //直線攻撃に移行
                            enmAttPtn = ATTACK_PATTERN.ATTACK_3;
                        }
                    }
                    transform.position = vec3Pos;
                }
                else
                {
                    // The charges are used up, so the dragon goes back to circling with normal
                    // shots. Fire3 has cleared isMoveStart, so pattern 1 first flies back to
                    // vec3StartSpherPos.
                    intMoveCount = 0;
                    //終わったら攻撃パターン１に戻る
                    enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_1;
                    enmAttPtn = ATTACK_PATTERN.ATTACK_1;
                }
            }

        }
        //-----------------------------------
        //ここから独自
        //-----------------------------------
        /// <summary>
        /// あんぜん
        /// </summary>
        private void Anzen()
        {
            // Jumps straight to the three-shot straight attack, which Fire3 runs from the next
            // UpdateProc.
            enmAttPtn = ATTACK_PATTERN.ATTACK_3;
        }
        /// <summary>
        /// ギュイギュイ回転の軌跡
        /// </summary>
        /// <returns></returns>
        private Vector3 RotatePath()
        {
            // Each call advances the angle as a side effect, so calling it to pick a start point,
            // as AwakeProc and MoveChange do, also moves the orbit on by one frame's step.
            if (isCounterClock == false)
            {
                angle += speed * Time.deltaTime;
            }
            else
            {
                angle -= speed * Time.deltaTime;
            }
            // X軸とY軸の位置を計算（楕円軌道）
            float x = Mathf.Cos(angle) * radiusX;
            // Worked example: at angle 0 the point is Vec3Center + (0.3, 0, 0), and at angle 1.571
            // it is Vec3Center + (0, 0.2, 0). With speed 1, a lap takes about 6.28 s.
            float y = Mathf.Sin(angle) * radiusY;

            // 中心点+楕円軌道のオフセットでドラゴンの位置を決定
            return Vec3Center + new Vector3(x, y, 0);
        }

        /// <summary>
        /// 動きの切り替わり
        /// </summary>
        /// <returns></returns>
        private IEnumerator MoveChange()
        {
            //360~600フレーム停止
            int intRandom = Random.Range(360, 600);
            // Random.Range(360, 600) on ints gives 360 to 599 frames of circling before the next
            // move.
            for (int i = 0; i < intRandom; i++)
            {
                yield return null;
            }

            // The return point is taken from the current orbit position, so after the other move
            // the dragon rejoins the ellipse close to where it left it.
            vec3StartSpherPos = RotatePath();
            intMoveCount = 0;
            // 通常攻撃の途中の数えを次の攻撃へ持ち越さない
            intAttackCnt = 0;
            enmAttPtn = ATTACK_PATTERN.NONE;
            // Draws values 0 to 2, so the charge series is chosen one time in three, with a count
            // of 3 to 5; otherwise the dive-and-burst runs.
            if (Random.Range(0, 3) == 2)
            {
                intChaseAttackCnt = Random.Range(3, 6);
                enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_3;
            }
            else
            {
                enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_2;
            }
            // Reverses the orbit for the next lap. Clearing corChangeWait lets pattern 1 start a
            // new timer once it reaches the start point again.
            isCounterClock = !isCounterClock;
            corChangeWait = null;
        }
    }
}
