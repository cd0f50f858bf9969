/*
 * Drives enemy spawning for a stage from the shared game clock, using four child spawners, one per
 * side, and a four-slot stack of enemy types exposed through GetEnemyStack. Each frame Update runs
 * three steps: a timed large-enemy spawn with a ten-second cooldown, a once-per-tick check that
 * pushes the next listed type into the stack and shortens the spawn interval, and a one-time boss
 * spawn when the encounter minute is reached. The timing divisors are derived in Start from
 * intEnemyChangeSpn, so Awake and Start must run before Update relies on them.
 */
using Assets.script.UI;
using Fungus;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.EnemyGenerator
{
    /// <summary>
    /// エネミージェネレータークラス
    /// </summary>
    public class EnemyGeneratorParent : MonoBehaviour
    {
        /// <summary>
        /// Order matches this object's children, child 0 being LEFT through child 3 being BOTTOM;
        /// MAX is the count and the exclusive upper bound for Random.Range.
        /// </summary>
        private enum INDEX_GENERETOR
        {
            LEFT = 0,
            RIGHT,
            TOP,
            BOTTOM,
            MAX,
        }

        // 敵生成減少時間
        private const int DEC_DELAY = 5;    // 減らす時間

        [Header("---ボス設定---")]

        [Tooltip("このステージに登場するボスオブジェクト(こいつはスポーンで行う)（nullの場合はその時間になったら即クリア）")]
        [SerializeField] GameObject objBossEnemy = null;

        [Tooltip("ボス体力ゲージオブジェクト")]
        [SerializeField] GameObject objBossGage = null;

        /// <summary>
        /// Enemy types in order of appearance; entry 0 fills every stack slot in Awake and later
        /// entries are pushed in one by one, so the list needs at least one entry.
        /// </summary>
        [Tooltip("このステージに登場する敵")]
        [SerializeField] private List<Common.CHARACTER_ID> lstEnId = new List<Common.CHARACTER_ID>();

        /// <summary>
        /// Index into lstEnId of the next type pushed; it starts at 1 because entry 0 already fills
        /// every slot, and it is clamped to the list's last index.
        /// </summary>
        private int intStackInPushId = 1;
        private Common.CHARACTER_ID[] tblEnemyStack = new Common.CHARACTER_ID[4];
        [Tooltip("ボス登場時間(分)")]
        [SerializeField] private int intBossEncountTime = 10;

        /// <summary>
        /// Filled in Start from the first four children.
        /// </summary>
        private ObjPoolGenerator[] tblGenerator = new ObjPoolGenerator[(int)INDEX_GENERETOR.MAX];

        [Tooltip("完全エネミー切り替わり(分)")]
        [SerializeField] private int intEnemyChangeSpn = 2;

        [Tooltip("敵能力値アップ数値")]
        [SerializeField] private int intUpGreadRate = 1;
        [Tooltip("敵生成間隔初期値(フレーム)")]
        [SerializeField] private int intEnemyMakeTimeDelay = 60;

        [Tooltip("ボス名")]
        [SerializeField] private string strBossName = "";


        /// <summary>
        /// エネミースタック取得プロシージャ
        /// </summary>
        public Common.CHARACTER_ID[] GetEnemyStack
        {
            get
            {
                return tblEnemyStack;
            }
        }

        /// <summary>
        /// ステータスアップ取得プロシージャ
        /// </summary>
        public int GetUpGreadRate
        {
            get
            {
                return intUpGreadRate;
            }
        }

        /// <summary>
        /// リミット時間取得プロシージャ
        /// </summary>
        public int GetLimit
        {
            get
            {
                // Returns -1 when a boss object is assigned, otherwise the encounter minute.
                if (objBossEnemy != null)
                    return -1;

                return intBossEncountTime;
            }
        }

        /// <summary>
        /// Derived in Start; with intEnemyChangeSpn 2 they are intChangeDelay 30,
        /// intMakeSpeedChangeTime 120 and intLargeEnemyDelay 60.
        /// </summary>
        int intChangeDelay = 0;
        int intMakeSpeedChangeTime = 0;
        int intStackIndex = 0;
        /// <summary>
        /// Last time value handled by EnemyListInTime; -1 lets the first nonzero time through.
        /// </summary>
        int oldSec = -1;

        private int intLargeEnemyDelay = 0;
        /// <summary>
        /// One-shot flag for the boss attempt, while isMakeStop is the large-enemy cooldown cleared
        /// by StopWait.
        /// </summary>
        bool isMakeBoss = false;
        bool isMakeStop = false;

        /// <summary>
        ///アウエイクプロシージャ
        /// </summary>
        private void Awake()
        {
            // Every slot starts as the first listed type; an empty lstEnId throws here.
            for (int i = 0; i < tblEnemyStack.Length; i++)
            {
                tblEnemyStack[i] = lstEnId[0];
                Debug.Log("初期化>" + tblEnemyStack[i]);
            }
        }

        /// <summary>
        /// スタートプロシージャ
        /// </summary>
        private void Start()
        {
            for(int i = 0; i < (int)INDEX_GENERETOR.MAX; i++)
            {
                // Assumes the first four children each carry an ObjPoolGenerator in LEFT, RIGHT,
                // TOP, BOTTOM order.
                tblGenerator[i] = transform.GetChild(i).GetComponent<ObjPoolGenerator>();
                tblGenerator[i].SetEnemyMakeTime = intEnemyMakeTimeDelay;

            }

            // The minutes setting is multiplied by 60 and then split: large enemies at half the
            // stack length, stack changes at the full length, speed changes at the whole span. For
            // 2 this gives 120 / 2 = 60, 120 / 4 = 30 and 120; intEnemyChangeSpn must be at least
            // 1, because these values are modulo divisors in Update.
            intLargeEnemyDelay = intEnemyChangeSpn * 60 / (tblEnemyStack.Length / 2);

            intChangeDelay = intEnemyChangeSpn * 60 / tblEnemyStack.Length;

            intMakeSpeedChangeTime = intEnemyChangeSpn * 60;
        }

        /// <summary>
        ///アップデートプロシージャ
        /// </summary>
        private void Update()
        {
            // The three steps are independent, and each one reads Common's clock itself.
            LargeEnemyMakeProc();

            EnemyListInTime();

            StageBossMake();

        }

        /// <summary>
        /// 時間ごとのエネミーリスト変更プロシージャ
        /// </summary>
        private void EnemyListInTime()
        {
            // ゲーム開始時間をTimeで取得
            int intTime = Common.gTime;

            // Time 0 is skipped, because 0 is a multiple of every divisor and would otherwise
            // change the stack and the speed at the start.
            if (intTime != 0)
            {
                // 時間が変わったら
                if (oldSec != intTime)
                {
                    // With intChangeDelay 30 the stack changes at 30, 60, 90 and so on, while the
                    // speed check runs on every new time value.
                    if (intTime % intChangeDelay == 0)
                    {
                        EnemyMakeStackChange();

                    }

                    EnemyMakeSpeedChange(intTime);

                    // 古い時間更新
                    oldSec = intTime;
                }
            }
        }

        /// <summary>
        /// エネミー生成リストチェンジプロシージャ
        /// </summary>
        private void EnemyMakeStackChange()
        {
            // Trace with four slots and intStackInPushId 1: the first three calls push lstEnId[1],
            // and on the fourth intStackIndex reaches 4, wraps to 0 and moves the push id to 2, so
            // after four calls the stack holds list indices [2,1,1,1].
            intStackIndex++;
            // 入れ替え制御用インデックスが０になったら
            if (intStackIndex % tblEnemyStack.Length == 0)
            {
                intStackInPushId++;
                intStackIndex = 0;
            }


            // Walking backward shifts each slot one place toward the end without overwriting a
            // value before it is copied; the last slot's old value is dropped, and the last index
            // itself is skipped by continue.
            for (int i = tblEnemyStack.Length - 1; i >= 0; i--)
            {
                // 入れ替えインデックスが配列要素数最後の手前じゃなかったら
                if (i < tblEnemyStack.Length - 1)
                {
                    // プールの入れ替え対象要素を切り取る
                    var st = tblEnemyStack[i];

                    // １つ後ろに同じプールオブジェクトを入れて移動
                    tblEnemyStack[i + 1] = st;
                }

                else
                {
                    continue;
                }
            }

            // 入れ替え対象が配列の要素数を超えたら
            if (intStackInPushId > lstEnId.Count - 1)
            {
                // 配列要素数を超えないように上書き
                intStackInPushId = lstEnId.Count - 1;
            }

            // 配列先頭に対象プールをセット
            tblEnemyStack[0] = lstEnId[intStackInPushId];


        }

        /// <summary>
        /// エネミー生成推移プロシージャ
        /// </summary>
        /// <param name="intSec">秒数</param>
        private void EnemyMakeSpeedChange(int intSec)
        {
            // Starting from 60 with intMakeSpeedChangeTime 120, the delay becomes 55 at 120, 50 at
            // 240 and so on; the field keeps falling, while ChangeEnemyMakeTime floors what the
            // spawners receive at 10.
            if (intSec % intMakeSpeedChangeTime == 0)
            {
                intEnemyMakeTimeDelay -= DEC_DELAY;
                ChangeEnemyMakeTime(intEnemyMakeTimeDelay);
            }
        }

        /// <summary>
        /// 巨大敵生成プロシージャ
        /// </summary>
        private void LargeEnemyMakeProc()
        {
            // Runs only after the first minute and before the boss minute. gTime stays on the same
            // multiple for many frames, so isMakeStop blocks repeats and the Invoke below clears
            // it 10 seconds later.
            if (Common.GetMinute < intBossEncountTime && Common.GetMinute > 0)
            {

                if (!isMakeStop)
                {
                    // ジェネレーターの時間割り出し
                    if (Common.gTime % intLargeEnemyDelay == 0)
                    {
                        // 生成用インデックス取得
                        INDEX_GENERETOR enmGenelateGroup = (INDEX_GENERETOR)Random.Range(0, (int)INDEX_GENERETOR.MAX);

                        // Random.Range with int bounds excludes the max, so the group is 0 to 3;
                        // left and right use the horizontal call, top and bottom the vertical one.
                        if (enmGenelateGroup == INDEX_GENERETOR.LEFT || enmGenelateGroup == INDEX_GENERETOR.RIGHT)
                        {
                            tblGenerator[(int)enmGenelateGroup].LargeEnemyHorizontalMake();
                        }

                        else if (enmGenelateGroup == INDEX_GENERETOR.TOP || enmGenelateGroup == INDEX_GENERETOR.BOTTOM)
                        {
                            tblGenerator[(int)enmGenelateGroup].LargeEnemyVirticalMake();
                        }

                        isMakeStop = true;
                        // Invoke looks up StopWait by its name string, so renaming that method
                        // stops the cooldown from being released.
                        Invoke("StopWait", 10);
                    }
                }
            }
        }

        /// <summary>
        /// 停止解除プロシージャ
        /// </summary>
        private void StopWait()
        {
            Debug.Log("生成停止解除");
            isMakeStop = false;
        }

        /// <summary>
        /// ステージボス生成
        /// </summary>
        private void StageBossMake()
        {

            // ボス未生成なら
            if (!isMakeBoss)
            {
                Debug.Log("EncountMM>" + Common.GetMinute + " intBossEncountTime>" + intBossEncountTime);

                // ボス登場時間になったら
                if (Common.GetMinute >= intBossEncountTime || Debugtest.isConstBoss)
                {
                    // If the spawner returns null, the boss gauge stays hidden.
                    GameObject obj = null;

                    Debug.Log("ボス敵生成>" + Common.GetMinute);

                            // 生成用インデックス取得
                            INDEX_GENERETOR enmGenelateGroup = (INDEX_GENERETOR)Random.Range(0, (int)INDEX_GENERETOR.MAX);

                            // ローカル変数コントローラーが生成したボスオブジェクトの情報を取得
                            // もし横に向かっているジェネレーターだったら
                            if (enmGenelateGroup == INDEX_GENERETOR.LEFT || enmGenelateGroup == INDEX_GENERETOR.RIGHT)
                            {
                                obj = tblGenerator[(int)enmGenelateGroup].BossEnemyHorizontalMake(objBossEnemy);
                            }
                            // 縦向きのジェネレーターだったら
                            else if (enmGenelateGroup == INDEX_GENERETOR.TOP || enmGenelateGroup == INDEX_GENERETOR.BOTTOM)
                            {
                                obj = tblGenerator[(int)enmGenelateGroup].BossEnemyVirticalMake(objBossEnemy);
                            }


                            if(obj != null)
                            {
                                objBossGage.SetActive(true);
                                objBossGage.transform.GetComponent<UI_BossGageSetting>().BossGageInfoSet(obj, strBossName);

                            }


                   
                    // Set after the attempt whatever its result, so the boss spawn is tried only
                    // once, whether it was triggered by the minute or by Debugtest.isConstBoss.
                    isMakeBoss = true;
                }
            }
        }
        /// <summary>
        ///エネミー生成数変化プロシージャ
        /// </summary>
        /// <param name="intSetDelay"></param>
        private void ChangeEnemyMakeTime(int intSetDelay)
        {
            // The floor of 10 applies to the value sent to all four spawners;
            // intEnemyMakeTimeDelay itself is left unchanged here.
            for (int i = 0; i < (int)INDEX_GENERETOR.MAX; i++)
            {
                // 下限値を切ったら戻す
                if (intSetDelay < 10)
                    intSetDelay = 10;

                tblGenerator[i].SetEnemyMakeTime = intSetDelay;
            }



        }

    }
}
