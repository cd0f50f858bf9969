/*
 * Loads the Option scene additively over Title_1 and builds its contents from the sceneLoaded
 * handler registered in the constructor, so each OpenOption call gets a freshly built menu. The
 * menu has four volume rows stacked vertically and three buttons side by side: close, title and
 * quit. All of them share one AudioMixer owned by the test, which Mixer reads back. The tests step
 * volumes, close the menu by keyboard and by mouse, check that saved settings reload, follow the
 * title button to either title scene, and quit.
 */
using Assets.script;
using Assets.script.Audio;
using Assets.script.Option;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>M5 オプション（タイトルやポーズの上に追加で読み込まれるシーン）</summary>
    public class OptionTests : Host
    {
        readonly AudioMixer insMixer = new AudioMixer();
        UI_OptionParent insParent;

        public OptionTests() : base("Title_1")
        {
            OnScene("Option", BuildOption);
        }

        /// <summary>Option シーン: 音量 4 行（行/枠/スライダー）と CLOSE・TITLE・QUIT のボタン</summary>
        void BuildOption()
        {
            Transform canvas = Canvas();
            insParent = new GameObject("OptionParent").AddComponent<UI_OptionParent>();
            // Rows 0–3 are volume rows 50 apart. Rows 4–6 are buttons 100 apart on x, so
            // horizontal tilts move between close, title and quit (RETURN_TYPE 0, 1 and 2).
            var rows = new RectTransform[7];
            for (int i = 0; i < 7; i++)
            {
                rows[i] = Rect("Row" + i, canvas, i < 4 ? 0 : 100 * (i - 4), 200 - 50 * i);
                if (i < 4)
                {
                    RectTransform bar = Rect("Slider", Rect("Bar", rows[i]));
                    Slider slider = bar.gameObject.AddComponent<Slider>();
                    var slide = bar.gameObject.AddComponent<UI_OptionVolumeSlide>();
                    Set(slide, "insUI_OptionParent", insParent);
                    Set(slide, "enmVolType", (UI_OptionParent.VOLUME_TYPE)i);
                    Set(slide, "insText", Rect("Text", rows[i]).gameObject.AddComponent<Text>());
                    slider.onValueChanged += _ => slide.OnValueChange();
                }
                else
                {
                    rows[i].gameObject.AddComponent<Text>();
                    rows[i].gameObject.AddComponent<EventTrigger>();
                    var button = rows[i].gameObject.AddComponent<UI_OptionBtnText>();
                    Set(button, "insUI_OptionParent", insParent);
                    Set(button, "enmRetType", (UI_OptionParent.RETURN_TYPE)(i - 4));
                }
            }
            Set(insParent, "tblRectTargetObj", rows);
            Set(insParent, "insAudioMixser", insMixer);
            Set(insParent, "rectCursol", Rect("Cursol", canvas));
        }

        AudioMake OpenOption()
        {
            // Switches and all four volumes are reset on every call, because they are static and
            // one test may open Option more than once.
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            UI_OptionParent.BgmVolume = UI_OptionParent.SeVolume = UI_OptionParent.BgsVolume = UI_OptionParent.VoiceVolume = 80;
            AudioMake insAudio = MainCamera().GetComponent<AudioMake>();
            SceneManager.LoadScene("Option", LoadSceneMode.Additive);
            PlayerLoop.Run(3);
            Assert.True(UI_OptionParent.GetOptionOpen);
            return insAudio;
        }

        float Mixer(string name)
        {
            // The assertion fails when the mixer holds no value under that name.
            Assert.True(insMixer.GetFloat(name, out float value));
            return value;
        }

        static void Down(int rows)
        {
            for (int i = 0; i < rows; i++) Tilt("Vertical", 1);
        }

        [Fact]
        public void Option_VolumesStepBy20IntoTheMixer_AndCloseSavesThemAndUnloads()
        {
            OpenOption();
            // From 80, two steps of 20 reach 100. The expected mixer values fit (volume − 100) / 5
            // dB, with 0 mapped to −100: 100 gives 0, 0 gives −100 and 20 gives −16.
            Tilt("Horizontal", 1);
            Tilt("Horizontal", 1);
            Assert.Equal(100f, UI_OptionParent.BgmVolume);
            Assert.Equal(0f, Mixer("VolumeBgm"));
            Down(1);
            // The volume goes 80, 60, 40, 20, 0, and the fifth left tilt stays at the floor of 0.
            for (int i = 0; i < 5; i++) Tilt("Horizontal", -1);
            Assert.Equal(0f, UI_OptionParent.SeVolume);
            Assert.Equal(-100f, Mixer("VolumeSe"));
            Tilt("Horizontal", 1);
            Assert.Equal(-16f, Mixer("VolumeSe"), 3);

            // Three more rows down from SE reach row 4, the close button.
            Down(3);
            Press("Fire1");
            Assert.False(UI_OptionParent.GetOptionOpen);
            Assert.Equal(new[] { "Title_1" }, PlayerLoop.LoadedScenes);
            UI_OptionParent.BgmVolume = UI_OptionParent.SeVolume = 0;
            GameDataSaveLoad.AudioSettingLoad();
            Assert.Equal((100f, 20f), (UI_OptionParent.BgmVolume, UI_OptionParent.SeVolume));
        }

        [Fact]
        public void Option_ClosedByMouse_AlsoSavesAndStopsTheBgs()
        {
            AudioMake insAudio = OpenOption();
            // One step left from 80 leaves BGM at 60, the value the reload reads back later.
            Tilt("Horizontal", -1);
            insAudio.PlayBgs(new AudioClip());
            Component close = GameObject.Find("Row4").GetComponent<UI_OptionBtnText>();
            Hover(close);
            Click(close);

            Assert.Equal(new[] { "Title_1" }, PlayerLoop.LoadedScenes);
            Assert.False(insAudio.GetComponentInChildren<AudioControler>().isTrackBusy(AudioControler.AUDIO_INFO.BGS));
            UI_OptionParent.BgmVolume = 0;
            GameDataSaveLoad.AudioSettingLoad();
            Assert.Equal(60f, UI_OptionParent.BgmVolume);
        }

        [Fact]
        public void Option_ToTitleFollowsTheOpeningSwitch_AndQuitQuits()
        {
            string strLoaded = null;
            OnScene("Title_0", () => strLoaded = "Title_0");
            OnScene("Title_1", () => strLoaded = "Title_1");
            OpenOption();
            Down(4);
            Tilt("Horizontal", 1);
            Press("Fire1");
            Assert.True(PlayerLoop.RunUntil(() => strLoaded != null, 70));
            Assert.Equal("Title_0", strLoaded);

            strLoaded = null;
            OpenOption();
            // Set after OpenOption, which clears every switch. With OP_DEMO off the title button
            // leads to Title_0, and with it on to Title_1.
            clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.OP_DEMO] = true;
            Down(4);
            Tilt("Horizontal", 1);
            Press("Fire1");
            Assert.True(PlayerLoop.RunUntil(() => strLoaded != null, 70));
            Assert.Equal("Title_1", strLoaded);

            OpenOption();
            Down(4);
            Tilt("Horizontal", 1);
            // Two steps right from close reach quit.
            Tilt("Horizontal", 1);
            Press("Fire1");
            Assert.True(Application.HasQuit);
        }

        [Fact]
        public void StartAudioMixserSet_AppliesTheSavedVolumes()
        {
            UI_OptionParent.BgmVolume = 50;
            UI_OptionParent.SeVolume = 80;
            UI_OptionParent.VoiceVolume = 0;
            GameDataSaveLoad.AudioSettingSave();
            // The in-memory values are changed after saving, so the expected mixer values must
            // come from the saved settings: (50 − 100) / 5 = −10, (80 − 100) / 5 = −4, and 0 maps
            // to −100.
            UI_OptionParent.BgmVolume = UI_OptionParent.VoiceVolume = 80;
            var insSet = new GameObject("Mixer").AddComponent<StartAudioMixserSet>();
            Set(insSet, "insAudioMixser", insMixer);
            PlayerLoop.Frame();

            Assert.Equal(-10f, Mixer("VolumeBgm"));
            Assert.Equal(-100f, Mixer("VolumeVoice"));
            Assert.Equal(-4f, Mixer("VolumeSe"), 3);
        }
    }
}
