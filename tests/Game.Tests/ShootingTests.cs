/*
 * Drives the 3D shooting stage frame by frame. Scene3D builds a scrolling camera that carries the
 * player parent, the enemy area and the lives display. Enemy and Boss place targets ahead of the
 * camera with their sprites hidden. ShootAt delivers player hits by sending OnTriggerEnter
 * straight to a target. The constructor resets the static game state that all tests share; each
 * test then builds its scene, steps frames through PlayerLoop, and checks position, HP, lives,
 * music, saved progress and scene changes.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.script;
using Assets.script._3DEnemy_Character;
using Assets.script._3DPlayer_Character;
using Assets.script.Audio;
using Assets.script.CameraCtrl;
using Assets.script.Shop;
using Assets.script.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>3D シューティング: S1 プレイヤー、S2 敵、S3 ボス</summary>
    public class ShootingTests : Host
    {
        /// <summary>
        /// These statics outlive a test. NowShoot3D must start at zero or the four-shot count would
        /// be off, and the shop database gets 20 default items.
        /// </summary>
        public ShootingTests() : base("Samon1")
        {
            Common.g_GameState = Common.GAME_STATE.GO;
            Common.NowShoot3D = 0;
            Common.ProgressSamonStage = 0;
            ShopCommon.ShopDetail = new int[(int)ShopCommon.SHOP_BUFF.MAX];
            Database.ShopDatabase = new DatabaseShopItem[20];
            for (int i = 0; i < 20; i++) Database.ShopDatabase[i] = DatabaseShopItem.DefaultSet();
        }

        GameObject objCamera, objEnemyArea, objZanki;
        Transform tranParent;
        Player3D insPlayer;
        Text txtZanki;

        /// <summary>
        /// A shot prefab with the given tag, an AudioSource, a trigger box and the shot component
        /// T. The tag tells player shots (PlayerTama) from enemy shots (EnemyTama).
        /// </summary>
        static GameObject Shot<T>(string name, string tag) where T : MonoBehaviour
        {
            GameObject obj = PlayerLoop.Prefab(name);
            obj.tag = tag;
            obj.AddComponent<AudioSource>();
            obj.AddComponent<BoxCollider>().isTrigger = true;
            obj.AddComponent<T>();
            return obj;
        }

        /// <summary>シューティングのシーン: スクロールするカメラの下に PlayerParent と EnemyArea、残機の表示</summary>
        void Scene3D(float fCameraLimit = 1000)
        {
            objCamera = MainCamera();
            // The value given here is the camera's scroll limit. The first test passes 2 so the
            // camera halts within its frames, and the dragon test passes 0.
            Set(objCamera.AddComponent<CameraScrool3d>(), "CameraMoveLimit", fCameraLimit);
            Transform canvas = Canvas();
            tranParent = Child(objCamera, "PlayerParent").transform;
            // The player parent sits 10 units ahead of the camera along z, which is where ShootAt
            // places cloned shots.
            tranParent.localPosition = new Vector3(0, 0, 10);
            objEnemyArea = Child(objCamera, "EnemyArea");
            GameObject objPlayer = Child(tranParent.gameObject, "Player");
            objPlayer.tag = "Player";
            Child(objPlayer, "Sprite").AddComponent<SpriteRenderer>();
            objPlayer.AddComponent<Rigidbody>();
            objPlayer.AddComponent<BoxCollider>().isTrigger = true;
            objPlayer.AddComponent<Animator>();
            insPlayer = objPlayer.AddComponent<Player3D>();
            insPlayer.MaxHp = 100;
            // The player's serialized fields are filled by name: shadow, shot prefab, HP slider,
            // two sets of four down sprites and one damage voice.
            Set(insPlayer, "tranShdow", Child(tranParent.gameObject, "Shadow").transform);
            Set(insPlayer, "objPreAttack", Shot<Player3DAttack>("Shot", "PlayerTama"));
            Set(insPlayer, "objSlider", Child(objPlayer, "Slider"));
            Set(insPlayer, "tblDownSprite", new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() });
            Set(insPlayer, "tblDownSpriteNormal", new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() });
            Set(insPlayer, "lstDamegeVoice", new List<AudioClip> { new AudioClip() });

            // Lives text and icon group; the revival test expects the text to read "5" at the
            // start.
            txtZanki = Rect("Zanki", canvas).gameObject.AddComponent<Text>();
            txtZanki.gameObject.AddComponent<UI_ZankiDraw>();
            objZanki = Rect("ZankiIcon", canvas).gameObject;
            Set(Rect("ZankiGroup", canvas).gameObject.AddComponent<UI_ZankiVisible>(), "lstZankiObj", new List<GameObject> { objZanki });
            // Two frames let the new components run their first updates before the test acts.
            PlayerLoop.Run(2);
        }

        /// <summary>前方に置く敵（まだ画面に入っていない）</summary>
        T Enemy<T>(float fZ, int intHp, GameObject objShot = null) where T : Enemy3D_base
        {
            // The enemy starts under a Field object rather than EnemyArea, with its sprite
            // invisible. The enemy test makes the sprite visible to see it move under EnemyArea.
            var obj = new GameObject(typeof(T).Name) { tag = "Enemy" };
            obj.transform.SetParent((GameObject.Find("Field") ?? new GameObject("Field")).transform);
            obj.transform.position = new Vector3(0, 0, fZ);
            GameObject objSprite = Child(obj, "Sprite");
            objSprite.AddComponent<SpriteRenderer>().isVisible = false;
            objSprite.AddComponent<Animator>();
            obj.AddComponent<BoxCollider>().isTrigger = true;
            obj.AddComponent<Rigidbody>();
            var enemy = obj.AddComponent<T>();
            enemy.MaxHp = intHp;
            Set(enemy, "srndShadow", Child(obj, "Shadow").AddComponent<SpriteRenderer>());
            // Uses the given shot prefab or builds an enemy shot. The defeat prefab set below is
            // what the enemy test later finds as "Defauted(Clone)".
            Set(enemy, "objPreShoot", objShot ?? Shot<Enemy3DAttack>("EnemyShot", "EnemyTama"));
            GameObject objDefauted = PlayerLoop.Prefab("Defauted");
            objDefauted.AddComponent<Animator>();
            objDefauted.AddComponent<EnemyDefauted>();
            Set(enemy, "objPreDefauted", objDefauted);
            return enemy;
        }

        /// <summary>自機の弾を当てる（弾の置き場から一つ出して接触を届ける）</summary>
        void ShootAt(Component target)
        {
            // Clones the player's own shot prefab under the player parent and hands its collider
            // to the target as a trigger entry. Twelve frames then let the hit resolve. Each call
            // is one hit, so three calls finish a 3 HP enemy and forty calls a 40 HP boss.
            GameObject shot = Object.Instantiate(Get<GameObject>(insPlayer, "objPreAttack"), tranParent);
            target.SendMessage("OnTriggerEnter", shot.GetComponent<Collider>());
            PlayerLoop.Run(12);
        }

        [Fact]
        public void Player3D_MovesWithinItsLimits_ShootsAtMostFour_AndTheCameraScrollsToItsLimit()
        {
            Scene3D(2);
            Input.SetAxis("Horizontal", 1);
            Input.SetAxis("Vertical", 1);
            PlayerLoop.Run(10);
            // With both axes held at 1 for 10 frames, the player must end at x 0.54 and y -0.29.
            Assert.Equal((0.54f, -0.29f), (insPlayer.transform.localPosition.x, insPlayer.transform.localPosition.y));
            Input.SetButton("Fire1", true);
            PlayerLoop.Run(60);
            // Sixty frames of held fire leave exactly four player shots alive, and NowShoot3D
            // matches that count.
            Assert.Equal(4, Common.NowShoot3D);
            Assert.Equal(4, tranParent.GetComponentsInChildren<Player3DAttack>().Length);
            // After one shot is destroyed and 8 more frames run with fire still held, the count is
            // back at four.
            Object.Destroy(tranParent.GetComponentInChildren<Player3DAttack>().gameObject);
            PlayerLoop.Run(8);
            Assert.Equal(4, Common.NowShoot3D);
            Input.SetButton("Fire1", false);

            // Once fire is released, the camera's z has passed 2 after 30 frames and stays the
            // same for 30 more, so the scroll has stopped.
            PlayerLoop.Run(30);
            float fStop = objCamera.transform.position.z;
            Assert.True(fStop > 2);
            PlayerLoop.Run(30);
            Assert.Equal(fStop, objCamera.transform.position.z);
        }

        [Fact]
        public void Player3D_HitsTakeHp_ALostLifeRevives_AndTheLastOneLeavesForInterMission()
        {
            Scene3D();
            Assert.Equal("5", txtZanki.text);
            Assert.True(objZanki.activeSelf);
            GameObject tama = Object.Instantiate(Shot<Enemy3DAttack>("EnemyShot", "EnemyTama"));
            // An enemy shot with power 30 takes the player from 100 HP to 70.
            tama.GetComponent<Enemy3DAttack>().SetPow = 30;
            insPlayer.SendMessage("OnTriggerEnter", tama.GetComponent<Collider>());
            Assert.Equal(70, insPlayer.NowHp);

            PlayerLoop.Run(20);
            float fZ = insPlayer.transform.localPosition.z;
            // A trigger collider tagged "Strcture" puts the player into DEFAUTED one frame later.
            var wall = new GameObject("Wall") { tag = "Strcture" }.AddComponent<BoxCollider>();
            insPlayer.SendMessage("OnTriggerEnter", wall);
            PlayerLoop.Frame();
            Assert.Equal(Common.OBJ_STATE.DEFAUTED, Common.gPlayerState);
            // Reviving costs a life (5 to 4), refills HP to MaxHp and sets Imotal. The lives text
            // shows the new count a frame later.
            Assert.True(PlayerLoop.RunUntil(() => Common.Zanki3D == 4, 200));
            Assert.True(PlayerLoop.RunUntil(() => Common.gPlayerState == Common.OBJ_STATE.NORMAL, 60));
            Assert.Equal(100, insPlayer.NowHp);
            Assert.True(insPlayer.Imotal);
            PlayerLoop.Frame();
            Assert.Equal("4", txtZanki.text);

            Assert.True(PlayerLoop.RunUntil(() => !insPlayer.Imotal, 200));

            // 地面から離れて落ちたやられは、後ろから元の位置へ戻る
            insPlayer.SendMessage("OnTriggerEnter", wall);
            var ground = new GameObject("Ground") { tag = "Ground" }.AddComponent<BoxCollider>();
            // Leaving the ground before the wall hit makes this defeat a fall. The player is
            // placed 1 unit down at its saved z, and after revival it must be back at that z to
            // one decimal place.
            insPlayer.SendMessage("OnTriggerExit", ground);
            PlayerLoop.Run(25);
            insPlayer.transform.localPosition = new Vector3(0, -1, fZ);
            Assert.True(PlayerLoop.RunUntil(() => Common.Zanki3D == 3, 400));
            Assert.True(PlayerLoop.RunUntil(() => Common.gPlayerState == Common.OBJ_STATE.NORMAL, 100));
            PlayerLoop.Run(60);
            Assert.Equal(fZ, insPlayer.transform.localPosition.z, 1);
            Assert.True(PlayerLoop.RunUntil(() => !insPlayer.Imotal, 200));
            // Back on the ground with no lives left, a wall hit must end the stage and change the
            // scene to InterMission.
            insPlayer.SendMessage("OnTriggerEnter", ground);
            Common.Zanki3D = 0;
            insPlayer.SendMessage("OnTriggerEnter", wall);
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "InterMission", 300));

            // 次のシューティングステージは止まらずに始まる
            PlayerLoop.Reset("Samon1");
            // The loss changed the state, so GO is set again before the new scene. After 10 frames
            // the camera must already have moved forward.
            Common.g_GameState = Common.GAME_STATE.GO;
            Scene3D();
            PlayerLoop.Run(10);
            Assert.True(objCamera.transform.position.z > 0);
        }

        [Fact]
        public void Enemies3D_JoinWhenSeen_Shoot_TakeShots_AndLeaveWhenGone()
        {
            Scene3D();
            // Placed 30 units ahead with 3 HP. While its sprite is hidden it stays outside
            // EnemyArea.
            var enemy = Enemy<Enemy3D_1>(30, 3);
            PlayerLoop.Run(5);
            Assert.NotSame(objEnemyArea.transform, enemy.transform.parent);
            enemy.GetComponentInChildren<SpriteRenderer>().isVisible = true;
            PlayerLoop.Frame();
            Assert.Same(objEnemyArea.transform, enemy.transform.parent);
            // Allows up to 400 frames for the seen enemy to put a shot into EnemyArea.
            Assert.True(PlayerLoop.RunUntil(() => objEnemyArea.GetComponentInChildren<Enemy3DAttack>() != null, 400));

            for (int i = 0; i < 3; i++) ShootAt(enemy);
            // A destroyed Unity object compares as false, so this checks that three hits removed
            // the enemy and left its defeat effect.
            Assert.False(enemy);
            Assert.NotNull(GameObject.Find("Defauted(Clone)"));

            var runner = Enemy<Enemy3D_1>(30, 3);
            runner.GetComponentInChildren<SpriteRenderer>().isVisible = true;
            // The second enemy is seen and left alone until its isDelOk flag turns true. Hiding it
            // after that removes it within two frames.
            Assert.True(PlayerLoop.RunUntil(() => Get<bool>(runner, "isDelOk"), 600));
            runner.GetComponentInChildren<SpriteRenderer>().isVisible = false;
            PlayerLoop.Run(2);
            Assert.False(runner);

            // A homing shot starts 5, 3 and 30 units off the player parent and must close more
            // than 4 units of distance in 30 frames.
            var homing = Object.Instantiate(Shot<Enemy3DAttackHoming>("Homing", "EnemyTama"));
            homing.transform.position = tranParent.position + new Vector3(5, 3, 30);
            float fStart = Vector3.Distance(homing.transform.position, tranParent.position);
            PlayerLoop.Run(30);
            Assert.True(Vector3.Distance(homing.transform.position, tranParent.position) < fStart - 4);
        }

        /// <summary>ボスのプレハブ相当: 子 0 に絵とアニメーター、HP のスライダー、出現 UI、ボス曲、次のシーン</summary>
        T Boss<T>(float fZ, Slider slider, AudioClip adcBgm) where T : Enemy3DBoss
        {
            // Bosses get 40 HP, so one hit puts the bar at 39/40. Their encounter UI starts
            // inactive, and they lead to Ending with summon progress 2.
            T boss = Enemy<T>(fZ, 40);
            Set(boss, "targetSlider", slider.gameObject);
            Set(boss, "objEncountEffect", Rect("Encount", GameObject.Find("Canvas").transform).gameObject);
            GameObject.Find("Encount").SetActive(false);
            Set(boss, "adcBossBgmLoop", adcBgm);
            Set(boss, "strNextSceneName", "Ending");
            Set(boss, "intSamonProgress", 2);
            var hp = slider.gameObject.AddComponent<UI_BossHp>();
            Set(hp, "creChar", boss);
            return boss;
        }

        [Fact]
        public void Boss3D_StartsItsUiAndMusicWhenNear_ItsHpBarFollowsHits_AndItsDefeatIsSavedAndMovesOn()
        {
            Scene3D();
            RectTransform rect = Rect("BossHp", GameObject.Find("Canvas").transform);
            Slider slider = rect.gameObject.AddComponent<Slider>();
            // The HP bar starts hidden and must show once the boss is seen.
            rect.gameObject.SetActive(false);
            var adcBgm = new AudioClip();
            Enemy3DBoss boss = Boss<Enemy3DBoss>(60, slider, adcBgm);
            PlayerLoop.Frame();
            // GameObject.Find only returns active objects, so this checks that the encounter UI
            // turned on. Within 130 frames the camera must play the boss clip as its first
            // AudioSource.
            Assert.True(GameObject.Find("Encount") != null);
            Assert.True(PlayerLoop.RunUntil(() => objCamera.GetComponent<AudioMake>().isPlayBgm(), 130));
            Assert.Same(adcBgm, objCamera.GetComponentsInChildren<AudioSource>()[0].clip);

            boss.GetComponentInChildren<SpriteRenderer>().isVisible = true;
            PlayerLoop.Run(3);
            Assert.True(rect.gameObject.activeSelf);
            ShootAt(boss);
            // One hit of 40 HP leaves the slider at 0.975.
            Assert.Equal(39f / 40f, slider.value, 3);
            for (int i = 0; i < 39; i++) ShootAt(boss);
            // The last hit switches to EVENT, and STAGE_CLEAR follows. The in-memory progress is
            // zeroed before loading, so the 2 seen afterwards comes from the save.
            Assert.Equal(Common.GAME_STATE.EVENT, Common.g_GameState);
            Assert.True(PlayerLoop.RunUntil(() => Common.g_GameState == Common.GAME_STATE.STAGE_CLEAR, 500));
            Common.ProgressSamonStage = 0;
            GameDataSaveLoad.SamonProgressLoad();
            Assert.Equal(2, Common.ProgressSamonStage);
            PlayerLoop.Run(2);
            Assert.NotNull(GameObject.Find("UI_Clear(Clone)"));
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Ending", 260));
        }

        [Fact]
        public void Boss3DDragon_TheFirstChargeAfterCirclingFiresItsWholeVolley()
        {
            // Limit 0 keeps the camera still. The circle centre is the boss's start, and speed 10
            // shortens the wait for PATTEN_3.
            Scene3D(0);
            Slider slider = Rect("BossHp", GameObject.Find("Canvas").transform).gameObject.AddComponent<Slider>();
            var boss = Boss<Enemy3DBoss_Dragon>(20, slider, new AudioClip());
            boss.Vec3Center = boss.transform.position;
            boss.speed = 10;
            Set(boss, "ObjPreStreatShot", Shot<Enemy3DAttack>("Streat", "EnemyTama"));
            boss.GetComponentInChildren<SpriteRenderer>().isVisible = true;
            Assert.True(PlayerLoop.RunUntil(() => Get<object>(boss, "enmMovePtn").ToString() == "PATTEN_3", 30000));
            // Records the charge counter once pattern 3 begins, waits for it to drop, and expects
            // three straight-shot clones beside the boss.
            int intCharges = Get<int>(boss, "intChaseAttackCnt");
            Assert.True(PlayerLoop.RunUntil(() => Get<int>(boss, "intChaseAttackCnt") < intCharges, 600));
            Assert.Equal(3, Children(boss.transform.parent).Count(t => t.name == "Streat(Clone)"));
        }

        [Fact]
        public void Boss3DKinds_DragonOgreAndGoblin_FightAndAreDefeated()
        {
            // Each kind gets a reset loop and fresh statics, because the previous pass ended in
            // Ending with progress 2. The Ogre alone gets no straight-shot prefab. After 120
            // frames its HP bar must show, forty hits must defeat it, and Ending must follow with
            // progress 2.
            foreach (string kind in new[] { "Dragon", "Ogre", "Goblin" })
            {
                PlayerLoop.Reset("Samon1");
                Common.g_GameState = Common.GAME_STATE.GO;
                Common.ProgressSamonStage = 0;
                Scene3D();
                RectTransform rect = Rect("BossHp", GameObject.Find("Canvas").transform);
                Slider slider = rect.gameObject.AddComponent<Slider>();
                Enemy3DBoss boss = kind == "Dragon" ? Boss<Enemy3DBoss_Dragon>(20, slider, new AudioClip())
                    : kind == "Ogre" ? Boss<Enemy3DBoss_orgg>(20, slider, new AudioClip())
                    : Boss<_3DEnemy_Gob>(20, slider, new AudioClip());
                if (kind != "Ogre") Set(boss, "ObjPreStreatShot", Shot<Enemy3DAttack>("Streat", "EnemyTama"));
                boss.GetComponentInChildren<SpriteRenderer>().isVisible = true;
                PlayerLoop.Run(120);
                Assert.True(rect.gameObject.activeSelf, kind);
                for (int i = 0; i < 40; i++) ShootAt(boss);
                Assert.True(boss.Defauted, kind);
                Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Ending", 800), kind);
                Assert.Equal(2, Common.ProgressSamonStage);
            }
        }
    }
}
