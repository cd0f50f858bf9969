/*
 * Pooled chaser enemy: while the game state is GO it walks toward the object named Player on the
 * horizontal plane, flips its sprite to face it and cycles a two-frame run animation, and it plays
 * a short damage sequence and a shrinking death sequence. Enabling an instance randomizes its
 * animation phase, restores physics, loads sprites and sets HP, attack and speed from its
 * character ID and upgrade rate; disabling restores color, scale and the stored spawn position so
 * the object can be reused. Common.EnemyActiveCount goes up on enable and down on disable, and a
 * kill adds to Common.EnemyDestoroyCount and drops items.
 */
using Assets.script.character_base;
using Assets.script.UI;
using UnityEngine;

namespace Assets.script.Enemy_Character
{
    /// <summary>
    /// エネミークラス
    /// </summary>
    public class Enemy : CharacterAnimetion
    {
        /// <summary>
        /// Frames per run-animation step, and also the range for the random start phase in
        /// OnEnableProc.
        /// </summary>
        private const int COUNT_RESET_TIME = 24;
        /// <summary>移動速度</summary>

        protected float fMoveSpeed = 1f;

        /// <summary>
        /// Chasing stops once the enemy is within this distance of the target.
        /// </summary>
        private float fStopDistance = 0.1f;
        private Rigidbody insRigidbody = null;

        // アニメーション用カウント変数
        protected int intAnimCount = 0;

        // 配列再生インデックス変数
        protected int intPlayIndex = 0;

        /// <summary>対象となるオブジェクト</summary>
        protected Transform tranTargeObj = null;

        protected Collider insCollider = null;


        /// <summary>ダメージシーケンス開始位置</summary>
        protected const int DAMEGE_ANIME_START_INDEX = 2;

        /// <summary>アイテムコインパス</summary>
        protected const string COIN_PATH = "obj\\ItemCoin_";

        /// <summary>
        /// Exp item prefab path prefix; ItemDropLv is appended to pick the prefab.
        /// </summary>
        protected const string EXP_PATH = "obj\\ItemExp_";

        /// <summary>走りシーケンス開始位置</summary>
        private const int RUN_ANIME_START_INDEX = 0;

        /// <summary>
        /// Position restored on disable, set from outside through SetInitPos.
        /// </summary>
        private Vector3 vec3InitPos;

        /// <summary>
        /// Added into every per-type stat in OnEnableProc, so it must be set through SetUpGredeRate
        /// before the object is enabled for that activation.
        /// </summary>
        protected int intUpGreadRate = 0;

        /// <summary>
        /// Raises ItemDropLv from elapsed minutes: above 2 gives 1 and above 4 gives 2, and the
        /// later check wins when both hold.
        /// </summary>
        private void ExpLvAdd()
        {
            if(Common.GetMinute > 2)
            {
                ItemDropLv = "1";
            }

            if(Common.GetMinute > 4)
            {
                ItemDropLv = "2";
            }
        }

        protected string ItemDropLv = "0";
        /// <summary>
        /// 初期座標セットプロパティ
        /// </summary>
        public Vector3 SetInitPos
        {
            set { vec3InitPos = value; }
        }

        public int SetUpGredeRate
        {
            set
            {
                intUpGreadRate = value;
            }
        }




        /// <summary>
        /// アップデートプロシージャ
        /// </summary>
        protected override void UpdateProc()
        {
            // The base update runs first; the rest runs only while g_GameState is GO, so movement
            // and animation freeze in other states.
            base.UpdateProc();
            // ゲーム中
            if (Common.g_GameState == Common.GAME_STATE.GO)
            {
                AnimePattern();
                ControlCharacter();

                ExpLvAdd();

            }
        }

