/*
 * Base for animated characters: it passes Unity's messages to virtual hooks, loads shared
 * resources in Awake, and each frame copies sprNowSprite into the child SpriteRenderer after
 * UpdateProc, so subclasses only choose the sprite. It also holds the animation pattern, the
 * character ID and the sprite folder paths that subclasses load from. DamegeProc switches to the
 * damage pattern and applies the loss through attacker.
 */
using Assets.script.Audio;
using UnityEngine;

namespace Assets.script.character_base
{
    /// <summary>
    ///  キャラクターアニメーションクラス
    /// </summary>
    public class CharacterAnimetion : attacker
    {
        /// <summary>
        /// WAIT is 0 and the default; MAX only counts the members.
        /// </summary>
        protected enum ANIMETION_PATERN
        {
            WAIT = 0,
            MOVE,
            ATTACK,
            DAMEGE,
            DEFAUTED,

            MAX,
        }

        protected ANIMETION_PATERN enmAnimPattern = ANIMETION_PATERN.WAIT;


        /// <summary>方向列挙型</summary>
        protected Common.DIRECTION enmDirection = Common.DIRECTION.RIGHT;

        /// <summary>キャラクターID</summary>
        protected Common.CHARACTER_ID enmCharId = Common.CHARACTER_ID.ENEMY_SLIM;

        /// <summary>SpriteRendererコンポーネント格納変数</summary>
        protected SpriteRenderer sprRend;

        /// <summary>キャラクタースプライト格納変数</summary>
        protected Sprite sprNowSprite;

        /// <summary>
        /// A field initializer, so the object exists before any hook runs.
        /// </summary>
        protected CharaSprite insCharaSprite= new CharaSprite();

        /// <summary>
        /// Child index holding the SpriteRenderer, so child 0 must have one.
        /// </summary>
        private const int CHILD_SPRITE = 0;
        protected const string PLAYER_PATH = "sprite\\Player\\";


        //スライムスプライト
        protected const string SLIM_LV1_PATH = "sprite\\Enemy\\Slim";
        //ソルジャースプラート
        protected const string SOLDIER_LV1_PATH = "sprite\\Enemy\\Soldier";
        //アサシンスプライト
        protected const string ASASIN_LV1_PATH = "sprite\\Enemy\\Asasin";
        //ナイトスプライト
        protected const string KNIGHT_LV1_PATH = "sprite\\Enemy\\Knight";
        //マージスプライト
        protected const string MARGE_LV1_PATH = "sprite\\Enemy\\Marge";
        // プリーストスプライト
        protected const string PRIST_LV1_PATH = "sprite\\Enemy\\Priest";
        // セージスプライト
        protected const string SAGE_LV1_PATH = "sprite\\Enemy\\Sage";
        // ローグスプライト
        protected const string ROGE_PATH = "sprite\\Enemy\\ローグ";

        // ネズミスプライト
        protected const string RAT_PATH = "sprite\\Enemy\\ネズミ";
       // 弓兵スプライト
        protected const string ARCHER_PATH = "sprite\\Enemy\\弓兵";

        // 近衛騎士スプライト
        protected const string ROYAL_GUARD_PATH = "sprite\\Enemy\\近衛騎士";
        // ソードファイタースプライト
        protected const string SWORD_FIGHTER_PATH = "sprite\\Enemy\\剣士";

        // 蛇スプライト
        protected const string SNAKE_PATH = "sprite\\Enemy\\蛇";

        // 重騎士スプライト
        protected const string GENERAL_PATH = "sprite\\Enemy\\重騎士";
        
        // 聖騎士スプライト
        protected const string PARADINE_PATH = "sprite\\Enemy\\聖騎士";
        
        // 槍戦士スプライト
        protected const string LANCER_PATH = "sprite\\Enemy\\槍戦士";
        
        // 蜘蛛スプライト
        protected const string SPIDER_PATH = "sprite\\Enemy\\蜘蛛";
        // 斧戦士スプライト
        protected const string AXE_WARRIER_PATH = "sprite\\Enemy\\斧戦士";
        // 魔戦士スプライト
        protected const string MARGE_KNIGHT_PATH = "sprite\\Enemy\\魔戦士";

