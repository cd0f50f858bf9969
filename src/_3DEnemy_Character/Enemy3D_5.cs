/*
 * Enemy3D_5 wobbles on a small closed loop every frame while going through three patterns. Pattern
 * 1 eases it upward to a random height above where it started. Pattern 2 holds it there for
 * intStayTaime frames. Pattern 3 charges it along negative Z while its X and Y ease toward the
 * player. The wobble is added in UpdateProc before the inherited update runs the current pattern,
 * and afterwards the sprite is flipped to face the player. Common movement is turned off once the
 * enemy is within an approach limit of 2. Enemy3D_5dash is the same enemy, but it fires a shot at
 * the moment pattern 2 begins.
 */
using UnityEngine;
using Assets.script._3DPlayer_Character;

namespace Assets.script._3DEnemy_Character
{
    // 3D敵５
    public class Enemy3D_5 : Enemy3D_base
    {
        /// <summary>
        /// Overwritten in StartProc with a random value from 0.3 to fYmoveLimit, which sets how
        /// high pattern 1 rises.
        /// </summary>
        float fUpAddPos = 0.7f;
        [SerializeField, Tooltip("上昇速度")] float fUpSpeed = 0.05f;
        [SerializeField, Tooltip("突進速度")] float fChaghSpd = 8f;
        [SerializeField, Tooltip("突進速度XY")] float fChagTawardXY = 0.1f;
        /// <summary>
        /// Counted in frames, since intAnimeCount rises by one per call of MovePattern2.
        /// </summary>
        [SerializeField, Tooltip("停止時間")] int intStayTaime = 180;
        [SerializeField, Tooltip("出現Y座標制限")] float fYmoveLimit = 0.7f;

        private float fStartYpos;
        private int intAnimeCount;

        /// <summary>
        /// Each table sums to zero, so a full pass (8 entries, two frames each, 16 frames) returns
        /// the wobble to where it began.
        /// </summary>
        private float[] tblX = { 0, -0.01f, 0, 0.01f, 0, 0.01f, 0, -0.01f };
        private float[] tblY = { 0.01f, 0.01f, -0.01f, -0.01f, -0.01f, -0.01f, 0.01f, 0.01f };

        private int intIndex;
        private int intTime;

        /// <summary>
        /// 最初だけ行う
        /// </summary>
        protected override void StartProc()
        {
            base.StartProc();

            // 今のポスを記録
            fStartYpos = transform.position.y;

            fUpAddPos = Random.Range(0.3f, fYmoveLimit);

            // The integer Random.Range excludes its maximum, giving a starting index from 0 to 7,
            // so enemies start at different points of the wobble.
            intIndex = Random.Range(0, tblY.Length);
        }

        // 子で使う場合は回転などは別に定義してある
        protected override void UpdateProc()
        {
            // The wobble is applied before the inherited update, so pattern movement that reads
            // transform.position starts from the wobbled position.
            RotObj();
            // オブジェクトの基本移動を制限
            // プレイヤーに近づくと待機
            if (isCommonMove && ApproachLimit(2))
            {
                // オブジェクトの基本移動を制限
                isCommonMove = false;
            }

            // 親の処理を使う場合
            base.UpdateProc();

            // Runs after the pattern has moved the enemy, so the facing matches this frame's
            // position.
            FlipChk();
        }

        /// <summary>
        /// 雲の回転運動
        /// </summary>
        private void RotObj()
        {
            Vector3 vec3DestPos = transform.position;

            // Both offsets come from the same index, so X and Y stay paired and trace the loop.
            vec3DestPos.x = vec3DestPos.x + tblX[intIndex];
            vec3DestPos.y = vec3DestPos.y + tblY[intIndex];

            ++intTime;

            // The index advances only on even counts, so each table entry is applied for two
            // consecutive frames.
            if(intTime % 2 == 0)
            {
                // After the last entry (index 7), it wraps to 0.
                if (intIndex < tblY.Length - 1) intIndex++;
                else intIndex = 0;
            }

            transform.position = vec3DestPos;
        }

        /// <summary>
        /// パターン１
        /// </summary>
        protected override void MovePattern1()
        {
            // プレイヤーへ向かって近づく処理
            base.MovePattern1();

            // 削除オブジェクト
            isDelOk = true;

            // 下から上昇
            Vector3 vec3DestPos = transform.position;

            // Lerp at fUpSpeed covers that fraction of the remaining gap each frame, so the climb
            // slows as it nears the target height.
            vec3DestPos.y = Mathf.Lerp(vec3DestPos.y, fStartYpos + fUpAddPos, fUpSpeed);

            transform.position = vec3DestPos;
            // The target height is fixed by fStartYpos and fUpAddPos, both set once in StartProc.
            if (vec3DestPos.y >= fStartYpos + fUpAddPos)
            {
                // 基準ポジ+何か
                MovePattern2Start();
            }
        }

        protected override void MovePattern2()
        {
            // プレイヤーへ向かって近づく処理
            base.MovePattern2();

            // 待機後行動
            ++intAnimeCount;
            // With intStayTaime = 180, pattern 3 starts on the 181st call.
            if (intAnimeCount > intStayTaime)
            {
                Debug.Log("パターン3");
                // 攻撃モード
                enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_3;
                // Resetting the counter means a later return to pattern 2 waits the full time
                // again.
                intAnimeCount = 0;
            }
        }

        /// <summary>
        /// 攻撃
        /// </summary>
        protected override void MovePattern3()
        {
            // プレイヤーへ向かって近づく処理
            base.MovePattern3();

            // Y軸移動
            Vector3 vec3DestPos = transform.position;

            // 徐々に近づく
            vec3DestPos.z -= fChaghSpd * Time.deltaTime;

            // X and Y each close the fraction fChagTawardXY of their gap to the player per frame,
            // while Z advances at a fixed speed per second.
            vec3DestPos.x = Mathf.Lerp(vec3DestPos.x, tranPlayer.position.x, fChagTawardXY);
            vec3DestPos.y = Mathf.Lerp(vec3DestPos.y, tranPlayer.position.y, fChagTawardXY);

            transform.position = vec3DestPos;
        }

        /// <summary>
        /// フリップ判定
        /// </summary>
        private void FlipChk()
        {
            // Unlike Enemy3D_3, this check is unconditional, so the sprite always faces the
            // player.
            if (transform.position.x > tranPlayer.position.x)
            {
                sprRend.flipX = true;
            }
            else
            {
                sprRend.flipX = false;
            }
        }

        /// <summary>
        /// パターン２に遷移したときに行うこと
        /// </summary>
        protected virtual void MovePattern2Start()
        {
            // 待機モード
            Debug.Log("パターン2");
            // A virtual hook for the pattern 1 to 2 transition, so subclasses can add work that
            // happens once at the switch.
            enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_2;
        }
    }

    /// <summary>
    /// Enemy3D_5 with one shot fired when it enters pattern 2; the base switch runs first, then the
    /// shot.
    /// </summary>
    public class Enemy3D_5dash : Enemy3D_5
    {
        protected override void MovePattern2Start()
        {
            base.MovePattern2Start();
            MakeShootFire(-2);
        }
    }
}