        /// <summary>
        /// アイテムドロップ
        /// </summary>
        protected virtual void ItemDrop()
        {

            float fGap = 0f;
            // Random.Range(0, 101) yields 0 to 100, so 31 of 101 outcomes drop a coin; when a coin
            // drops, coin and exp sit 0.5 to either side so they don't overlap.
            if (Random.Range(0, 101) <= 30)
            {
                fGap = 0.5f;
                // Instantiated as a child so localPosition is relative to the enemy, then moved
                // under ItemPool keeping its world position, so the item stays where it is when
                // this enemy is disabled and moved back.
                var insCoin = Instantiate<GameObject>(Resources.Load<GameObject>(COIN_PATH + 0.ToString()), transform);
                insCoin.transform.localPosition = new Vector3(fGap, 0f, 0f);

                insCoin.transform.SetParent(GameObject.Find("ItemPool").transform);

            }

            // The exp item drops every time, and its prefab is chosen by ItemDropLv.
            var insExp = Instantiate<GameObject>(Resources.Load<GameObject>(EXP_PATH + ItemDropLv), transform);
            insExp.transform.localPosition = new Vector3(-fGap, 0f, 0f);

            insExp.transform.SetParent(GameObject.Find("ItemPool").transform);

        }

        /// <summary>
        /// ボス設定
        /// </summary>
        protected virtual void BossSet()
        {

        }


        /// <summary>
        /// アニメーションパターンチェンジ
        /// </summary>
        private void AnimePattern()
        {
            // Per-frame dispatch on the current pattern; WAIT and ATTACK fall to default and do
            // nothing here.
            switch (enmAnimPattern)
            {
                default:
                    break;

                case ANIMETION_PATERN.MOVE:
                    MoveAnimetion();
                    FlipProc();
                    MoveProc();
                    break;

                case ANIMETION_PATERN.DAMEGE:
                    DamegeAnimetion();
                    break;

                case ANIMETION_PATERN.DEFAUTED:
                    DefautedAnimetion();
                    break;
            }
        }

