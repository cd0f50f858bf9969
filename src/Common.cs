/*
 * Process-wide game state and helpers, all static, so values such as level, coins, volumes and
 * switches persist across scene loads for the life of the application. It defines the shared enums
 * and tuning constants, loaders that fetch sound clips and prefabs by Resources path, and UI
 * builders that instantiate prefabs under the scene object named Canvas. The WaitTime coroutines
 * count frames, and one of them stalls while g_GameState is not GO. LoadDatabase fills the
 * Database tables from SaveLoadDatabase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.script.UI;
using Assets.script.Tool;
using UnityEngine.SceneManagement;

namespace Assets.script
{
    
    public class Common : MonoBehaviour
    {
        //キャラID
        public enum CHARACTER_ID
        {
            PLAYER,
            ENEMY_SLIM,
            ENEMY_SOLDER,
            ENEMY_ASASIN,
            ENEMY_KNIGHT,
            ENEMY_PRIST,
            ENEMY_MARGE,
            ENEMY_SAGE,
            ENEMY_ROGE,
            ENEMY_RAT,
            ENEMY_SPIDER,
            ENEMY_SNAKE,
            ENEMY_SOWD_FIGHTER,
            ENEMY_AXE_WARRIER,
            ENEMT_SPER_WARRIER,
            ENEMY_PARADINE,
            ENEMY_MARGE_KNIGHT,
            ENEMY_ROYAL_GARD,
            ENEMY_GENERAL,
            BOSS_ENEMY,
            /// <summary>
            /// MAX equals the number of ids before it (20). EnemyCreater also uses it as a "none
            /// chosen" default.
            /// </summary>
            MAX

        }
        public enum DIRECTION
        {
            /// <summary>
            /// NONE is value 0, so a default DIRECTION means no movement. Both player move
            /// directions start as NONE.
            /// </summary>
            NONE,
            DOWN,
            UP,
            RIGHT,
            LEFT,
        }

        

        /// <summary>
        /// WaitTime only counts frames while g_GameState is GO, so any other state here pauses
        /// those waits.
        /// </summary>
        public enum GAME_STATE
        {
            TITLE,
            SAVE_LOAD,
            READY,       //初期化中
            GO,          //ゲーム中
            PAUSE,       //ポーズ中
            LV_UP,       //レベルアップ中
            MENU,        //メニュー画面中
            TREGER_GET,  //宝を取ったとき
            GAME_OVER,   //ゲームオーバー
            EVENT,       //イベント
            STAGE_CLEAR,
            MSG_BOX,
            MAX
        }
        public enum OBJ_STATE
        {
            NORMAL,
            DAMEGE,
            DEFAUTED,
            MAX
        }

        public enum INITIATIVE
        {
            PAD_KEY_BOAD,
            MOUSE,
            ETC
        }
        public enum SELECT_AMURET
        {
            CURE,
            FIRE,
            ICE,
            MAX
        }
        public enum SELECT_SAMON
        {
            GOBLIN,
            OGRE,
            TENTACLE,
            DRAGON,
            MAX
        }
        /// <summary>
        /// Starting value copied into intZanki3D. Zanki3D can later overwrite it.
        /// </summary>
        public const int INIT_3D_ZANKI = 5;                         //残機
        static INITIATIVE enmInitiative = INITIATIVE.PAD_KEY_BOAD;  //操作方法
        /// <summary>
        /// The literal 0 converts to the first enum member: CURE here, and GOBLIN for the summon
        /// below.
        /// </summary>
        static SELECT_AMURET enmEquipAmuret = 0;                    //使用者のアミュレット
        static SELECT_SAMON enmEquipSamon = 0;                      //サモンベール
        static int intZanki3D = INIT_3D_ZANKI;                      //プレイヤーの残機保存
        public const float SCROOL_SPEED_3D = 10.0f;                 //3Dのスクロールスピード
        static int intNowShoot3D = 0;
        public const int PLAYER_3D_MAX_SHOOT = 4;
        public const int MAX_LV = 100;                           //最大レベル
        public const int NO_EQUIP_ID = 99;
        public const int WEPON_EQIP_MAX = 6;
        public const int BUFF_EQIP_MAX = 6;
        public const int INIT_WIPS_DURATION_TIME = 360;         //おとり時間
        public const float INIT_ROT_SPEED = 200.0f;             //回転速度 初期値
        public const int LVUP_ADD_EXP = 100;                    //１レベルアップに必要な経験値
        public const int INIT_MAX_EXP = 50;                     //初期ネクスト経験値
        /// <summary>
        /// Sets the size of EnemyCreater's normal pool and the active-count limit that
        /// EnemyTransfar checks.
        /// </summary>
        public const int MAX_GENERATE_ENEMY = 385;              //敵の最大生成数
        public const int MAX_LARGE_ENEMY = 14;                  //大型の最大生成数
        public const int MAX_BOSS_ENEMY = 1;                    //ボスの最大生成数

        public const int MAX_BURET_EFEECT = 25;                 //プレイヤー弾の最大生成数
        public const int MAX_INFIGHT_EFEECT = 4;                //インファイトエフェクト最大生成数
        public const int MAX_ROTWEPON_EFEECT = 5;               //回転エフェクト最大生成数
        public const int MAX_HOMING_EFEECT = 5;                 //ホーミング最大生成数
        public const int MAX_BOMERAN_EFEECT = 7;                //ブーメラン最大生成数
        public const int MAX_OCTOR_HEX_SHOT = 17;               //ドロ沼とか蔓とか

        public const int MAX_METEO = 5;                         //メテオ最大生成数
        public const int MAX_LASER = 2;                         //レーザー最大生成数
        public const int MAX_FIRE_RUN = 16;                     //火走り最大生成数
        public const int MAX_BOMB = 4;                          //爆弾最大生成数
        public const int MAX_REFLECT_OBJ = 5;                   //反射物体最大生成数
        public const int MAX_THANDER = 4;                       //雷最大生成数
        public const int MAX_BARIA = 1;                         //バリア最大生成数


        /// <summary>
        /// Public field that gTime also wraps. GetHour, GetMinute and GetMM all derive from it.
        /// </summary>
        public static int intGlobalTime;                         //プレイヤーが好きに使えるグローバル時間
        public const int INIT_LUCK = 2;                          //初期LUK

        public static int intBoostDefPoint = 0;                  //防御力上昇値

        public static int intRezarecCount = 0;                   //リザレク使用回数
        public static int intReroleCount = 1;                    //リロール回数

        /// <summary>
        /// Fixed-size slot tables; every entry is 0 until assigned.
        /// </summary>
        public static int[] equipWepon = new int[WEPON_EQIP_MAX];                 //装備中武器
        public static int[] equipBuff = new int[BUFF_EQIP_MAX];                   //装備中バフ

        static int intLv = 1;                                   //プレイヤーのレベル
        static int intItemMakeCount = 0;                        //アイテム生成カウント
        static int intNextExp = INIT_MAX_EXP;
        static int intExp = 0;
        static int intCoins = 0;
        static bool isAllMagnet = false;
        static int intEnemyDestoroyCount = 0;
        static int intBurretMakeCount = 0;                      //WEPON生成数
        static int intBurretActiveCount = 0;                    //WEPONアクティブ数
        /// <summary>
        /// EnemyCreater.EnemyTransfar reads this through EnemyActiveCount to decide whether to hand
        /// out an enemy.
        /// </summary>
        static int intEnemyActiveteCount = 0;                   //エネミーアクティブ数
        /// <summary>
        /// EnemyCreater increments this once per pooled enemy it instantiates.
        /// </summary>
        static int intMakeCount = 0;                            //生成エフェクト
        static bool isBossTalk = false;

        /*リソースファイル類*/
        public const string RESOURCE_SE_DIR = @"SystemAudio\";

        //UI
        public const string RESOURCE_GAME_OVER = @"UI\UI_GameOverPanel";
        public const string RESOURCE_CLEAR = @"UI\UI_Clear";
        public const string RESOURCE_FLASH = @"UI\UI_Frash";
        public const string RESOURCE_FADE_IN = @"UI\UI_FadeIn";
        public const string RESOURCE_FADE_OUT = @"UI\UI_FadeOut";
        const string RESOURCE_MSG_BOX_ONE_BUTTON = @"UI\UI_MessageBox_OkOnly";
        const string RESOURCE_MSG_BOX = @"UI\UI_MessageBox";
        public const string RESOURCE_STAGE_CLEAR = @"UI\UI_StgClear";

        //SE類
        const string RESOURCE_SE_MENU_IN = RESOURCE_SE_DIR + "メニュー来る";
        const string RESOURCE_SE_GENRAL_CONFIRM = RESOURCE_SE_DIR + "決定SE";
        const string RESOURCE_SE_GENRAL_SELECT = RESOURCE_SE_DIR + "セレクト";
        const string RESOURCE_SE_GENRAL_CANCEL = RESOURCE_SE_DIR + "キャンセル";
        const string RESOURCE_SE_GENRAL_BUZZER = RESOURCE_SE_DIR + "ブッ";
        const string RESOURCE_ENEMY_HIT = RESOURCE_SE_DIR + "striking";
        const string RESOURCE_SHOP_BUY = RESOURCE_SE_DIR + "shop";
        const string RESOURCE_SE_EQUIP = RESOURCE_SE_DIR + "装着";
        const string RESOURCE_SE_MINI_SELECT = RESOURCE_SE_DIR + "小選択音";

        //OBJ類
        const string RESOURCE_DAMEGE_EFFECT = @"obj\DamegeEffect";






        
        /// <summary>
        /// Calls Resources.Load on every read; the clip is not cached here.
        /// </summary>
        public static AudioClip NoSeFile { get => Resources.Load<AudioClip>(RESOURCE_SE_DIR + "無音"); }

        public static bool BossTalk { get => isBossTalk; set => isBossTalk = value; }
        public static INITIATIVE Initiative { get => enmInitiative; set => enmInitiative = value; }
        /// <summary>
        /// SetParent(Transform) keeps the world position, so localPosition is reset afterwards to
        /// place the panel at the canvas origin.
        /// </summary>
        public static GameObject UI_GameOverMake()
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>(RESOURCE_GAME_OVER));
            obj.transform.SetParent(SerchCanvas());
            obj.transform.localPosition = Vector3.zero;
            return obj;
        }
        /// <summary>
        /// Both message-box builders leave the new object unparented; the caller must place it.
        /// </summary>
        public static GameObject MessageBoxOneBtn()
        {
            return Instantiate(Resources.Load<GameObject>(RESOURCE_MSG_BOX_ONE_BUTTON));
        }
        public static GameObject MessageBox()
        {
            return Instantiate(Resources.Load<GameObject>(RESOURCE_MSG_BOX));
        }
        public static SELECT_AMURET EquipAmuret { get => enmEquipAmuret; set => enmEquipAmuret = value; }
        public static SELECT_SAMON EquipSamon { get => enmEquipSamon; set => enmEquipSamon = value; }
        /// <summary>
        /// Each SE loader returns the asset itself from Resources.Load without instantiating
        /// anything, and it yields null if no clip exists at that path.
        /// </summary>
        public static AudioClip MenuInSeLoad()
        {
            return Resources.Load<AudioClip>(RESOURCE_SE_MENU_IN);
        }
        public static AudioClip EquipSeLoad()
        {
            return Resources.Load<AudioClip>(RESOURCE_SE_EQUIP);
        }
        public static AudioClip MiniSelectSeLoad()
        {
            return Resources.Load<AudioClip>(RESOURCE_SE_MINI_SELECT);
        }
        public static AudioClip ShopSeLoad()
        {
            return Resources.Load<AudioClip>(RESOURCE_SHOP_BUY);
        }

        public static AudioClip DamegeSeLoad()
        {
            return Resources.Load<AudioClip>(RESOURCE_ENEMY_HIT);
        }

        /// <summary>
        /// Unlike the sound loaders, this instantiates a new scene object on every call.
        /// </summary>
        public static GameObject DamegeEffectLoad()
        {
            return Instantiate(Resources.Load<GameObject>(RESOURCE_DAMEGE_EFFECT));
        }

        public static AudioClip BuzzerSeLoad()
        {
            return Resources.Load<AudioClip>(RESOURCE_SE_GENRAL_BUZZER);
        }
        public static AudioClip ConfirmSeLoad()
        {
            return Resources.Load<AudioClip>(RESOURCE_SE_GENRAL_CONFIRM);
        }
        public static AudioClip SelectSeLoad()
        {
            return Resources.Load<AudioClip>(RESOURCE_SE_GENRAL_SELECT);
        }
        public static AudioClip CancelSeLoad()
        {
            return Resources.Load<AudioClip>(RESOURCE_SE_GENRAL_CANCEL);
        }

        /// <summary>
        /// Parented to the canvas but localPosition is not reset, so the object keeps its world
        /// position from instantiation.
        /// </summary>
        public static GameObject UI_StageClearMake()
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>(RESOURCE_STAGE_CLEAR));
            obj.transform.SetParent(SerchCanvas());
            return obj;
        }


        /// <summary>
        /// fYOffset moves the panel vertically from the canvas origin. For example, 50 places it at
        /// (0, 50, 0) local.
        /// </summary>
        public static GameObject UI_ClearMake(float fYOffset = 0.0f)
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>(RESOURCE_CLEAR));
            obj.transform.SetParent(SerchCanvas());
            obj.transform.localPosition = new Vector3(0, fYOffset, 0);
            return obj;
        }
        public static GameObject UI_FlashMake()
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>(RESOURCE_FLASH));
            obj.transform.SetParent(SerchCanvas());
            obj.transform.localPosition = Vector3.zero;
            return obj;
        }
        public static void UI_FadeInMake(Color col)
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>(RESOURCE_FADE_IN));
            obj.GetComponent<UI_SceneFade>().SetFade(col);
        }
        /// <summary>
        /// Makes a fade-in without calling SetFade, so the prefab's own settings apply.
        /// </summary>
        public static void UI_FadeInMake()
        {
            Instantiate(Resources.Load<GameObject>(RESOURCE_FADE_IN));
        }
        public static void UI_FadeOutMake(Color col)
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>(RESOURCE_FADE_OUT));
            obj.GetComponent<UI_SceneFade>().SetFade(col);
        }
        /// <summary>
        /// The parameterless fade-out uses black, the same as UI_FadeOutMake(Color.black).
        /// </summary>
        public static void UI_FadeOutMake()
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>(RESOURCE_FADE_OUT));
            obj.GetComponent<UI_SceneFade>().SetFade(Color.black);
        }


        /// <summary>
        /// Each table is replaced by the array SaveLoadDatabase returns, and the current array is
        /// passed in. Database must be loaded this way before its entries are read.
        /// </summary>
        public static void LoadDatabase()
        {
            Database.WeponDatabase = SaveLoadDatabase.LoadDatabaseInfo(Database.ITEM_ATTRI.WEPON, Database.WeponDatabase);
            Database.BuffDatabase = SaveLoadDatabase.LoadDatabaseInfo(Database.ITEM_ATTRI.BUFF, Database.BuffDatabase);
            Database.ShopDatabase = SaveLoadDatabase.LoadDatabaseShop(Database.ShopDatabase);

        }

        public static int Zanki3D { get => intZanki3D; set => intZanki3D = value; }
        public static int NowShoot3D  {get => intNowShoot3D; set => intNowShoot3D = value; }

        /// <summary>
        /// Keeps a running average of unscaled frame time, moving 10% toward each new sample, and
        /// returns its reciprocal rounded. Example: average 0.02 with a 0.01 frame gives 0.019,
        /// which returns 53. Starting from 0, the early calls read high until the average settles.
        /// </summary>
        public static int DrawFps()
        {

            fDeltaTime += ((Time.unscaledDeltaTime - fDeltaTime) * 0.1f);

            return Mathf.RoundToInt(1f / fDeltaTime);
        }
        public static float BGM_Volume { get => fBgmVolume; set => fBgmVolume = value; }
        public static float SE_Volume { get => fSeVolume; set => fSeVolume = value; }
        public static float BGS_Volume { get => fBgsVolume; set => fBgsVolume = value; }
        public static float VOICE_Volume { get => fVoiceVolume; set => fVoiceVolume = value; }

        /// <summary>
        /// All four volumes start at 0.8 and are only changed through their properties.
        /// </summary>
        private static float fBgmVolume = 0.8f;
        private static float fSeVolume = 0.8f;
        private static float fBgsVolume = 0.8f;
        private static float fVoiceVolume = 0.8f;

        static float fDeltaTime = 0.0f;


        static int intProgressStage = 0;
        static int intProgressSamonStage = 0;
        public static int ProgressSamonStage { get => intProgressSamonStage; set => intProgressSamonStage = value; }
        public static int ProgressStage { get => intProgressStage; set => intProgressStage = value; }
        /// <summary>
        /// Integer division happens before FloorToInt. Example: intGlobalTime 3725 gives GetHour 1,
        /// GetMinute 62 and GetMM 2.
        /// </summary>
        public static int GetMinute { get => Mathf.FloorToInt(intGlobalTime / 60); }
        public static int GetMM { get => Mathf.FloorToInt(intGlobalTime / 60) % 60; }
        public static int GetHour { get => Mathf.FloorToInt(intGlobalTime / 3600); }
        public static int gTime { get => intGlobalTime; set => intGlobalTime = value; }


        public static int Lv { get => intLv; set => intLv = value; }
        public static int ItemMakeCnt { get => intItemMakeCount; set => intItemMakeCount = value; }
        public static int NextExp { get => intNextExp; set => intNextExp = value; }
        public static int Exp { get => intExp; set => intExp = value; }
        public static int Coins { get => intCoins; set => intCoins = value; }
        public static bool AllMagnet { get => isAllMagnet; set => isAllMagnet = value; }
        public static int EnemyDestoroyCount { get => intEnemyDestoroyCount; set => intEnemyDestoroyCount = value; }
        public static int BurretMakeCount { get => intBurretMakeCount; set => intBurretMakeCount = value; }
        public static int BurretActiveCount { get => intBurretActiveCount; set => intBurretActiveCount = value; }
        public static int EnemyActiveCount { get => intEnemyActiveteCount; set => intEnemyActiveteCount = value; }
        public static DIRECTION gPlayerMoveHorizontal { get => enmPlayerMoveHorizontal; set => enmPlayerMoveHorizontal = value; }
        public static DIRECTION gPlayerMoveVertical { get => enmPlayerMoveVertical; set => enmPlayerMoveVertical = value; }


        /// <summary>
        /// Starts at GO, so WaitTime runs freely until some code changes the state.
        /// </summary>
        public static GAME_STATE g_GameState = GAME_STATE.GO;
        static OBJ_STATE enmPlayerState = OBJ_STATE.NORMAL;
        static DIRECTION enmPlayerMoveHorizontal = DIRECTION.NONE;
        static DIRECTION enmPlayerMoveVertical = DIRECTION.NONE;
        public static OBJ_STATE gPlayerState { get => enmPlayerState; set => enmPlayerState = value; }
        public static int MakeCounts { get => intMakeCount; set => intMakeCount = value; }

        /// <summary>
        /// Requires an active object named Canvas; if none exists, Find returns null and reading
        /// transform throws.
        /// </summary>
        public static Transform SerchCanvas()
        {
            return GameObject.Find("Canvas").transform;
        }


        /// <summary>
        /// Counts only frames that pass while the state is GO. For example, WaitTime(4) with 10
        /// paused frames in between ends after 14 or more frames. A value of 0 or less ends at
        /// once.
        /// </summary>
        public static IEnumerator WaitTime(int intWaitTime)
        {
            int i = 0;
            while (i < intWaitTime)
            {
                // Holds the counter while the game is paused or in any other state, so a state
                // stuck outside GO never ends the wait.
                while (g_GameState != GAME_STATE.GO)
                {
                    yield return null;
                }
                yield return null;
                i++;
            }
        }
        /// <summary>
        /// Counts raw frames regardless of g_GameState. For example, 4 ends after exactly 4 yields.
        /// </summary>
        public static IEnumerator WaitTimeStateNonStop(int intWaitTime)
        {
            for (int i = 0; i < intWaitTime; i++)
            {
                yield return null;
            }
        }

    }
}
