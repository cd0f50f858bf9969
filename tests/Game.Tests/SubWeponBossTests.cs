/*
 * Exercises the player's amulet and summon sub-weapons, the boss encounter and the HUD on a stage
 * built by the Stage base class. Each test calls BuildStage first, then SubWepons where it needs
 * them, because SubWepons reads tranCanvas and writes the gauges and called objects into
 * insPlayer's private fields through Set. The tests then drive frames with PlayerLoop and read
 * activeSelf, gauge flags, HP and UI values. BossPrefab is handed to BuildStage so the generators
 * can spawn the boss later. Hit takes a bullet from the stage's AttackObjCreater pool and delivers
 * it to an enemy.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.script;
using Assets.script.AttackObj;
using Assets.script.Audio;
using Assets.script.Enemy_Character;
using Assets.script.Item_Character;
using Assets.script.Jem;
using Assets.script.Samon;
using Assets.script.StandIrastConvert;
using Assets.script.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>B11 アミュレット、B12 召喚、B13 ボス、B15 HUD と立ち絵</summary>
    public class SubWeponBossTests : Stage
    {
        /// <summary>
        /// Filled by SubWepons; the tests read the gauges' fill and cooldown flags, and treat a
        /// called object's activeSelf turning true as the sign that the player used it.
        /// </summary>
        UI_CircleGauge insAmuletGage, insSamonGage;
        GameObject objFire, objCure;
        GameObject[] tblSamon;

        /// <summary>
        /// Puts the AudioSource on the parent frame and the gauge with its Image on the Fill child;
        /// the amulet test reads the buzzer from transform.parent for this reason. SubWepons passes
        /// 1 for the amulet gauge and 2 for the summon gauge into enmAttri.
        /// </summary>
        static UI_CircleGauge Gauge(Transform canvas, string name, int intAttri)
        {
            RectTransform frame = Rect(name, canvas);
            frame.gameObject.AddComponent<AudioSource>();
            RectTransform fill = Rect("Fill", frame);
            var gauge = fill.gameObject.AddComponent<UI_CircleGauge>();
            Set(gauge, "gaugeImage", fill.gameObject.AddComponent<Image>());
            Set(gauge, "enmAttri", intAttri);
            return gauge;
        }

        /// <summary>アミュレットと召喚: ゲージ 2 つ、プレイヤーが呼び出すオブジェクト（閉じている）</summary>
        void SubWepons()
        {
            insAmuletGage = Gauge(tranCanvas, "AmuletGage", 1);
            insSamonGage = Gauge(tranCanvas, "SamonGage", 2);
            Set(insPlayer, "insAmuretGage", insAmuletGage);
            Set(insPlayer, "insSamonGage", insSamonGage);

            objCure = new GameObject("CureJem");
            objCure.AddComponent<Animator>();
            // The recovery prefab is loaded from Resources by the path as written; nothing else on
            // the cure object is wired.
            Set(objCure.AddComponent<JemRecovery>(), "preRecovery", Resources.Load<GameObject>("UI\\DamegeText"));
            objFire = new GameObject("FireJem");
            // The fire collider starts disabled, and the amulet test delivers its contact directly
            // through Contact.
            objFire.AddComponent<BoxCollider>().enabled = false;
            Child<Animator>(objFire, "Effect");
            objFire.AddComponent<JemAttack>();
            // The ice object is cloned from the fire one before deactivation, so it gets the same
            // collider, Effect child and JemAttack.
            GameObject objIce = Object.Instantiate(objFire);
            // All three start closed, so a press that opens one is seen as activeSelf becoming
            // true.
            foreach (GameObject obj in new[] { objCure, objFire, objIce }) obj.SetActive(false);
            Set(insPlayer, "objRecovery", objCure);
            Set(insPlayer, "objFireStom", objFire);
            Set(insPlayer, "objIceStom", objIce);

            // Six summons: indexes 0 to 2 are goblins, 3 SamonOrg, 4 SamonTentacle and 5
            // SamonDragon. Each starts inactive with a trigger collider and a Sprite child
            // carrying SamonCameraForword.
            tblSamon = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                tblSamon[i] = new GameObject("Samon" + i);
                tblSamon[i].SetActive(false);
                tblSamon[i].AddComponent<BoxCollider>().isTrigger = true;
                Child<SpriteRenderer>(tblSamon[i], "Sprite").gameObject.AddComponent<SamonCameraForword>();
            }
            for (int i = 0; i < 3; i++)
            {
                tblSamon[i].tag = "SamonGobline";
                tblSamon[i].AddComponent<SamonGobline>();
            }
            tblSamon[3].AddComponent<SamonOrg>();
            tblSamon[4].AddComponent<SamonTentacle>();
            // The dragon's objBress is pointed at a rect under the canvas.
            Set(tblSamon[5].AddComponent<SamonDragon>(), "objBress", Rect("Bress", tranCanvas).gameObject);
            // The player receives only the first three as its goblin array. The summon test
            // therefore checks index 0 for summon 0 and index s + 2 for summons 1 to 3.
            Set(insPlayer, "objGob", tblSamon.Take(3).ToArray());
            Set(insPlayer, "objOrgg", tblSamon[3]);
            Set(insPlayer, "objTentacle", tblSamon[4]);
            Set(insPlayer, "objDragon", tblSamon[5]);
            PlayerLoop.Frame();
        }

        [Fact]
        public void Amulet_FireStrikesAlongTheAim_ThenTheGaugeRefillsBeforeTheNextUse()
        {
            Common.EquipAmuret = Common.SELECT_AMURET.FIRE;
            BuildStage();
            SubWepons();
            Enemy enemy = Spawn(insPlayer.transform.position, Common.CHARACTER_ID.ENEMY_GENERAL);
            PlayerLoop.Frame();
            Press("Fire2");
            Assert.True(objFire.activeSelf);
            // Right after a use the gauge is nearly full (fill above 0.99), so the cooldown counts
            // down from a full gauge.
            Assert.True(insAmuletGage.GetComponent<Image>().fillAmount > 0.99f);
            PlayerLoop.Run(5);
            Contact(objFire.GetComponent<BoxCollider>(), enemy);
            // A general enemy starts at 30 HP, and one fire hit is expected to take all 30.
            Assert.Equal(30 - 30, enemy.NowHp);

            // After 60 frames the fire object has closed itself. A second press during cooldown
            // leaves it closed and plays the buzzer clip on the gauge frame's AudioSource.
            PlayerLoop.Run(60);
            Assert.False(objFire.activeSelf);
            Press("Fire2");
            Assert.False(objFire.activeSelf);
            Assert.Equal(Common.BuzzerSeLoad(), insAmuletGage.transform.parent.GetComponent<AudioSource>().lastOneShot);
            // timeScale 10 shortens the cooldown so that it ends within 130 frames, after which
            // Fire2 works again.
            Time.timeScale = 10;
            Assert.True(PlayerLoop.RunUntil(() => insAmuletGage.GetCoolDownEndFlg, 130));
            Press("Fire2");
            Assert.True(objFire.activeSelf);
        }

        [Fact]
        public void Amulet_CureHealsItsShareOfMaxHp()
        {
            BuildStage();
            SubWepons();
            insPlayer.NowHp = 10;
            Press("Fire2");
            Assert.True(objCure.activeSelf);
            // No amulet is set here before the press opens the cure object; from 10 HP the
            // expected result is 10 + 40 = 50.
            Assert.Equal(10 + 40, insPlayer.NowHp);
        }

        [Fact]
        public void Summons_ComeOnFire1OnceUnlocked_AndDamageWhatTheyTouch()
        {
            // Each pass resets to Stage1 and equips summon s. For s == 0, ProgressSamonStage
            // starts at 0 to show that Fire1 calls nothing while summons are locked, then it is
            // raised to 1.
            for (int s = 0; s < 4; s++)
            {
                PlayerLoop.Reset("Stage1");
                Common.ProgressSamonStage = s == 0 ? 0 : 1;
                Common.EquipSamon = (Common.SELECT_SAMON)s;
                BuildStage();
                SubWepons();
                if (s == 0)
                {
                    Press("Fire1");
                    Assert.DoesNotContain(tblSamon, o => o.activeSelf);
                    Common.ProgressSamonStage = 1;
                }
                Press("Fire1");
                // Maps the summon number to the table: 0 gives tblSamon[0], the first goblin; 1
                // gives tblSamon[3]; 3 gives tblSamon[5], the dragon.
                GameObject objSamon = tblSamon[s == 0 ? 0 : s + 2];
                Assert.True(objSamon.activeSelf, "召喚 " + s);
                Assert.False(insSamonGage.GetCoolDownEndFlg);
                Enemy enemy = Spawn(objSamon.transform.position, Common.CHARACTER_ID.ENEMY_GENERAL);
                // The summon's collider switches on some frames after it appears; up to 400 frames
                // are allowed, and only then is the contact delivered.
                Assert.True(PlayerLoop.RunUntil(() => objSamon.GetComponent<Collider>().enabled, 400), "召喚 " + s);
                Contact(objSamon.GetComponent<Collider>(), enemy);
                Assert.True(enemy.NowHp < 30, "召喚 " + s);
            }
        }

        [Fact]
        public void Goblins_PullItemsToThePlayer()
        {
            // Unlocking is enough for Fire1 to call the goblins, because the test sets no equip.
            Common.ProgressSamonStage = 1;
            BuildStage();
            SubWepons();
            Press("Fire1");
            var item = Object.Instantiate(Resources.Load<GameObject>("obj\\ItemExp_0")).GetComponent<ItemCharacterExp>();
            item.transform.position = new Vector3(10, 0, 10);
            PlayerLoop.Frame();
            // The item is placed away from the player. OnTriggerStay from the second goblin marks
            // it, and within 30 frames it must be within 0.1 of the player.
            Contact(tblSamon[1].GetComponent<Collider>(), item, "OnTriggerStay");
            PlayerLoop.Run(30);
            Assert.True(Vector3.Distance(item.transform.position, insPlayer.transform.position) < 0.1f);
        }

        /// <summary>ボスのプレハブ: 画面に入ったことを知る子、出現ウィンドウ（警告付き）、会話ウィンドウ、2 つの台詞</summary>
        GameObject BossPrefab(AudioClip adcBgm, AudioClip adcWarning)
        {
            GameObject obj = PlayerLoop.Prefab("Boss");
            obj.tag = "Enemy";
            // Sprite becomes child 0 and CameraIn child 1, the index the boss test sends
            // OnBecameVisible to.
            Child<SpriteRenderer>(obj, "Sprite");
            Child<BossEnemyCameraIn>(obj, "CameraIn");
            obj.AddComponent<Rigidbody>();
            obj.AddComponent<BoxCollider>().isTrigger = true;
            var boss = obj.AddComponent<BossEnemy>();
            // A max HP of 200 is the base for the gauge check: 50 damage leaves 150, so the gauge
            // reads 0.75.
            boss.MaxHp = 200;

            // The encounter window holds the target image and the warning clip; the test later
            // finds its clone on screen and then sees it destroyed.
            GameObject objEncount = PlayerLoop.Prefab("BossEncount");
            objEncount.AddComponent<RectTransform>();
            var encount = objEncount.AddComponent<UI_BossEncountWindow>();
            GameObject objTarget = Child(objEncount, "Target");
            Set(encount, "objTargetWindow", objTarget);
            Set(encount, "imgTarget", objTarget.AddComponent<Image>());
            Set(encount, "adcWarrningSe", adcWarning);
            Child<Animator>(objEncount, "Warning").gameObject.AddComponent<UI_Warning>();
            GameObject objTalk = PlayerLoop.Prefab("TalkWindow");
            objTalk.AddComponent<AudioSource>();
            var talk = objTalk.AddComponent<UI_BattleTalkWindow>();
            Set(talk, "txtName", Child<Text>(objTalk, "Name"));
            Set(talk, "txtTalkText", Child<Text>(objTalk, "Text"));
            // The two lines are kept in list order, and the boss test waits for them in that
            // order.
            var lines = new List<BattleTalkMessage>();
            foreach (string line in new[] { "来たな", "行くぞ" })
            {
                var msg = new BattleTalkMessage();
                Set(msg, "strCharaName", "ボス");
                Set(msg, "strMessage", line);
                lines.Add(msg);
            }
            GameObject objAllDed = PlayerLoop.Prefab("AllDed");
            objAllDed.AddComponent<BossAllDed>();
            Set(boss, "preBossEncount", objEncount);
            Set(boss, "preTalkWindow", objTalk);
            Set(boss, "lstBattleTalk", lines);
            Set(boss, "adcBossBgmLoop", adcBgm);
            Set(boss, "objAllDed", objAllDed);
            return obj;
        }

        /// <summary>
        /// Activates a pooled bullet and sets it to hit the Enemy tag with intPower, then delivers
        /// the contact directly instead of moving it.
        /// </summary>
        static void Hit(AttackObjCreater creater, Enemy enemy, int intPower)
        {
            GameObject bullet = creater.BurretTransfar();
            bullet.SetActive(true);
            bullet.GetComponent<BuretAtt>().SetBurret("Enemy", 0, intPower);
            Contact(bullet.GetComponent<BuretAtt>(), enemy);
        }

        [Fact]
        public void Boss_ComesAtItsMinuteWithWarningMusicAndTalk_AndItsDefeatClearsTheStage()
        {
            var adcBgm = new AudioClip();
            var adcWarning = new AudioClip();
            Common.gTime = 75; // 前のステージが 1 分を過ぎて終わった
            Common.gPlayerState = Common.OBJ_STATE.DEFAUTED;
            // Builds stage 1 with the boss prefab given to the generators; the pool holds no boss
            // yet.
            BuildStage(1, BossPrefab(adcBgm, adcWarning));
            Assert.Null(tranEnemysPool.GetComponentInChildren<BossEnemy>());
            // The boss gauge and its frame start inactive. The test expects the frame to be shown
            // and the name text to be filled once the boss appears.
            GameObject objGage = Rect("UI_BossGage", tranCanvas).gameObject;
            objGage.SetActive(false);
            var gage = objGage.AddComponent<UI_BossGageSetting>();
            RectTransform frame = Rect("Frame", objGage.transform);
            frame.gameObject.SetActive(false);
            Slider slider = frame.gameObject.AddComponent<Slider>();
            slider.fillRect = Rect("Fill", frame);
            slider.fillRect.gameObject.AddComponent<Image>();
            Set(gage, "objGageParent", frame.gameObject);
            Set(gage, "objBossSlider", slider);
            Set(gage, "imgMyBoss", Rect("Boss", frame).gameObject.AddComponent<Image>());
            Set(gage, "txtMyBossName", Rect("Name", frame).gameObject.AddComponent<Text>());
            Set(insGenerators, "objBossGage", objGage);
            Set(insGenerators, "strBossName", "ボス");

            // timeScale 20 squeezes the wait for the boss's minute into at most 200 frames. It is
            // set back to 1 as soon as a boss is in the pool.
            Time.timeScale = 20;
            BossEnemy boss = null;
            Assert.True(PlayerLoop.RunUntil(() => (boss = tranEnemysPool.GetComponentInChildren<BossEnemy>()) != null, 200));
            Time.timeScale = 1;
            PlayerLoop.Frame();
            Assert.Equal("ボス", frame.GetComponentInChildren<Text>().text);
            Assert.True(frame.gameObject.activeSelf);
            Assert.NotNull(GameObject.Find("BossEncount(Clone)"));
            // The warning clip is played as a one-shot on the camera's SE channel.
            Assert.Same(adcWarning, Camera.main.GetComponentsInChildren<AudioSource>()[(int)AudioControler.AUDIO_INFO.SE].lastOneShot);
            // Once the BGM plays, the encounter window is gone and channel 0 holds the boss loop
            // clip.
            Assert.True(PlayerLoop.RunUntil(() => insAudio.isPlayBgm(), 220));
            Assert.Null(GameObject.Find("BossEncount(Clone)"));
            Assert.Same(adcBgm, Camera.main.GetComponentsInChildren<AudioSource>()[0].clip);

            // Signals that the boss's CameraIn child became visible, which is expected to start
            // the talk within 70 frames.
            boss.transform.GetChild(1).SendMessage("OnBecameVisible");
            Assert.True(PlayerLoop.RunUntil(() => Common.BossTalk, 70));
            Text txtTalk = GameObject.Find("TalkWindow(Clone)/Text").GetComponent<Text>();
            Assert.True(PlayerLoop.RunUntil(() => txtTalk.text == "来たな", 30));
            Assert.True(PlayerLoop.RunUntil(() => txtTalk.text == "行くぞ", 60));
            Assert.True(PlayerLoop.RunUntil(() => !Common.BossTalk, 60));
            // When the talk ends, BossTalk returns to false and the talk window is destroyed.
            Assert.Null(GameObject.Find("TalkWindow(Clone)"));

            var creater = tranObjPool.GetComponent<AttackObjCreater>();
            Hit(creater, boss, 50);
            PlayerLoop.Run(12);
            // 50 damage on 200 max HP leaves 150, and 150 / 200 = 0.75; the 12 frames give the
            // slider time to update.
            Assert.Equal(0.75f, slider.value, 3);
            // The 999 overkill is expected to put the game into EVENT with time frozen at 0, then
            // into STAGE_CLEAR, and to show the clear UI.
            Hit(creater, boss, 999);
            Assert.True(PlayerLoop.RunUntil(() => Common.g_GameState == Common.GAME_STATE.EVENT, 20));
            Assert.Equal(0f, Time.timeScale);
            Assert.True(PlayerLoop.RunUntil(() => Common.g_GameState == Common.GAME_STATE.STAGE_CLEAR, 120));
            PlayerLoop.Run(2);
            Assert.NotNull(GameObject.Find("UI_StgClear(Clone)"));
        }

        [Fact]
        public void Hud_ShowsTheRunState_AndThePortraitFollowsHpTalkAndDefeat()
        {
            BuildStage();
            SubWepons();
            // Local helpers make a canvas rect with a Slider or Text plus the HUD component under
            // test.
            Slider Bar<T>(string name) where T : MonoBehaviour
            {
                RectTransform rect = Rect(name, tranCanvas);
                Slider slider = rect.gameObject.AddComponent<Slider>();
                rect.gameObject.AddComponent<T>();
                return slider;
            }
            Slider sldHp = Bar<UI_PlayerHp>("Hp"), sldExp = Bar<UI_Exp>("Exp");
            Set(sldHp.GetComponent<UI_PlayerHp>(), "insCre", insPlayer);
            Text Label<T>(string name) where T : MonoBehaviour
            {
                RectTransform rect = Rect(name, tranCanvas);
                Text text = rect.gameObject.AddComponent<Text>();
                rect.gameObject.AddComponent<T>();
                return text;
            }
            Text txtLv = Label<UI_PlayerLvDraw>("Lv"), txtCoin = Label<UI_Coin>("Coin"), txtKill = Label<UI_DestoryEnemy>("Kill");
            // With ICE equipped, the amulet icon is expected to take the third sprite, sprites[2].
            var sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
            RectTransform mini = Rect("AmuletIcon", tranCanvas);
            Image imgAmulet = mini.gameObject.AddComponent<Image>();
            Set(mini.gameObject.AddComponent<UI_SubWeponMiniSprite_Amuret>(), "lstSprite", sprites);
            RectTransform stand = Rect("Stand", tranCanvas, 0, -200);
            Image imgStand = stand.gameObject.AddComponent<Image>();
            stand.gameObject.AddComponent<UI_StandIrastDamegeAnimetion>();
            var portrait = stand.gameObject.AddComponent<UI_StageIrastChange>();
            Set(portrait, "adcDefautedVoice", new AudioClip());
            Common.Exp = 25;
            Common.Coins = 7;
            Common.EnemyDestoroyCount = 3;
            Common.EquipAmuret = Common.SELECT_AMURET.ICE;
            PlayerLoop.Run(2);
            // Full HP reads 1. Exp 25 is expected to read 0.5 with "Lv 1" text, and coins and
            // kills are shown as plain numbers.
            Assert.Equal((1f, 0.5f), (sldHp.value, sldExp.value));
            Assert.Equal(("Lv 1", "7", "3"), (txtLv.text, txtCoin.text, txtKill.text));
            Assert.Same(sprites[2], imgAmulet.sprite);

            Enemy enemy = Spawn(insPlayer.transform.position, Common.CHARACTER_ID.ENEMY_GENERAL);
            // At 60 HP the portrait uses the first sprite name.
            insPlayer.NowHp = 60;
            PlayerLoop.Frame();
            Assert.Equal("通常立ち絵_楽", imgStand.sprite.name);
            insPlayer.NowHp = 20;
            // With HP at 20, child 3 of the player (its hitbox) stays in contact with the enemy.
            // Afterwards the bar must read 0.05, the portrait must switch sprite and the damage
            // shake flag must be set.
            Contact(insPlayer.transform.GetChild(3).GetComponent<BoxCollider>(), enemy, "OnTriggerStay");
            PlayerLoop.Run(2);
            Assert.Equal(0.05f, sldHp.value, 3);
            Assert.Equal("通常立ち絵_裸", imgStand.sprite.name);
            Assert.True(stand.GetComponent<UI_StandIrastDamegeAnimetion>().GetDamegeShake);

            // While BossTalk is true the portrait fades to alpha 0 within 20 frames, and it
            // returns to 1 after the talk.
            Common.BossTalk = true;
            PlayerLoop.Run(20);
            Assert.Equal(0f, imgStand.color.a);
            Common.BossTalk = false;
            PlayerLoop.Run(20);
            Assert.Equal(1f, imgStand.color.a);

            // At 0 HP the portrait drops to y -800 and the defeat voice keeps the voice channel
            // busy. Raising HP to 50 does not bring it back within 10 frames, but within 70 frames
            // it is back at its set y of -200.
            insPlayer.NowHp = 0;
            PlayerLoop.Run(20);
            Assert.Equal(-800f, stand.localPosition.y);
            Assert.True(insAudio.isPlayerVoiceBusy());
            insPlayer.NowHp = 50;
            PlayerLoop.Run(10);
            Assert.Equal(-800f, stand.localPosition.y);
            PlayerLoop.Run(60);
            Assert.Equal(-200f, stand.localPosition.y);
        }
    }
}
