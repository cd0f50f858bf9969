/*
 * Base class for 2D survival stage tests. The constructor resets the shared statics, databases and
 * switch table. BuildStage assembles the player, revival screen, camera with four edge generators,
 * weapon and enemy pools, level-up and treasure screens, InitLoad, timer and clear handler, then
 * runs two frames. Subclasses must call BuildStage before using the protected fields, since every
 * one of them except the generator array is assigned there. Contact and Spawn let tests deliver
 * collisions and place pooled enemies the way the engine and generators do.
 */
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
        /// <summary>
        /// Null until BuildStage runs; tblGenerators holds the LEFT, RIGHT, UP and DOWN generators
        /// in that order.
        /// </summary>
        protected Player insPlayer;
        protected AudioMake insAudio;
        protected Camera cam;
        protected EnemyGeneratorParent insGenerators;
        protected readonly ObjPoolGenerator[] tblGenerators = new ObjPoolGenerator[4];
        protected Transform tranCanvas, tranEnemysPool, tranObjPool, tranItemPool;
        protected GameObject objRevival, objTresureUi, objLvUp;
        protected Text txtTimer;

        /// <summary>
        /// The scene defaults to Stage1. These statics outlive each test, so all of the following
        /// are reset here: state GO, counters at zero, the bullet in weapon slot 0, the cure
        /// amulet, the goblin summon and magnet off. Fresh weapon (12), buff (15) and shop (20)
        /// databases are created too.
        /// </summary>
        protected Stage(string sceneName = "Stage1") : base(sceneName)
        {
            Tables();
            Common.g_GameState = Common.GAME_STATE.GO;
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

        /// <summary>武器のプレファブ: 子 0 に絵、当たりのトリガー、必要ならアニメーター</summary>
        static GameObject Weapon<T>(string name, bool isAnimator = false) where T : AttackObjBase
        {
            GameObject obj = PlayerLoop.Prefab(name);
            // Child 0 holds the sprite; weapons that animate pass isAnimator.
            Child<SpriteRenderer>(obj, "Sprite");
            obj.AddComponent<BoxCollider>().isTrigger = true;
            if (isAnimator) obj.AddComponent<Animator>();
            obj.AddComponent<T>();
            return obj;
        }

        static GameObject EnemyPrefab<T>(string name) where T : Enemy
        {
            // Enemy prefabs are tagged Enemy and get a rigidbody and a trigger box.
            GameObject obj = PlayerLoop.Prefab(name);
            obj.tag = "Enemy";
            Child<SpriteRenderer>(obj, "Sprite");
            obj.AddComponent<Rigidbody>();
            obj.AddComponent<BoxCollider>().isTrigger = true;
            obj.AddComponent<T>();
            return obj;
        }

        /// <summary>接触を届ける（エンジンと同じく、両方のコライダーが有効なときだけ両方に送る）</summary>
        protected static void Contact(Component a, Component b, string message = "OnTriggerEnter")
        {
            // Either argument may be a collider or a component whose object has one. If either
            // collider is disabled nothing is sent; otherwise a receives b's collider first, then
            // b receives a's.
            Collider ca = a as Collider ?? a.GetComponent<Collider>(), cb = b as Collider ?? b.GetComponent<Collider>();
            if (!ca.enabled || !cb.enabled) return;
            a.SendMessage(message, cb);
            b.SendMessage(message, ca);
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
            var magnet = Child<BoxCollider>(objPlayer, "Magnet");
            magnet.tag = "PlayerMagnet";
            magnet.isTrigger = true;
            // The magnet box is 4 by 4 across the ground plane, and the buff magic circle is a
            // trigger sphere of radius 5.
            magnet.size = new Vector3(4, 1, 4);
            magnet.gameObject.AddComponent<PlayerMagnetSizeChange>();
            var circle = Child<SphereCollider>(objPlayer, "MagicCircle");
            circle.isTrigger = true;
            circle.radius = 5;
            circle.gameObject.AddComponent<LineRenderer>();
            circle.gameObject.AddComponent<PlayerBuffMagicCircle>();
            objPlayer.AddComponent<Rigidbody>();
            objPlayer.AddComponent<BoxCollider>();
            insPlayer = objPlayer.AddComponent<Player>();
            insPlayer.MaxHp = 100;
            // Move speed 6, with the arrow and the limit checker handed over by field name.
            Set(insPlayer, "fMoveSpeed", 6f);
            Set(insPlayer, "tranDirArrow", objArrow.transform);
            Set(insPlayer, "insLimitChk", limit);

            // 復活画面（閉じている）
            objRevival = Rect("Revival", tranCanvas).gameObject;
            // The revival screen starts inactive and is handed to the player as objReviveScene.
            // Its effect prefab is a trigger sphere with an animated child.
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
            // The camera sits at y 30, z -27.5, tilted 47.5 degrees down. The generators object is
            // put back at the world origin so the side offsets below are world positions.
            objCamera.transform.position = new Vector3(0, 30, -27.5f);
            objCamera.transform.rotation = Quaternion.Euler(47.5f, 0, 0);
            cam = objCamera.AddComponent<Camera>();
            GameObject objGenerators = Child(objCamera, "Generators");
            objGenerators.transform.position = Vector3.zero;
            insGenerators = objGenerators.AddComponent<EnemyGeneratorParent>();
            // With no enemy ids given, slimes and soldiers are used. A null boss is stored as
            // given.
            Set(insGenerators, "lstEnId", new List<Common.CHARACTER_ID>(tblEnemies.Length > 0 ? tblEnemies : new[] { Common.CHARACTER_ID.ENEMY_SLIM, Common.CHARACTER_ID.ENEMY_SOLDER }));
            Set(insGenerators, "intBossEncountTime", intBossMinute);
            Set(insGenerators, "objBossEnemy", objBoss);
            Set(insGenerators, "intEnemyChangeSpn", 1);
            // Left and right sit at x ±40 and are scaled 40 along z; up and down sit at z ±30 and
            // are scaled 60 along x. The i < 2 test picks the tall scale for the first two
            // entries.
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
            // A single creator holds every weapon prefab. Octor reuses BuretAtt, Meteo nests its
            // sprite under an animated Body, and Baria's sprite child gets its own animator.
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

            // 武器・バフの発生元（装備されるまで止まっている）と、装備の表示（装備されたものを動かす）
            foreach (PlayerCreaterBase generator in new PlayerCreaterBase[] {
                objPlayer.AddComponent<PlayerNormalShootGenerator>(), objPlayer.AddComponent<PlayerRotWeponGenerator>(),
                objPlayer.AddComponent<PlayerHomingGenerator>(), objPlayer.AddComponent<PlayerBoomeranGenerator>(),
                objPlayer.AddComponent<PlayerOctorShootGenerator>(), objPlayer.AddComponent<PlayerMeteoGenerator>(),
                objPlayer.AddComponent<PlayerLaserGenerator>(), objPlayer.AddComponent<PlayerFireBootsGenerator>(),
                objPlayer.AddComponent<PlayerBombGenerator>(), objPlayer.AddComponent<PlayerReflectGenerator>(),
                objPlayer.AddComponent<PlayerThanderGeneretor>(), objPlayer.AddComponent<PlayerBarriaGeneretor>(),
                objPlayer.AddComponent<PlayerDeliveryGenerator>() })
            {
                // All thirteen generators share the one creator. The melee creator gets the same
                // wiring and is disabled separately after the loop.
                Set(generator, "insAttackCreater", attack);
                generator.enabled = false;
            }
            var sickle = objPlayer.AddComponent<PlayerInfightAttackCreater>();
            Set(sickle, "insAttackCreater", attack);
            sickle.enabled = false;
            // The delivery generator receives this recovery item prefab, and the item's popup
            // comes from the Resources path UI\\DamegeText.
            GameObject objHeal = PlayerLoop.Prefab("RecoveryItem");
            objHeal.AddComponent<SphereCollider>().isTrigger = true;
            Set(objHeal.AddComponent<ItemCharcterRecovery>(), "preRecovery", Resources.Load<GameObject>("UI\\DamegeText"));
            Set(insPlayer.GetComponent<PlayerDeliveryGenerator>(), "preRecveryItem", objHeal);
            objPlayer.AddComponent<PlayerRegene>();
            var drawWepon = Rect("EquipWepon", tranCanvas).gameObject.AddComponent<UI_DrawEquipWepon>();
            Set(drawWepon, "objTbl", Slots("Wepon"));
            Set(drawWepon, "insPlayer", insPlayer);
            var drawBuff = Rect("EquipBuff", tranCanvas).gameObject.AddComponent<UI_DrawEquipBuff>();
            Set(drawBuff, "objTbl", Slots("Buff"));
            Set(drawBuff, "insPlayer", insPlayer);
            // The level-up screen must exist before PlayerLvup is given it. The treasure screen
            // must exist before the treasure box prefab below takes objTresureUi.
            LvUpScreen();
            Set(objPlayer.AddComponent<PlayerLvup>(), "objLvUp", objLvUp);
            TresureScreen();

            // 敵の置き場（大型は宝箱を落とす）
            var enemies = tranEnemysPool.gameObject.AddComponent<EnemyCreater>();
            // Large enemies carry a treasure box prefab, and that box carries the treasure UI. All
            // four generators share this one enemy creator.
            Set(enemies, "objPreObj", EnemyPrefab<Enemy>("Enemy"));
            GameObject objLarge = EnemyPrefab<LargeEnemy>("LargeEnemy");
            GameObject objTresure = PlayerLoop.Prefab("TresureBox");
            objTresure.AddComponent<BoxCollider>().isTrigger = true;
            Set(objTresure.AddComponent<ItemTresureBox>(), "preLvUpObj", objTresureUi);
            Set(objLarge.GetComponent<LargeEnemy>(), "preTresure", objTresure);
            Set(enemies, "objPreRargeObj", objLarge);
            foreach (ObjPoolGenerator generator in tblGenerators) Set(generator, "insEnemyCreater", enemies);

            // The timer is tied to the generator parent. The clear handler uses progress 2 and
            // sends the game to InterMission. Two frames then let all the new components start.
            new GameObject("InitLoad").AddComponent<InitLoad>();
            var timer = Rect("Timer", tranCanvas).gameObject.AddComponent<UI_TimerCount>();
            txtTimer = timer.gameObject.AddComponent<Text>();
            Set(timer, "insEnemyGeneretorParent", insGenerators);
            var clear = new GameObject("ClearDoc").AddComponent<SuviverClearDoc>();
            Set(clear, "intProgressMath", 2);
            Set(clear, "strNextSceneName", "InterMission");
            PlayerLoop.Run(2);
        }

        /// <summary>装備の 6 枠（子 0 にアイコン、子 1 にレベル）</summary>
        GameObject[] Slots(string name)
        {
            // Six slots named name0 to name5, each with Icon at child 0 and Lv at child 1.
            var slots = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                slots[i] = Rect(name + i, tranCanvas).gameObject;
                Rect("Icon", slots[i].transform).gameObject.AddComponent<Image>();
                Rect("Lv", slots[i].transform).gameObject.AddComponent<Text>();
            }
            return slots;
        }

        /// <summary>レベルアップ画面（閉じている）: 窓/並び/候補 4 つ、リロールとスキップ、カーソル</summary>
        void LvUpScreen()
        {
            // The screen starts inactive. Four item rows sit at y 200, 100, 0 and -100, with
            // reroll at (-100, -300) and skip at (100, -300). The cursor targets run items 0 to 3,
            // then reroll, then skip.
            objLvUp = Rect("LvUp", tranCanvas).gameObject;
            objLvUp.SetActive(false);
            var lvUp = objLvUp.AddComponent<UI_LvUp>();
            var cursol = objLvUp.AddComponent<UI_LvUpCursolMove>();
            Transform group = Rect("Group", Rect("Window", objLvUp.transform));
            var targets = new RectTransform[6];
            for (int i = 0; i < 4; i++)
            {
                targets[i] = Rect("Item" + i, group, 0, 200 - 100 * i);
                var item = targets[i].gameObject.AddComponent<UI_LvUpItemSet>();
                // Each row's four texts and its icon are set by field name.
                foreach (string field in new[] { "txtItemName", "txtLv", "txtNew", "txtComent" }) Set(item, field, Rect(field, targets[i]).gameObject.AddComponent<Text>());
                Set(item, "imgItemIcon", Rect("Icon", targets[i]).gameObject.AddComponent<Image>());
            }
            targets[4] = Rect("Reroll", objLvUp.transform, -100, -300);
            Rect("Text", targets[4]).gameObject.AddComponent<Text>();
            Set(targets[4].gameObject.AddComponent<UI_ReloreSelect>(), "objTarget", objLvUp);
            targets[5] = Rect("Skip", objLvUp.transform, 100, -300);
            Set(targets[5].gameObject.AddComponent<UI_LvUpQuit>(), "objTarget", objLvUp);
            RectTransform rectCursol = Rect("Cursol", objLvUp.transform);
            Rect("Arrow", rectCursol);
            Set(lvUp, "ItemGroupParent", group.gameObject);
            Set(cursol, "TranTblCursol", targets);
            Set(cursol, "tranCursolParent", rectCursol);
        }

        /// <summary>宝箱を開く画面のプレファブ: 箱の置き場、OK、メッセージ 3 つ、コイン、紙吹雪、箱（中身のプレファブ付き）</summary>
        void TresureScreen()
        {
            // Built as a prefab with three tip messages. The coin and confetti parts start
            // inactive.
            objTresureUi = PlayerLoop.Prefab("TresureGet");
            objTresureUi.AddComponent<RectTransform>();
            objTresureUi.AddComponent<Animator>();
            var proc = objTresureUi.AddComponent<UI_TresureGetProc>();
            Rect("Window", objTresureUi.transform);
            RectTransform open = Rect("Open", objTresureUi.transform);
            Rect("Text", open).gameObject.AddComponent<Text>();
            var msgs = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                msgs[i] = Rect("Msg" + i, objTresureUi.transform).gameObject;
                var tips = msgs[i].AddComponent<UI_TresureTips>();
                Set(tips, "txtItemName", Rect("Name", msgs[i].transform).gameObject.AddComponent<Text>());
                Set(tips, "txtItemHint", Rect("Hint", msgs[i].transform).gameObject.AddComponent<Text>());
            }
            RectTransform coins = Rect("Coins", objTresureUi.transform);
            Rect("Text", coins).gameObject.AddComponent<Text>();
            coins.gameObject.SetActive(false);
            RectTransform kami = Rect("Kamifubuku", objTresureUi.transform);
            kami.gameObject.SetActive(false);

            // The box prefab holds the item prefab it shows, and its coin effect and sparkle also
            // start inactive.
            GameObject objItem = PlayerLoop.Prefab("TresureItem");
            var item = objItem.AddComponent<UI_TresureItem>();
            Set(item, "txtLv", objItem.AddComponent<Text>());
            Set(item, "imgItem", Rect("Icon", objItem.transform).gameObject.AddComponent<Image>());
            GameObject objBox = PlayerLoop.Prefab("UiTresureBox");
            var box = objBox.AddComponent<UI_TresureBox>();
            RectTransform chest = Rect("Chest", objBox.transform);
            chest.gameObject.AddComponent<Image>();
            Rect("Lid", chest);
            Rect("Effect", chest);
            RectTransform coinEffect = Rect("CoinEffect", objBox.transform), kirakira = Rect("Kirakira", objBox.transform);
            coinEffect.gameObject.SetActive(false);
            kirakira.gameObject.SetActive(false);
            Set(box, "preGetItem", objItem);
            Set(box, "objCoinEffect", coinEffect.gameObject);
            Set(box, "objKirakira", kirakira.gameObject);

            Set(proc, "objOpenWindow", open.gameObject);
            Set(proc, "objTregereMsg", msgs);
            Set(proc, "objCoinsTresure", coins.gameObject);
            Set(proc, "objKamifubuku", kami.gameObject);
            Set(proc, "preTresureBox", objBox);
        }

        /// <summary>プールの敵を一体出す（ジェネレーターと同じ手順）</summary>
        protected Enemy Spawn(Vector3 position, Common.CHARACTER_ID enmId = Common.CHARACTER_ID.ENEMY_SLIM)
        {
            // Takes an object from the pool and sets its id and position before activating it, so
            // anything run on activation sees the right values. The id defaults to slime.
            GameObject obj = tranEnemysPool.GetComponent<EnemyCreater>().EnemyTransfar();
            var enemy = obj.GetComponent<Enemy>();
            enemy.setCharId = enmId;
            obj.transform.position = position;
            obj.SetActive(true);
            return enemy;
        }
    }
}