        protected GameObject objDamegeEffect;
        protected AudioClip adcHitEffectSe;
        private const string DAMEGE_TEXT_PATH = "UI\\DamegeText";

        protected GameObject preDamege = null;

        protected Transform tranParentCanvas;

        protected AudioMake insAudioMake;


        /// <summary>
        /// The ID is read by Enemy.OnEnableProc, so set it before the object is enabled.
        /// </summary>
        public Common.CHARACTER_ID setCharId { set { enmCharId = value; } }
        public Common.CHARACTER_ID getCharId { get { return enmCharId; } }
        public int GetAttackPoint
        {
            get
            {
                return intAttackPoint;
            }
        }

        /// <summary>
        /// アウェイクプロシージャ
        /// </summary>
        private void Awake()
        {
            // Requires a main camera that carries AudioMake.
            insAudioMake = Camera.main.transform.GetComponent<AudioMake>();
            sprRend = transform.GetChild(CHILD_SPRITE).GetComponent<SpriteRenderer>();
            preDamege = Resources.Load<GameObject>(DAMEGE_TEXT_PATH);
            adcHitEffectSe = Common.DamegeSeLoad();
            tranParentCanvas = Common.SerchCanvas();
            objDamegeEffect = Common.DamegeEffectLoad();
            // Parenting makes the effect follow this character and go inactive along with it.
            objDamegeEffect.transform.SetParent(transform);

            // Called last so subclasses can use everything loaded above.
            AwakeProc();
        }

        /// <summary>
        ///アップデートプロシージャ
        /// </summary>
        private void Update()
        {
            // The hook picks sprNowSprite first, and the sprite is applied in the same frame.
            UpdateProc();

            sprRend.sprite = sprNowSprite;
        }

        private void OnTriggerEnter(Collider other)
        {
            OnTriggerEnterProc(other);
        }

        private void OnTriggerExit(Collider other)
        {
            OnTriggerExitProc(other);
        }

        private void OnDisable()
        {
            OnDisableProc();
        }

        private void OnEnable()
        {
            OnEnableProc();
        }

        /// <summary>
        /// ダメージ時プロシージャ
        /// </summary>
        /// <param name="intDamegePoint">ダメージポイント</param>
        public virtual void DamegeProc(int intDamegePoint)
        {
            // ダメージモーション
            enmAnimPattern = ANIMETION_PATERN.DAMEGE;
            // DAMEGE is set before HP is subtracted; subclasses read NowHp later in their damage
            // sequence to choose between recovering and dying.
            Damege(intDamegePoint);
        }

        /// <summary>
        /// ヒットエフェクトのセット
        /// </summary>
        /// <param name="tran"></param>
        protected virtual void HitEffectSet(Transform tran)
        {

        }
        /// <summary>
        /// アウェイク時プロシージャ
        /// </summary>
        protected virtual void AwakeProc() { }

        /// <summary>
        /// アップデート時プロシージャ
        /// </summary>
        protected virtual void UpdateProc() { }

        /// <summary>
        /// 待機アニメーション再生プロシージャ
        /// </summary>
        protected virtual void WaitAnimetion() { }

        /// <summary>
        /// 走りアニメーションプロシージャ
        /// </summary>
        protected virtual void MoveAnimetion() { }

        /// <summary>
        /// 当たり時プロシージャ
        /// </summary>
        /// <param name="other">コライダー</param>
        protected virtual void OnTriggerEnterProc(Collider other) { }

        /// <summary>
        /// 当たり後プロシージャ
        /// </summary>
        /// <param name="other">コライダー</param>
        protected virtual void OnTriggerExitProc(Collider other) { }

        /// <summary>
        /// キャラクター操作プロシージャ
        /// </summary>
        protected virtual void ControlCharacter()
        {

        }

        /// <summary>
        /// スタートプロシージャ
        /// </summary>
        protected override void StartProc()
        {
            base.StartProc();
        }

        /// <summary>
        /// 有効化時プロシージャ
        /// </summary>
        protected virtual void OnEnableProc()
        {


        }

        /// <summary>
        /// 無効化時プロシージャ
        /// </summary>
        protected virtual void OnDisableProc()
        {

        }
    }
}
