/*
 * Builds a stage's pause menu in Stage1: a hidden window of four rows with a message box prefab.
 * The tests check that pausing stops both time and the game state, and that menu rows lead through
 * a yes/no box to InterMission or Title_1. They also check that an open Option holds the pause
 * button. The pause volume panel is built to check the decibels it writes, and the yes/no box, the
 * one-button box and the fade are driven directly. Each test starts at GO with a time scale of 1,
 * set in the constructor because both are static.
 */
using Assets.script;
using Assets.script.Option;
using Assets.script.UI_MessageBox;
using Assets.script.UI_Pause;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>M6 ポーズメニュー、M7 ポーズの音量パネル、M8 メッセージボックス</summary>
    public class PauseTests : Host
    {
        public PauseTests() : base("Stage1")
        {
            Common.g_GameState = Common.GAME_STATE.GO;
            Time.timeScale = 1;
            MainCamera();
            Canvas();
        }

        /// <summary>ステージのポーズ: UI_PauseMenu と、閉じたウィンドウ（窓/行/ボタン 4 つ）</summary>
        GameObject PauseMenu()
        {
            var objWindow = new GameObject("PauseWindow");
            // The window starts inactive, and pressing Pause is expected to show it.
            objWindow.SetActive(false);
            var window = objWindow.AddComponent<UI_PauseMenuWindow>();
            Transform rows = Rect("Rows", objWindow.transform);
            var lstRows = new System.Collections.Generic.List<RectTransform>();
            for (int i = 0; i < 4; i++)
            {
                RectTransform row = Rect("Row" + i, rows, 0, 100 - 50 * i);
                row.gameObject.AddComponent<Text>();
                row.gameObject.AddComponent<EventTrigger>();
                // Row i gets PAUSE_CTRL i. Rows step 50 downward, and the tests move between them
                // with vertical tilts.
                Set(row.gameObject.AddComponent<UI_PauseBtnTxt>(), "enuPauseBtn", (UI_PauseMenuWindow.PAUSE_CTRL)i);
                lstRows.Add(row);
            }
            Set(window, "lstTargetRect", lstRows);
            Set(window, "rtrnCursol", Rect("Cursol", objWindow.transform));
            Set(window, "objPreMsgBox", Resources.Load<GameObject>("UI\\UI_MessageBox"));
            Set(new GameObject("Pause").AddComponent<UI_PauseMenu>(), "objPauseWindow", objWindow);
            PlayerLoop.Run(2);
            return objWindow;
        }

        static UI_MsgBox WaitAnswerable(GameObject objBox)
        {
            var box = objBox.GetComponent<UI_MsgBox>();
            // A newly opened box reports something other than NONE. The message box test shows
            // that a click made before it reaches NONE leaves it at WAIT.
            Assert.True(PlayerLoop.RunUntil(() => box.GetMessage == UI_MsgBox.MESSAGE.NONE, 120));
            return box;
        }

        [Fact]
        public void Pause_StopsTheGame_AndContinueResumes()
        {
            GameObject objWindow = PauseMenu();
            Press("Pause");
            Assert.Equal((Common.GAME_STATE.PAUSE, 0f), (Common.g_GameState, Time.timeScale));
            Assert.True(objWindow.activeSelf);

            // Confirming right after opening resumes the game: the state returns to GO, the time
            // scale to 1, and the window hides.
            Press("Fire1");
            PlayerLoop.Frame();
            Assert.Equal((Common.GAME_STATE.GO, 1f), (Common.g_GameState, Time.timeScale));
            Assert.False(objWindow.activeSelf);

            Press("Pause");
            // Cancel while paused also resumes the game.
            Press("Fire2");
            PlayerLoop.Frame();
            Assert.Equal((Common.GAME_STATE.GO, 1f), (Common.g_GameState, Time.timeScale));
        }

        [Fact]
        public void Pause_InterMissionAsksFirst_NoStaysAndYesLoadsIt()
        {
            GameObject objWindow = PauseMenu();
            Press("Pause");
            // Row 1 asks for confirmation through a yes/no box before leaving the stage.
            Tilt("Vertical", 1);
            Press("Fire1");
            WaitAnswerable(GameObject.Find("UI_MessageBox(Clone)"));
            // While the box is up, hovering row 0 leaves the selection at STOP, and Pause does not
            // close the window.
            Hover(objWindow.transform.GetChild(0).GetChild(0).GetComponent<UI_PauseBtnTxt>());
            Assert.Equal(UI_PauseMenuWindow.PAUSE_CTRL.STOP, objWindow.GetComponent<UI_PauseMenuWindow>().PauseCtrl);
            Press("Pause");
            Assert.True(objWindow.activeSelf);
            // Left selects No, so the stage stays loaded and the box is gone within 70 frames.
            Tilt("Horizontal", -1);
            Press("Fire1");
            PlayerLoop.Run(70);
            Assert.Equal("Stage1", SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("UI_MessageBox(Clone)"));

            // The cursor is still on row 1, so confirming asks again. Right and then confirm
            // answers Yes and loads InterMission.
            Press("Fire1");
            WaitAnswerable(GameObject.Find("UI_MessageBox(Clone)"));
            Tilt("Horizontal", 1);
            Press("Fire1");
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "InterMission", 70));
        }

        [Fact]
        public void Pause_TitleByMouse_AndOptionHoldsThePauseButton()
        {
            GameObject objWindow = PauseMenu();
            Press("Pause");
            var option = objWindow.transform.GetChild(0).GetChild(2).GetComponent<UI_PauseBtnTxt>();
            // A bare UI_OptionParent in the Option scene is enough for GetOptionOpen to report it
            // open.
            OnScene("Option", () => new GameObject("OptionParent").AddComponent<UI_OptionParent>());
            Hover(option);
            Click(option);
            PlayerLoop.Run(3);
            Assert.True(UI_OptionParent.GetOptionOpen);
            Press("Pause");
            Assert.True(objWindow.activeSelf);

            SceneManager.UnloadSceneAsync("Option");
            PlayerLoop.Run(3);
            // From the Option row, one downward tilt reaches row 3, whose Yes leads to Title_1.
            Tilt("Vertical", 1);
            Press("Fire1");
            WaitAnswerable(GameObject.Find("UI_MessageBox(Clone)"));
            Tilt("Horizontal", 1);
            Press("Fire1");
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Title_1", 70));
        }

        [Fact]
        public void PauseVolumePanel_SlidersSetTheMixerInDecibels()
        {
            // Volumes here are fractions from 0 to 1, not the 0–100 scale of the Option scene.
            Common.BGM_Volume = Common.SE_Volume = Common.BGS_Volume = Common.VOICE_Volume = 0.8f;
            var mixer = new AudioMixer();
            var objPanel = new GameObject("Volume");
            objPanel.SetActive(false);
            var panel = objPanel.AddComponent<UI_Option>();
            var sliders = new Slider[4];
            var rows = new System.Collections.Generic.List<RectTransform>();
            for (int i = 0; i < 5; i++)
            {
                rows.Add(Rect("Row" + i, objPanel.transform, 0, 100 - 50 * i));
                if (i < 4) sliders[i] = rows[i].gameObject.AddComponent<Slider>();
            }
            Set(panel, "tblVolumeCtrl", sliders);
            Set(panel, "insAudioMixer", mixer);
            Set(panel, "lstTargetRect", rows);
            Set(panel, "rtrnCursol", Rect("Cursol", objPanel.transform));
            objPanel.SetActive(true);
            PlayerLoop.Frame();

            // Two steps of 0.1 take 0.8 to 1.0, and 20·log10(1) = 0 dB.
            Tilt("Horizontal", 1);
            Tilt("Horizontal", 1);
            Assert.Equal(1f, Common.BGM_Volume);
            Assert.True(mixer.GetFloat("VolumeBgm", out float fBgm));
            Assert.Equal(0f, fBgm);
            // Row 3 is voice. Nine left steps from 0.8 reach 0 and stay there, where the mixer
            // gets −80. One step right then gives 0.1, and 20·log10(0.1) = −20 dB.
            for (int i = 0; i < 3; i++) Tilt("Vertical", 1);
            for (int i = 0; i < 9; i++) Tilt("Horizontal", -1);
            Assert.True(mixer.GetFloat("VolumeVoice", out float fVoice));
            Assert.Equal(-80f, fVoice, 3);
            Tilt("Horizontal", 1);
            Assert.True(mixer.GetFloat("VolumeVoice", out fVoice));
            Assert.Equal(-20f, fVoice, 2);

            // Cancel hides the panel.
            Press("Fire2");
            Assert.False(objPanel.activeSelf);
        }

        [Fact]
        public void MessageBox_LeftRightSelect_ConfirmAnswers_AndCancelAnswersNo()
        {
            PlayerLoop.Frame();
            var box = Common.MessageBox().GetComponent<UI_MsgBox>();
            box.SetMessageBox("?");
            // Child 2 is Yes and child 1 is No, and left/right tilts move between them.
            var btnYes = box.transform.GetChild(2).GetComponent<UI_MsgYesNoButton>();
            var btnNo = box.transform.GetChild(1).GetComponent<UI_MsgYesNoButton>();
            // A click before the box is ready leaves it at WAIT rather than answering.
            Hover(btnYes);
            Click(btnYes);
            Assert.Equal(UI_MsgBox.MESSAGE.WAIT, box.GetMessage);
            WaitAnswerable(box.gameObject);
            // Right, left, right ends the cursor on Yes.
            Tilt("Horizontal", 1);
            Tilt("Horizontal", -1);
            Tilt("Horizontal", 1);
            Press("Fire1");
            Assert.Equal(UI_MsgBox.MESSAGE.YES, box.GetMessage);
            // Once the box has an answer, a later click on No does not change it, and the box
            // hides within 70 frames.
            Hover(btnNo);
            Click(btnNo);
            Assert.Equal(UI_MsgBox.MESSAGE.YES, box.GetMessage);
            Assert.True(PlayerLoop.RunUntil(() => !box.gameObject.activeSelf, 70));

            box = Common.MessageBox().GetComponent<UI_MsgBox>();
            box.SetMessageBox("?");
            WaitAnswerable(box.gameObject);
            Tilt("Horizontal", 1);
            // Cancel answers NO even though the cursor was moved right.
            Press("Fire2");
            Assert.Equal(UI_MsgBox.MESSAGE.NO, box.GetMessage);

            box = Common.MessageBoxOneBtn().GetComponent<UI_MsgBox>();
            box.SetMessageBox("!");
            WaitAnswerable(box.gameObject);
            Press("Fire1");
            // On the one-button box, confirm only has to produce some answer other than NONE.
            Assert.NotEqual(UI_MsgBox.MESSAGE.NONE, box.GetMessage);
            Assert.True(PlayerLoop.RunUntil(() => !box.gameObject.activeSelf, 70));
        }

        [Fact]
        public void Fade_KeepsTheColourAskedFor()
        {
            Common.UI_FadeOutMake(Color.white);
            PlayerLoop.Run(60);
            Color col = GameObject.Find("UI_FadeOut(Clone)").GetComponent<Image>().color;
            // Only the RGB channels are compared with white. Alpha is expected to be above 1 after
            // 60 frames.
            Assert.Equal((1f, 1f, 1f), (col.r, col.g, col.b));
            Assert.True(col.a > 1f);
        }
    }
}
