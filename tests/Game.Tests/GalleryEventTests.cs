/*
 * Covers the gallery scene and the story-event methods that flowcharts call. Gallery() builds a
 * four-column grid of 12 cells, each tied to a game switch and a scene name. Tests move the cursor
 * with input tilts or call the cursor handlers directly, then watch the active scene and the
 * sound-effect track. Event tests call methods of FungusEventCodeScriptDisable, FungusStandIrast
 * and WriterAudio2 and check switches, game state, loaded scenes, camera, sprites, animator and
 * the voice track. The constructor clears every switch and the remembered previous scene, so each
 * test starts with all cells locked and no return target.
 */
using Assets.script;
using Assets.script.Audio;
using Assets.script.FungusCode;
using Assets.script.Gallery;
using Assets.script.Shop;
using Assets.script.StandIrastConvert;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>M12 ギャラリー、M13 ストーリーイベント（フローチャートが呼ぶ公開メソッド）</summary>
    public class GalleryEventTests : Host
    {
        public GalleryEventTests() : base("Gallery")
        {
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            UI_Gallery_Parent.gBeforeSceneName = "";
        }

        /// <summary>ギャラリーのセル 12 個（4 列）: スイッチと行き先、EXIT はスイッチなし（MAX）でタイトルへ</summary>
        static readonly clsGameSwitch.GAME_SWITCH_NO[] tblSwitch =
        {
            clsGameSwitch.GAME_SWITCH_NO.OP_DEMO, clsGameSwitch.GAME_SWITCH_NO.SV2_BOSS_H_DEMO, clsGameSwitch.GAME_SWITCH_NO.SV3_BOSS_H_DEMO,
            clsGameSwitch.GAME_SWITCH_NO.SV4_BOSS_H_DEMO, clsGameSwitch.GAME_SWITCH_NO.SV5_BOSS_H_DEMO, clsGameSwitch.GAME_SWITCH_NO.SH1_BOSS_H_DEMO,
            clsGameSwitch.GAME_SWITCH_NO.SH2_BOSS_H_DEMO, clsGameSwitch.GAME_SWITCH_NO.SH3_BOSS_H_DEMO, clsGameSwitch.GAME_SWITCH_NO.SH4_BOSS_H_DEMO,
            clsGameSwitch.GAME_SWITCH_NO.ED_DEMO, clsGameSwitch.GAME_SWITCH_NO.BUT_ED_DEMO, clsGameSwitch.GAME_SWITCH_NO.MAX,
        };

        UI_Gallery_SwitchOpen[] Gallery()
        {
            AudioMake insAudio = MainCamera().GetComponent<AudioMake>();
            Transform canvas = Canvas();
            var parent = Rect("Gallery", canvas).gameObject.AddComponent<UI_Gallery_Parent>();
            var cells = new UI_Gallery_SwitchOpen[12];
            var rects = new RectTransform[12];
            for (int i = 0; i < 12; i++)
            {
                // Cells are placed 200 apart, four to a row. i % 4 gives the column and i / 4 the
                // row going down, so cell 6 sits at (400, −200).
                rects[i] = Rect("Cell" + i, parent.transform, 200 * (i % 4), -200 * (i / 4));
                rects[i].gameObject.AddComponent<EventTrigger>();
                Rect("Picture", rects[i]).gameObject.AddComponent<Image>();
                cells[i] = rects[i].gameObject.AddComponent<UI_Gallery_SwitchOpen>();
                Set(cells[i], "enmSwitchNo", tblSwitch[i]);
                // Only cell 11, the exit with switch MAX, goes to Title_1, and every other cell
                // goes to "Scene" plus its index.
                Set(cells[i], "strSceneName", i == 11 ? "Title_1" : "Scene" + i);
            }
            Set(parent, "tblGallery", rects);
            Set(parent, "rctSelectCursol", Rect("Cursol", canvas));
            // Two frames run so that the cells have started before the tests read them or press
            // them.
            PlayerLoop.Run(2);
            return cells;
        }

        /// <summary>
        /// Picks the camera's child audio source at the SE index of AUDIO_INFO.
        /// </summary>
        static AudioSource Se() => Camera.main.GetComponentsInChildren<AudioSource>()[(int)AudioControler.AUDIO_INFO.SE];

        [Fact]
        public void Gallery_OpenCellLoadsItsScene_AndRemembersTheGallery()
        {
            // Only SV3_BOSS_H_DEMO is on. It belongs to cell 2, two steps right of the starting
            // cell, so Fire1 there loads Scene2 and records Gallery as the scene to come back to.
            clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.SV3_BOSS_H_DEMO] = true;
            Gallery();
            Tilt("Horizontal", 1);
            Tilt("Horizontal", 1);
            Press("Fire1");
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Scene2", 70));
            Assert.Equal("Gallery", UI_Gallery_Parent.gBeforeSceneName);
        }

        [Fact]
        public void Gallery_LockedCellsBuzz_AndTheExitCellIsAlwaysOpen()
        {
            UI_Gallery_SwitchOpen[] cells = Gallery();
            // With its switch off, cell 1 shows a black picture and has its EventTrigger disabled.
            // Fire1 on it keeps the gallery open and plays the buzzer sound.
            Assert.Equal(Color.black, cells[1].transform.GetChild(0).GetComponent<Image>().color);
            Assert.False(cells[1].GetComponent<EventTrigger>().enabled);
            Tilt("Horizontal", 1);
            Press("Fire1");
            PlayerLoop.Run(70);
            Assert.Equal("Gallery", SceneManager.GetActiveScene().name);
            Assert.Equal(Common.BuzzerSeLoad(), Se().lastOneShot);

            // The exit cell has no switch but still responds, so entering and clicking it loads
            // Title_1.
            cells[11].OnCursolEnter();
            cells[11].OnCursolClick();
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Title_1", 70));
        }

        [Fact]
        public void StoryEvent_SwitchesAreSaved_SceneBranchReturnsToTheGallery_AndAddedScenesComeAndGo()
        {
            MainCamera();
            var code = new GameObject("Flowchart").AddComponent<FungusEventCodeScriptDisable>();
            PlayerLoop.Frame();

            // Each switch change is written to the save data. After the array is cleared, loading
            // brings back ED_DEMO on and SV2_DEMO off.
            code.GameSwitchOn(clsGameSwitch.GAME_SWITCH_NO.SV2_DEMO);
            code.GameSwitchOn(clsGameSwitch.GAME_SWITCH_NO.ED_DEMO);
            code.GameSwitchOff(clsGameSwitch.GAME_SWITCH_NO.SV2_DEMO);
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            GameDataSaveLoad.GameDataLoad();
            Assert.False(clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.SV2_DEMO]);
            Assert.True(clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.ED_DEMO]);

            // The event flag moves the game state between EVENT and GO.
            code.EvntFlgOn();
            Assert.Equal(Common.GAME_STATE.EVENT, Common.g_GameState);
            code.EventFlgOff();
            Assert.Equal(Common.GAME_STATE.GO, Common.g_GameState);

            // The main camera is kept in a variable before the added scene loads. It is disabled
            // while Event is loaded next to Gallery and enabled again once Event is unloaded.
            Camera cam = Camera.main;
            code.AddSceneLoad("Event");
            PlayerLoop.Frame();
            Assert.Equal(new[] { "Gallery", "Event" }, PlayerLoop.LoadedScenes);
            Assert.False(cam.enabled);
            code.SceneUnload("Event");
            PlayerLoop.Frame();
            Assert.Equal(new[] { "Gallery" }, PlayerLoop.LoadedScenes);
            Assert.True(cam.enabled);

            // With no remembered scene, the branch goes to the named stage. Once gBeforeSceneName
            // is Gallery, a branch to Stage3 returns to Gallery instead.
            code.SceneChangeBranch("Stage2");
            PlayerLoop.Frame();
            Assert.Equal("Stage2", SceneManager.GetActiveScene().name);
            UI_Gallery_Parent.gBeforeSceneName = "Gallery";
            new GameObject("Flowchart").AddComponent<FungusEventCodeScriptDisable>().SceneChangeBranch("Stage3");
            PlayerLoop.Frame();
            Assert.Equal("Gallery", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void StoryEvent_SpriteCameraAndAnimatorHelpersChangeWhatTheyName()
        {
            var cam = MainCamera().GetComponent<Camera>();
            cam.orthographic = true;
            var code = new GameObject("Flowchart").AddComponent<FungusEventCodeScriptDisable>();
            var anim = new GameObject("Chara").AddComponent<Animator>();
            Set(code, "insSpineMecanim", anim);
            var sprRend = new GameObject("Body").AddComponent<SpriteRenderer>();
            var sprNew = new Sprite();
            PlayerLoop.Frame();

            // All five helpers start in the same frame, and 100 frames let the 0.1 s and 0.2 s
            // transitions finish.
            code.CrossFade(sprRend, sprNew, 0.1f, true, false);
            code.CameraScroolAndSize(new Vector3(5, 3, 0), 2, 0.2f);
            code.AnimePlay("Laugh");
            code.AnimeSetBool("Run", true);
            code.SetAnimatorEnable(anim, false);
            PlayerLoop.Run(100);

            // The cross-fade ends with the new sprite at full alpha and no child left on the
            // sprite object.
            Assert.Same(sprNew, sprRend.sprite);
            Assert.Equal(1f, sprRend.color.a);
            Assert.Equal(0, sprRend.transform.childCount);
            Assert.Equal((5f, 2f), (cam.transform.position.x, cam.orthographicSize));
            Assert.Equal("Laugh", anim.stateName);
            Assert.True(anim.GetBool("Run"));
            Assert.False(anim.enabled);

            // A second move confirms that the y target and the size are reached too, going from 3
            // and 2 to 8 and 4.
            code.CameraScroolAndSize(new Vector3(5, 8, 0), 4, 0.2f);
            PlayerLoop.Run(100);
            Assert.Equal((5f, 8f, 4f), (cam.transform.position.x, cam.transform.position.y, cam.orthographicSize));
        }

        [Fact]
        public void FungusStandIrast_PicksTheDressByTheCostumeLevel()
        {
            // A zeroed shop table means costume level 0, which gives the normal stand picture.
            ShopCommon.ShopDetail = new int[(int)ShopCommon.SHOP_BUFF.MAX];
            var img = new GameObject("Stand").AddComponent<Image>();
            var normal = img.gameObject.AddComponent<FungusStandIrast>();
            PlayerLoop.Frame();
            normal.EventStandChange(img, UI_StandIrastShopChangeBase.FACIAL_PATERN.AI);
            Assert.Equal("通常立ち絵_哀", img.sprite.name);

            // Costume level 1 gives the dress picture. A new component is added and run for a
            // frame after the level changes, before it is used.
            ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.COSTUME_CHANGE] = 1;
            var dress = new GameObject("Stand2").AddComponent<FungusStandIrast>();
            PlayerLoop.Frame();
            dress.EventStandChange(img, UI_StandIrastShopChangeBase.FACIAL_PATERN.AI);
            Assert.Equal("ドレス立ち絵_哀", img.sprite.name);
        }

        [Fact]
        public void WriterAudio2_PlaysTheVoiceOnTheGeneralTrack_AndStopsItAtTheEnd()
        {
            AudioMake insAudio = MainCamera().GetComponent<AudioMake>();
            var objWriter = new GameObject("SayDialog");
            objWriter.AddComponent<AudioSource>();
            var writer = objWriter.AddComponent<WriterAudio2>();
            PlayerLoop.Frame();

            // A voice clip takes the VOICE track. OnEnd(false) leaves it playing, and OnEnd(true)
            // stops it.
            writer.OnVoiceover(new AudioClip());
            Assert.True(insAudio.isTrackBusy(AudioControler.AUDIO_INFO.VOICE));
            writer.OnEnd(false);
            Assert.True(insAudio.isTrackBusy(AudioControler.AUDIO_INFO.VOICE));
            writer.OnEnd(true);
            Assert.False(insAudio.isTrackBusy(AudioControler.AUDIO_INFO.VOICE));
        }
    }
}
