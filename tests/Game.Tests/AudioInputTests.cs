using Assets.script;
using Assets.script.Audio;
using Assets.script.CharacterSprite;
using Assets.script.Input_Control;
using Assets.script.UI;
using Assets.script.UI_ButtonControl;
using Assets.script.UI_Pause;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>M14 音（AudioMake と AudioPlayer）、M16 入力の補助、M17 マウスでのユニット選択</summary>
    public class AudioInputTests : Host
    {
        public AudioInputTests() : base("Stage1")
        {
            Common.g_GameState = Common.GAME_STATE.GO;
        }

        static AudioSource Track(AudioControler.AUDIO_INFO track) => Camera.main.GetComponentsInChildren<AudioSource>()[(int)track];

        [Fact]
        public void Audio_IntroThenLoop_VoiceLowersTheOthers_AndStopBgmStops()
        {
            AudioMake insAudio = MainCamera().GetComponent<AudioMake>();
            var loop = new AudioClip();
            var intro = new AudioClip();
            PlayerLoop.Frame();
            Assert.Equal("AudioPlayer", insAudio.transform.GetChild(0).name);

            insAudio.PlayBgm(loop, intro);
            PlayerLoop.Frame();
            Assert.True(insAudio.isTrackBusy(AudioControler.AUDIO_INFO.BGM_INTRO));
            Assert.False(insAudio.isPlayBgm());
            PlayerLoop.Run(61);
            Assert.True(insAudio.isPlayBgm());
            Assert.Same(loop, Track(AudioControler.AUDIO_INFO.BGM_LOOP).clip);

            insAudio.PlaySe(intro);
            insAudio.PlayBgs(intro);
            insAudio.ChangeBgsVolume(0.4f);
            Assert.Same(intro, Track(AudioControler.AUDIO_INFO.SE).lastOneShot);
            Assert.True(insAudio.isTrackBusy(AudioControler.AUDIO_INFO.BGS));
            insAudio.PlayVoice(new AudioClip());
            PlayerLoop.Frame();
            Assert.True(insAudio.isVoiceBusy());
            Assert.Equal(0.5f, Track(AudioControler.AUDIO_INFO.BGM_LOOP).volume);
            Assert.Equal(0.2f, Track(AudioControler.AUDIO_INFO.BGS).volume);
            PlayerLoop.Run(61);
            Assert.Equal(1f, Track(AudioControler.AUDIO_INFO.BGM_LOOP).volume);
            Assert.Equal(0.4f, Track(AudioControler.AUDIO_INFO.BGS).volume);

            insAudio.StopBgm();
            Assert.False(insAudio.isPlayBgm());
        }

        [Fact]
        public void Audio_AStoppedOrReplacedIntroStartsNoLoop_AndANewBgmEndsTheFadeOut()
        {
            AudioMake insAudio = MainCamera().GetComponent<AudioMake>();
            var loop = new AudioClip();
            var intro = new AudioClip();
            PlayerLoop.Frame();

            insAudio.PlayBgm(loop, intro);
            PlayerLoop.Frame();
            insAudio.StopBgm();
            PlayerLoop.Run(61);
            Assert.False(insAudio.isPlayBgm());

            insAudio.PlayBgm(loop, intro);
            PlayerLoop.Frame();
            insAudio.BgmStopSave();
            PlayerLoop.Run(61);
            Assert.False(insAudio.isPlayBgm());
            insAudio.ReStartBgm();
            Assert.True(insAudio.isPlayBgm());

            insAudio.PlayBgm(loop, intro);
            PlayerLoop.Frame();
            var boss = new AudioClip();
            insAudio.PlayBgm(boss);
            Assert.False(insAudio.isTrackBusy(AudioControler.AUDIO_INFO.BGM_INTRO));
            PlayerLoop.Run(61);
            Assert.Same(boss, Track(AudioControler.AUDIO_INFO.BGM_LOOP).clip);

            insAudio.FadeOutBgm();
            PlayerLoop.Run(10);
            Assert.True(Track(AudioControler.AUDIO_INFO.BGM_LOOP).volume < 1f);
            insAudio.PlayBgm(loop);
            PlayerLoop.Run(30);
            Assert.Equal(1f, Track(AudioControler.AUDIO_INFO.BGM_LOOP).volume);
        }

        [Fact]
        public void StageBgm_WithoutAnIntroPlaysTheLoopAtOnce()
        {
            AudioMake insAudio = MainCamera().GetComponent<AudioMake>();
            var bgm = new GameObject("Bgm").AddComponent<StageBgm>();
            Set(bgm, "adcLoop", new AudioClip());
            PlayerLoop.Frame();
            Assert.True(insAudio.isPlayBgm());
        }

        [Fact]
        public void KeyOrPadInput_ShowsTheHintsOfTheLastDevice()
        {
            GameObject objKey = new GameObject("Keys"), objPad = new GameObject("Pad");
            var hints = new GameObject("Hints").AddComponent<KeyOrPadInput>();
            Set(hints, "objKeySet", objKey);
            Set(hints, "objPadSet", objPad);
            PlayerLoop.Frame();

            Input.SetKey(KeyCode.Joystick1Button0, true);
            PlayerLoop.Run(2);
            Assert.Equal((true, false), (objPad.activeSelf, objKey.activeSelf));
            Input.SetKey(KeyCode.Joystick1Button0, false);
            Input.SetKey(KeyCode.A, true);
            PlayerLoop.Run(2);
            Assert.Equal((false, true), (objPad.activeSelf, objKey.activeSelf));
            Input.SetKey(KeyCode.A, false);
            Input.SetAxis("R_Horizontal", 1);
            PlayerLoop.Run(2);
            Assert.True(objPad.activeSelf);
        }

        [Fact]
        public void OnScreenKey_MovesAMenuCursor()
        {
            MainCamera();
            var objWindow = new GameObject("PauseWindow");
            objWindow.SetActive(false);
            var window = objWindow.AddComponent<UI_PauseMenuWindow>();
            var rows = new System.Collections.Generic.List<RectTransform>();
            for (int i = 0; i < 4; i++) rows.Add(Rect("Row" + i, objWindow.transform, 0, -50 * i));
            Set(window, "lstTargetRect", rows);
            Set(window, "rtrnCursol", Rect("Cursol", objWindow.transform));
            objWindow.SetActive(true);
            new GameObject("VirtualKey").AddComponent<VirtualKeyInput>();
            RectTransform key = Rect("Down", null);
            key.gameObject.AddComponent<Image>();
            key.gameObject.AddComponent<EventTrigger>();
            var down = key.gameObject.AddComponent<UI_ButtonPickUp_Virtualkey>();
            Set(down, "enmKey", 0);
            Set(down, "fMath", 1f);
            PlayerLoop.Frame();

            Click(down);
            PlayerLoop.Run(8);
            Assert.Equal(UI_PauseMenuWindow.PAUSE_CTRL.INTER_MISSION, window.PauseCtrl);
            Assert.Equal(0f, VirtualKeyInput.VirtualVKey);
        }

        [Fact]
        public void TouchScrool_DragMovesTheTargetWithThePointer()
        {
            var cam = MainCamera().GetComponent<Camera>();
            cam.orthographic = true;
            var target = new GameObject("List").transform;
            var scrool = new GameObject("Scrool").AddComponent<UI_ButtonCtrl_TouchScrool>();
            Set(scrool, "tranTochScrool", target);
            PlayerLoop.Frame();

            Input.mousePosition = new Vector3(960, 540, 0);
            scrool.OnDragStart();
            Input.mousePosition = new Vector3(960 + 1920 / 8, 540, 0);
            scrool.OnDragChange();
            scrool.OnDragEnd();
            // 画面の 1/8 はオルソサイズ 5、16:9 で 2.22 単位。倍速 100 で 1 フレーム分動く
            Assert.Equal(5f * 16 / 9 / 4 * 100 / 60, target.position.x, 3);
        }

        [Fact]
        public void F3_TogglesTheFpsText()
        {
            var fps = new GameObject("Fps").AddComponent<DrawFpsMakeCount>();
            var texts = new Text[7];
            string[] names = { "txtFps", "txtMakeCnt", "txtActiveCnt", "txtBuretMakeCnt", "txtBuretActiveCnt", "txtEnemyDestoryCnt", "txtItemMakeCnt" };
            for (int i = 0; i < 7; i++) Set(fps, names[i], texts[i] = new GameObject(names[i]).AddComponent<Text>());
            PlayerLoop.Frame();
            Assert.False(texts[0].enabled);

            Input.SetKey(KeyCode.F3, true);
            PlayerLoop.Frame();
            Input.SetKey(KeyCode.F3, false);
            PlayerLoop.Run(200);
            Assert.True(texts[0].enabled);
            Assert.False(texts[1].enabled);
            Assert.Equal("FPS:60", texts[0].text);

            Input.SetKey(KeyCode.F3, true);
            PlayerLoop.Frame();
            Input.SetKey(KeyCode.F3, false);
            PlayerLoop.Frame();
            Assert.False(texts[0].enabled);
        }
        [Fact]
        public void AudioEventPlay_IsSilentUntilSeen()
        {
            var obj = new GameObject("Enemy");
            AudioSource source = obj.AddComponent<AudioSource>();
            Set(obj.AddComponent<AudioEventPlay>(), "adcAnimEvSe", new AudioClip());
            PlayerLoop.Frame();
            obj.SendMessage("EventPlaySe");
            Assert.False(source.isPlaying);

            obj.SendMessage("OnBecameVisible");
            obj.SendMessage("EventPlaySe");
            Assert.True(source.isPlaying);
        }

        static void MouseClick(int button)
        {
            Input.SetMouseButton(button, true);
            PlayerLoop.Frame();
            Input.SetMouseButton(button, false);
            PlayerLoop.Frame();
        }

        [Fact]
        public void Cursol_ClickSelectsAPlayerUnit_TheAxesMoveItInsideTheCircle_RightClickReleases()
        {
            LayerMask.SetLayerName(8, "Player");
            GameObject cam = MainCamera();
            cam.transform.position = new Vector3(0, 10, 0);
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            var unit = new GameObject("Unit") { layer = 8 };
            unit.transform.position = new Vector3(3, 0, 2);
            unit.AddComponent<BoxCollider>();
            var line = unit.AddComponent<LineRenderer>();
            var control = unit.AddComponent<PlayerControl>();
            Child<Animator>(unit, "Sprite").gameObject.AddComponent<SpritePlayerUnitControl>();
            new GameObject("Cursol").AddComponent<Cursol>();
            PlayerLoop.Frame();

            Input.mousePosition = new Vector3(100, 100, 0);
            MouseClick(0);
            Assert.False(control.GetPlayerSelect);

            Input.mousePosition = cam.GetComponent<Camera>().WorldToScreenPoint(unit.transform.position);
            MouseClick(0);
            Assert.True(control.GetPlayerSelect);
            Assert.Equal(100, line.positionCount);
            Input.SetAxis("Horizontal", 1);
            PlayerLoop.Run(60);
            Assert.Equal(new Vector3(9, 0, 2), unit.transform.position);
            Assert.InRange(cam.transform.position.x, 1f, 9f);

            MouseClick(1);
            Assert.False(control.GetPlayerSelect);
            Assert.Equal(0, line.positionCount);
            PlayerLoop.Run(10);
            Assert.Equal(new Vector3(9, 0, 2), unit.transform.position);
        }
    }
}