        /// <summary>
        /// デフォルトアニメーション実行
        /// </summary>
        protected virtual void DefautedAnimetion()
        {
            // DamegeAnimetion resets the count to 0 before switching here, so this setup runs
            // once: physics and the collider are turned off so the corpse stops colliding, items
            // drop and the kill is counted.
            intAnimCount++;
            if (intAnimCount == 1)
            {
                // ひっくり返ったときのやられモーション画像を設定
                insRigidbody.isKinematic = true;
                insCollider.enabled = false;
                ItemDrop();
                intPlayIndex = DAMEGE_ANIME_START_INDEX;
                sprNowSprite = insCharaSprite.MoveSprite[intPlayIndex];
                sprRend.color = Color.red;
                Common.EnemyDestoroyCount++;
            }

            // Each frame alpha moves 10% and y scale 25% toward 0; from a y scale of 1 it takes 25
            // frames to fall under 0.001 (0.75^25 ≈ 0.00075), after which the object is
            // deactivated and OnDisableProc resets it.
            Color col = sprRend.color;
            col.a = Mathf.Lerp(col.a, 0f, 0.1f);
            sprRend.color = col;

            Vector3 vec3Scale = transform.localScale;

            //yのスケール変更してやっつける
            vec3Scale.y = Mathf.Lerp(vec3Scale.y, 0f, 0.25f);
            transform.localScale = vec3Scale;
            if (vec3Scale.y < 0.001f)
            {
                // オブジェクトを非アクティブに
                transform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// ダメージシーケンス実行
        /// </summary>
        private void DamegeAnimetion()
        {
            // Frame 1 plays the hit sound, shows the hit effect scaled ×5 at the first child's
            // position raised by 3 and shifted -0.4 on z, and tints the sprite red.
            intAnimCount++;
            if (intAnimCount == 1)
            {
                insAudioMake.PlaySe(adcHitEffectSe);
                objDamegeEffect.SetActive(true);
                Vector3 vec3setpos = transform.GetChild(0).position;
                // ヒットエフェクトのサイズ設定
                objDamegeEffect.transform.localScale = Vector3.one * 5f;
                vec3setpos.z -= 0.4f;
                vec3setpos.y +=3;
                objDamegeEffect.transform.position = vec3setpos;
                sprRend.color = Color.red;
            }

            // Frame 10 ends the sequence: the sprite goes back to MOVE with a white tint and run
            // index 0, or to DEFAUTED once NowHp has reached 0, and the count is reset so the next
            // sequence starts at frame 1.
            if (intAnimCount == 10)
            {
                enmAnimPattern = ANIMETION_PATERN.MOVE;
                intAnimCount = 0;
                sprRend.color = Color.white;

                if (NowHp > 0)
                {
                    intPlayIndex = RUN_ANIME_START_INDEX;
                }
                else
                {
                    enmAnimPattern = ANIMETION_PATERN.DEFAUTED;
                }


            }
            // 再生切り替え用インデックスに基づいてスプライトをアタッチ
            sprNowSprite = insCharaSprite.MoveSprite[intPlayIndex];

        }


        /// <summary>
        /// 共通ダメージ処理取得プロシージャ
        /// </summary>
        /// <param name="intDamegePoint">体力減算量</param>
        public override void DamegeProc(int intDamegePoint)
        {
            // Hits count only in MOVE or WAIT, so damage during the 10-frame damage sequence or
            // while dying is ignored. The base call switches to DAMEGE and subtracts HP, and
            // resetting the count and index restarts DamegeAnimetion at its first frame.
            if (enmAnimPattern == ANIMETION_PATERN.MOVE || enmAnimPattern == ANIMETION_PATERN.WAIT)
            {
                // 体力減算
                base.DamegeProc(intDamegePoint);
                // ダメージポップアップ生成
                var insDamgeText = GameObject.Instantiate<GameObject>(preDamege);
                insDamgeText.SetActive(true);
                // 親キャンバスのセット
                insDamgeText.transform.SetParent(tranParentCanvas);
                // ダメージポップアップの情報セット
                insDamgeText.transform.GetComponent<UI_DamegePopUp>().SetPopUpOut(intDamegePoint, Color.white, transform);
                intAnimCount = 0;
                // やられ始めのインデックスをセット
                intPlayIndex = DAMEGE_ANIME_START_INDEX;
            }
        }

        /// <summary>
        /// 移動処理プロシージャ
        /// </summary>
        private void MoveProc()
        {
            if (enmAnimPattern == ANIMETION_PATERN.MOVE)
            {
                // Direction is computed in 3D and y is restored afterward, so the enemy keeps its
                // height; a height difference to the target shortens the horizontal step.
                float distance = Vector3.Distance(transform.position, tranTargeObj.position);

                Vector3 vec3SetPos = transform.position; //現在のVector型の座標情報を定義
                float setY = vec3SetPos.y; //yの高さを一番初めの高さに調整するためのPos情報

                //止まる距離より離れていたら

                if (distance > fStopDistance)
                {
                    Vector3 dir = (tranTargeObj.position - vec3SetPos).normalized; //出現地点と対象となる位置の差分を算出

                    vec3SetPos += dir * fMoveSpeed * Time.deltaTime; //Vector*スピード*1秒間の時間

                }
                vec3SetPos.y = setY; //transform.y上書き
                transform.position = vec3SetPos; //移動後の座標をセットしたVec3Pos情報を代入

            }
        }

        /// <summary>
        /// 左右反転処理プロシージャ
        /// </summary>
        private void FlipProc()
        {
            // 対象オブジェクトのX座標が右にきたら        

            if (tranTargeObj.position.x + 0.1f > transform.position.x)
            {
                // Within 0.1 of the target's x both tests pass and the second one wins, leaving
                // the sprite flipped; only a target more than 0.1 to the right leaves flipX false.
                sprRend.flipX = false;

            }
            // 対象オブジェクトのX座標が左にきたら
            if (tranTargeObj.position.x - 0.1f < transform.position.x)
            {
                sprRend.flipX = true;

            }
        }

        /// <summary>
        /// 走りアニメーションプロシージャ
        /// </summary>
        protected override void MoveAnimetion()
        {

            base.MoveAnimetion();
            intAnimCount++;

            // Every 24th frame advances the index, and the wrap above 1 keeps it on run frames 0
            // and 1: count 24 gives index 1, count 48 gives 2, which wraps to 0.
            if (intAnimCount % COUNT_RESET_TIME == 0)
            {
                intPlayIndex++;
            }


            if(intPlayIndex > 1)
            {
                intPlayIndex = 0;
            }

            // 再生切り替え用インデックスに基づいてスプライトをアタッチ
            sprNowSprite = insCharaSprite.MoveSprite[intPlayIndex];

        }


        /// <summary>
        /// アウェイクプロシージャ
        /// </summary>
        protected override void AwakeProc()
        {
            base.AwakeProc();
            // Runs from CharacterAnimetion.Awake after the renderer and effects are set up; it
            // needs a Rigidbody and a Collider on this object and an active object named Player in
            // the scene.
            insRigidbody = transform.GetComponent<Rigidbody>();
            insCollider = transform.GetComponent<Collider>();
            tranTargeObj = GameObject.Find("Player").transform;
        }

        /// <summary>
        /// スタートプロシージャ
        /// </summary>
        protected override void StartProc()
        {
            base.StartProc();

        }

        /// <summary>
        /// オンイネーブル時の処理プロシージャ
        /// </summary>
        protected override void OnEnableProc()
        {
            base.OnEnableProc();

            // ランダムで動作開始をランダムに
            intAnimCount = Random.Range(0, COUNT_RESET_TIME);
            // Random.Range(0, 24) and (0, 2) give a start count of 0 to 23 and a run frame of 0 or
            // 1, so enemies enabled together don't step in sync.
            intPlayIndex = Random.Range(0, 2);

            // Paired with the decrement in OnDisableProc; physics and the collider come back on
            // after a death sequence turned them off.
            Common.EnemyActiveCount++;
            insRigidbody.isKinematic = false;
            insCollider.enabled = true;

            // スプライトをリセットしてキャラクターごとに読み込み直す
            insCharaSprite.ResetSprits();
            // Clears any damage or death pattern left over from the previous use.
            enmAnimPattern = ANIMETION_PATERN.MOVE;

            Debug.Log("enmCharId>" + enmCharId);
            // Per-type stats: HP = base + rate×10, attack = base + rate, speed = base + rate/2 in
            // float math. A slime at rate 1 gets HP 13, attack 5 and speed 2.5. IDs without a case
            // get no stats set here.
            switch (enmCharId)
            {

                case Common.CHARACTER_ID.ENEMY_SLIM:
                    insCharaSprite.LoadSprite_SprMove(SLIM_LV1_PATH);

                    NewHpSet(3 + intUpGreadRate * 10);
                    intAttackPoint = 4 + intUpGreadRate;
                    fMoveSpeed = 2f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_SOLDER:
                    insCharaSprite.LoadSprite_SprMove(SOLDIER_LV1_PATH);

                    NewHpSet(4 + intUpGreadRate * 10);
                    intAttackPoint = 2 + intUpGreadRate;
                    fMoveSpeed = 2f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_ASASIN:
                    insCharaSprite.LoadSprite_SprMove(ASASIN_LV1_PATH);

                    NewHpSet(4 + intUpGreadRate * 10);
                    intAttackPoint = 8 + intUpGreadRate;
                    fMoveSpeed = 4f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_KNIGHT:
                    insCharaSprite.LoadSprite_SprMove(KNIGHT_LV1_PATH);

                    NewHpSet(15 + intUpGreadRate * 10);
                    intAttackPoint = 12 + intUpGreadRate;
                    fMoveSpeed = 2f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_MARGE:
                    insCharaSprite.LoadSprite_SprMove(MARGE_LV1_PATH);

                    NewHpSet(8 + intUpGreadRate * 10);
                    intAttackPoint = 10 + intUpGreadRate;
                    fMoveSpeed = 2f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_PRIST:
                    insCharaSprite.LoadSprite_SprMove(PRIST_LV1_PATH);

                    NewHpSet(8 + intUpGreadRate * 10);
                    intAttackPoint = 15 + intUpGreadRate;
                    fMoveSpeed = 2f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_SAGE:
                    insCharaSprite.LoadSprite_SprMove(SAGE_LV1_PATH);

                    NewHpSet(8 + intUpGreadRate * 10);
                    intAttackPoint = 18 + intUpGreadRate;
                    fMoveSpeed = 3f + intUpGreadRate / 2f;
                    break;
                case Common.CHARACTER_ID.ENEMY_ROGE:
                    insCharaSprite.LoadSprite_SprMove(ROGE_PATH);

                    NewHpSet(10 + intUpGreadRate * 10);
                    intAttackPoint = 7 + intUpGreadRate;
                    fMoveSpeed = 4f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_RAT:
                    insCharaSprite.LoadSprite_SprMove(RAT_PATH);

                    NewHpSet(4 + intUpGreadRate * 10);
                    intAttackPoint = 2 + intUpGreadRate;
                    fMoveSpeed = 3f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_SPIDER:
                    insCharaSprite.LoadSprite_SprMove(SPIDER_PATH);

                    NewHpSet(4 + intUpGreadRate * 10);
                    intAttackPoint = 3 + intUpGreadRate;
                    fMoveSpeed = 2f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_SNAKE:
                    insCharaSprite.LoadSprite_SprMove(SNAKE_PATH);

                    NewHpSet(4 + intUpGreadRate * 10);
                    intAttackPoint = 2 + intUpGreadRate;
                    fMoveSpeed = 2.5f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_SOWD_FIGHTER:
                    insCharaSprite.LoadSprite_SprMove(SWORD_FIGHTER_PATH);

                    NewHpSet(7 + intUpGreadRate * 10);
                    intAttackPoint = 10 + intUpGreadRate;
                    fMoveSpeed = 4f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_AXE_WARRIER:
                    insCharaSprite.LoadSprite_SprMove(AXE_WARRIER_PATH);
                    NewHpSet(11 + intUpGreadRate * 10);
                    intAttackPoint = 15 + intUpGreadRate;
                    fMoveSpeed = 3f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMT_SPER_WARRIER:
                    insCharaSprite.LoadSprite_SprMove(LANCER_PATH);
                    NewHpSet(12 + intUpGreadRate * 10);
                    intAttackPoint = 12 + intUpGreadRate;
                    fMoveSpeed = 3.5f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_PARADINE:
                    insCharaSprite.LoadSprite_SprMove(PARADINE_PATH);
                    NewHpSet(13 + intUpGreadRate * 10);
                    intAttackPoint = 13 + intUpGreadRate;
                    fMoveSpeed = 3f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_MARGE_KNIGHT:
                    insCharaSprite.LoadSprite_SprMove(MARGE_KNIGHT_PATH);
                    NewHpSet(10 + intUpGreadRate * 10);
                    intAttackPoint = 11 + intUpGreadRate;
                    fMoveSpeed = 3f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_ROYAL_GARD:
                    insCharaSprite.LoadSprite_SprMove(ROYAL_GUARD_PATH);
                    NewHpSet(15 + intUpGreadRate * 10);
                    intAttackPoint = 13 + intUpGreadRate;
                    fMoveSpeed = 4f + intUpGreadRate / 2f;
                    break;

                case Common.CHARACTER_ID.ENEMY_GENERAL:
                    insCharaSprite.LoadSprite_SprMove(GENERAL_PATH);
                    NewHpSet(30 + intUpGreadRate * 10);
                    intAttackPoint = 15 + intUpGreadRate;
                    fMoveSpeed = 2f + intUpGreadRate / 2f;
                    break;

                // The boss path sets no stats here and defers to BossSet, which is empty in this
                // class.
                case Common.CHARACTER_ID.BOSS_ENEMY:
                    Debug.Log("ボスセット");
                    BossSet();
                    break;
            }
        }


        /// <summary>
        /// オンディセーブル時のプロシージャ
        /// </summary>
        protected override void OnDisableProc()
        {
            // Undoes what the death sequence changed so a pooled object comes back whole: tint,
            // scale and the stored start position.
            base.OnDisableProc();
            // 色を元に戻す
            sprRend.color = Color.white;
            // 設定座標に戻す
            transform.position = vec3InitPos;
            // スケールを元に戻す
            transform.localScale = Vector3.one;
            // エネミー数減算
            Common.EnemyActiveCount--;
        }

    }
}
