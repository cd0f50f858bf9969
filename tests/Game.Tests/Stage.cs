using System.Collections.Generic;
using Assets.EnemyGenerator;
using Assets.script;
using Assets.script.AttackObj;
using Assets.script.Audio;
using Assets.script.CameraCtrl;
using Assets.script.DocMain;
using Assets.script.Enemy_Character;
using Assets.script.EnemyGenerator;
using Assets.script.Item_Character;
using Assets.script.Player_Character;
using Assets.script.Shop;
using Assets.script.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>
    /// 2D サバイバルステージのシーン（ホストの役）: "Player"、AudioMake と CameraChaice を持つメインカメラと
    /// その下の 4 つのジェネレーター、"Canvas"、"ObjPool"（武器）、"EnemysPool"（敵）、"ItemPool"、InitLoad、タイマー、クリア。
    /// </summary>
    public abstract class Stage : Host
    {
        protected Player insPlayer;
        protected AudioMake insAudio;
        protected Camera cam;
        protected EnemyGeneratorParent insGenerators;
        protected readonly ObjPoolGenerator[] tblGenerators = new ObjPoolGenerator[4];
        protected Transform tranCanvas, tranEnemysPool, tranObjPool, tranItemPool;
        protected GameObject objRevival, objTresureUi;
        protected Text txtTimer;

        protected Stage(string sceneName = "Stage1") : base(sceneName)
        {
            Tables();
            Common.g_GameState = Common.GAME_STATE.GO;
            Common.gPlayerState = Common.OBJ_STATE.NORMAL;
            Common.gTime = 0;
            Common.Coins = Common.EnemyDestoroyCount = Common.EnemyActiveCount = 0;
            Common.intRezarecCount = 0;
            Common.ProgressStage = Common.ProgressSamonStage = 0;
            Common.equipWepon[0] = (int)ItemLv.WEPON_ID.BURET;
            Common.EquipAmuret = Common.SELECT_AMURET.CURE;
            Common.EquipSamon = Common.SELECT_SAMON.GOBLIN;
            Common.AllMagnet = false;
            ShopCommon.ShopDetail = new int[(int)ShopCommon.SHOP_BUFF.MAX];
            Database.WeponDatabase = new DatabaseItem[12];
            Database.BuffDatabase = new DatabaseItem[15];
            Database.ShopDatabase = new DatabaseShopItem[20];
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
        }

        protected static GameObject Child(GameObject parent, string name)
        {
            var obj = new GameObject(name);
            obj.transform.SetParent(parent.transform, false);
            return obj;
        }

        protected static T Child<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();

        /// <summary>武器のプレファブ: 子 0 に絵、当たりのトリガー、必要ならアニメーター</summary>
        static GameObject Weapon<T>(string name, bool isAnimator = false) where T : AttackObjBase
        {
            GameObject obj = PlayerLoop.Prefab(name);
            Child<SpriteRenderer>(obj, "Sprite");
            obj.AddComponent<BoxCollider>().isTrigger = true;
            if (isAnimator) obj.AddComponent<Animator>();
            obj.AddComponent<T>();
            return obj;
        }

        static GameObject EnemyPrefab<T>(string name) where T : Enemy
        {
            GameObject obj = PlayerLoop.Prefab(name);
            obj.tag = "Enemy";
            Child<SpriteRenderer>(obj, "Sprite");
            obj.AddComponent<Rigidbody>();
            obj.AddComponent<BoxCollider>().isTrigger = true;
            obj.AddComponent<T>();
            return obj;
        }

        /// <summary>接触を届ける（エンジンが両方に送るのと同じ）</summary>
        protected static void Contact(Component a, Component b, string message = "OnTriggerEnter")
        {
            a.SendMessage(message, b.GetComponent<Collider>());
            b.SendMessage(message, a.GetComponent<Collider>());
        }

        /// <summary>ステージを組んでフレームを回し始める。intBossMinute の時刻にボス（なければ時間切れでクリア）</summary>
        protected void BuildStage(int intBossMinute = 10, GameObject objBoss = null, params Common.CHARACTER_ID[] tblEnemies)
        {
            tranCanvas = Canvas();
            tranObjPool = new GameObject("ObjPool").transform;
            tranEnemysPool = new GameObject("EnemysPool").transform;
            tranItemPool = new GameObject("ItemPool").transform;

            // プレイヤー: 子 0 に絵、向きの矢印、移動制限、敵との当たり、マグネット
            var objPlayer = new GameObject("Player") { tag = "Player" };
            Child<SpriteRenderer>(objPlayer, "Sprite");
            GameObject objArrow = Child(objPlayer, "Arrow");
            var limit = Child<PlayerLimitChk>(objPlayer, "Limit");
            var hit = Child<BoxCollider>(objPlayer, "DamegeCollider");
            hit.isTrigger = true;
            hit.gameObject.AddComponent<PlayerDamegeCollider>();
            Child<SphereCollider>(objPlayer, "Magnet").tag = "PlayerMagnet";
            objPlayer.AddComponent<Rigidbody>();
            objPlayer.AddComponent<BoxCollider>();
            insPlayer = objPlayer.AddComponent<Player>();
            insPlayer.MaxHp = 100;
            Set(insPlayer, "fMoveSpeed", 6f);
            Set(insPlayer, "tranDirArrow", objArrow.transform);
            Set(insPlayer, "insLimitChk", limit);

            // 復活画面（閉じている）
            objRevival = Rect("Revival", tranCanvas).gameObject;
            objRevival.SetActive(false);
            objRevival.AddComponent<Animator>();
            var revival = objRevival.AddComponent<UI_Revival>();
            Set(revival, "txtRestart", Rect("Text", objRevival.transform).gameObject.AddComponent<Text>());
            Set(revival, "insPlayer", insPlayer);
            GameObject objRevive = PlayerLoop.Prefab("ReviveEffect");
            objRevive.AddComponent<SphereCollider>().isTrigger = true;
            Child<Animator>(objRevive, "Effect");
            objRevive.AddComponent<ReviveAtt>();
            Set(revival, "objRevivalEffect", objRevive);
            Set(insPlayer, "objReviveScene", objRevival);

            // メインカメラとジェネレーター（LEFT, RIGHT, TOP, BOTTOM）
            var objCamera = new GameObject("Main Camera") { tag = "MainCamera" };
            objCamera.transform.position = new Vector3(0, 30, -27.5f);
            cam = objCamera.AddComponent<Camera>();
            GameObject objGenerators = Child(objCamera, "Generators");
            objGenerators.transform.position = Vector3.zero;
            insGenerators = objGenerators.AddComponent<EnemyGeneratorParent>();
            Set(insGenerators, "lstEnId", new List<Common.CHARACTER_ID>(tblEnemies.Length > 0 ? tblEnemies : new[] { Common.CHARACTER_ID.ENEMY_SLIM, Common.CHARACTER_ID.ENEMY_SOLDER }));
            Set(insGenerators, "intBossEncountTime", intBossMinute);
            Set(insGenerators, "objBossEnemy", objBoss);
            Set(insGenerators, "intEnemyChangeSpn", 1);
            var sides = new[] { (Common.DIRECTION.LEFT, -40f, 0f), (Common.DIRECTION.RIGHT, 40f, 0f), (Common.DIRECTION.UP, 0f, 30f), (Common.DIRECTION.DOWN, 0f, -30f) };
            for (int i = 0; i < 4; i++)
            {
                GameObject objSide = Child(objGenerators, sides[i].Item1.ToString());
                objSide.transform.position = new Vector3(sides[i].Item2, 0, sides[i].Item3);
                objSide.transform.localScale = i < 2 ? new Vector3(1, 1, 40) : new Vector3(60, 1, 1);
                tblGenerators[i] = objSide.AddComponent<ObjPoolGenerator>();
                Set(tblGenerators[i], "enmGeneretorPos", sides[i].Item1);
            }
            insAudio = objCamera.AddComponent<AudioMake>();
            objCamera.AddComponent<CameraChaice>();

            // 武器の置き場
            var attack = tranObjPool.gameObject.AddComponent<AttackObjCreater>();
            Set(attack, "objBuret", Weapon<BuretAtt>("Buret"));
            Set(attack, "objInfightWepon", Weapon<InfightAtt>("Infight", true));
            Set(attack, "objRotWepon", Weapon<WipsAtt>("Wips"));
            Set(attack, "objHomingWepon", Weapon<HomingAtt>("Homing"));
            Set(attack, "objBomeranWepon", Weapon<BomeranAtt>("Bomeran"));
            Set(attack, "objOctWepon", Weapon<BuretAtt>("Octor"));
            GameObject objMeteo = Weapon<MeteoAtt>("Meteo");
            Child<SpriteRenderer>(Child<Animator>(objMeteo, "Body").gameObject, "Sprite");
            Set(attack, "objMeteoWepon", objMeteo);
            Set(attack, "objLaserWepon", Weapon<LaserAtt>("Laser", true));
            Set(attack, "objFireBootsWepon", Weapon<FireRunAtt>("FireRun"));
            Set(attack, "objBombWepon", Weapon<BomAtt>("Bomb", true));
            Set(attack, "objReflectWepon", Weapon<RefAtt>("Reflect"));
            Set(attack, "objThanderWepon", Weapon<ThanderAtt>("Thander", true));
            GameObject objBaria = Weapon<BariaAtt>("Baria");
            objBaria.transform.GetChild(0).gameObject.AddComponent<Animator>();
            Set(attack, "objPreBaria", objBaria);

            // 敵の置き場（大型は宝箱を落とす）
            var enemies = tranEnemysPool.gameObject.AddComponent<EnemyCreater>();
            Set(enemies, "objPreObj", EnemyPrefab<Enemy>("Enemy"));
            GameObject objLarge = EnemyPrefab<LargeEnemy>("LargeEnemy");
            GameObject objTresure = PlayerLoop.Prefab("TresureBox");
            objTresure.AddComponent<BoxCollider>().isTrigger = true;
            Set(objTresure.AddComponent<ItemTresureBox>(), "preLvUpObj", objTresureUi);
            Set(objLarge.GetComponent<LargeEnemy>(), "preTresure", objTresure);
            Set(enemies, "objPreRargeObj", objLarge);
            foreach (ObjPoolGenerator generator in tblGenerators) Set(generator, "insEnemyCreater", enemies);

            new GameObject("InitLoad").AddComponent<InitLoad>();
            var timer = Rect("Timer", tranCanvas).gameObject.AddComponent<UI_TimerCount>();
            txtTimer = timer.gameObject.AddComponent<Text>();
            Set(timer, "insEnemyGeneretorParent", insGenerators);
            var clear = new GameObject("ClearDoc").AddComponent<SuviverClearDoc>();
            Set(clear, "intProgressMath", 2);
            Set(clear, "strNextSceneName", "InterMission");
            PlayerLoop.Run(2);
        }

        /// <summary>プールの敵を一体出す（ジェネレーターと同じ手順）</summary>
        protected Enemy Spawn(Vector3 position, Common.CHARACTER_ID enmId = Common.CHARACTER_ID.ENEMY_SLIM)
        {
            GameObject obj = tranEnemysPool.GetComponent<EnemyCreater>().EnemyTransfar();
            var enemy = obj.GetComponent<Enemy>();
            enemy.setCharId = enmId;
            obj.transform.position = position;
            obj.SetActive(true);
            return enemy;
        }
    }
}
