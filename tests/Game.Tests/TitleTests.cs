/*
 * Drives the two title scenes, either by axis tilts and button presses or by mouse hover and
 * click. The tests then check which scene becomes active or is loaded alongside, whether the
 * application quit, and what was saved. Title<T> resets the matching scene, clears the game
 * switches and builds a cursor and five rows. Each row carries that title's mouse-input component,
 * pointing back at the title and the cursor. The row list is kept in a field so tests can compare
 * the cursor's y with a row's y.
 */
using System.Collections.Generic;
using Assets.script;
using Assets.script.Shop;
using Assets.script.UI_MessageBox;
using Assets.script.UI_Title_Logo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>M3 初回タイトル Title_0、M4 タイトル Title_1</summary>
    public class TitleTests : Host
    {
        public TitleTests() : base("Title_0") { }

        readonly List<RectTransform> lstRows = new List<RectTransform>();
        RectTransform rectCursol;

        /// <summary>タイトルのシーン: 5 項目（GAME_START から EXIT）とカーソル、項目ごとのマウス入力</summary>
        T Title<T>() where T : UI_Title_base
        {
            PlayerLoop.Reset(typeof(T) == typeof(UI_Title_0) ? "Title_0" : "Title_1");
            // Clears every switch so that a flag set by an earlier test is not read as saved.
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            Common.g_GameState = Common.GAME_STATE.TITLE;
            MainCamera();
            Transform canvas = Canvas();
            var title = new GameObject("Title").AddComponent<T>();
            rectCursol = Rect("Cursol", canvas, -200, 100);
            for (int i = 0; i < 5; i++)
            {
                // Rows are stacked 50 apart from y 100, so row i sits at 100 - 50 * i: row 4 is at
                // -100, and the cursor starts level with row 0.
                RectTransform row = Rect("Row" + i, canvas, 0, 100 - 50 * i);
                row.gameObject.AddComponent<Text>();
                row.gameObject.AddComponent<EventTrigger>();
                UI_OptionBtnText mouse = title is UI_Title_0 ? row.gameObject.AddComponent<UI_Title_0_MouseInput>() : row.gameObject.AddComponent<UI_Title_1_MouseInput>();
                Set(mouse, "rectSelectTran", rectCursol);
                Set(mouse, "insUiTitle0", title);
                // The row index is used as the SELECT_MODE value; in these tests row 3 opens the
                // option scene and row 4 exits.
                Set(mouse, "enmTitle", (UI_Title_base.SELECT_MODE)i);
                lstRows.Add(row);
            }
            Set(title, "lstRect", lstRows);
            Set(title, "rctCursol", rectCursol);
            if (title is UI_Title_0)
            {
                // Only Title_0 needs the logo objects and the character animator.
                Set(title, "tblObj", new[] { new GameObject("Logo"), new GameObject("PushStart"), new GameObject("Back") });
                Set(title, "anim", new GameObject("Chara").AddComponent<Animator>());
            }
            // Two frames let the title run its start-up, where Title_1 moves the coins.
            PlayerLoop.Run(2);
            return title;
        }

        static UI_MsgBox WaitMessageBox()
        {
            UI_MsgBox box = null;
            // Waits up to 1200 frames until the box exists and its message is NONE, meaning no
            // answer has been given yet.
            Assert.True(PlayerLoop.RunUntil(() => (box = GameObject.Find("UI_MessageBox(Clone)")?.GetComponent<UI_MsgBox>()) != null
                                                  && box.GetMessage == UI_MsgBox.MESSAGE.NONE, 1200));
            return box;
        }

        static bool SavedOpeningSwitch()
        {
            // Clears the in-memory switches and then loads them, so a true result shows that the
            // switch was written to the save.
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            GameDataSaveLoad.GameSwitchLoad();
            return clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.OP_DEMO];
        }

        [Fact]
        public void Title0_CursorStopsAtTheEnds_AndGameStartRunsTheOpeningToStage1()
        {
            Title<UI_Title_0>();
            // Six moves against five rows show that the cursor clamps at row 4, and six moves the
            // other way bring it back to row 0.
            for (int i = 0; i < 6; i++) Tilt("Vertical", 1);
            Assert.Equal(lstRows[4].position.y, rectCursol.position.y);
            for (int i = 0; i < 6; i++) Tilt("Vertical", -1);
            Assert.Equal(lstRows[0].position.y, rectCursol.position.y);

            // Fire1 on game start opens the message box; a right tilt and Fire1 answer it, and
            // within 10 frames the scene becomes Stage1 with the opening switch saved.
            Press("Fire1");
            WaitMessageBox();
            Tilt("Horizontal", 1);
            Press("Fire1");

            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name != "Title_0", 10));
            Assert.Equal("Stage1", SceneManager.GetActiveScene().name);
            Assert.True(SavedOpeningSwitch());
        }

        [Fact]
        public void Title0_ByMouse_GameStartAnsweredNoGoesToTheOpening()
        {
            Title<UI_Title_0>();
            // Sending OnCursolIn to a row moves the cursor to it directly.
            lstRows[4].SendMessage("OnCursolIn");
            Assert.Equal(lstRows[4].position.y, rectCursol.position.y);

            Hover(lstRows[0].GetComponent<UI_Title_0_MouseInput>());
            Click(lstRows[0].GetComponent<UI_Title_0_MouseInput>());
            UI_MsgBox box = WaitMessageBox();
            // Answering with the box's child 1 leads to the Opning scene instead of Stage1, and it
            // also saves the switch.
            Hover(box.transform.GetChild(1).GetComponent<UI_MsgYesNoButton>());
            Click(box.transform.GetChild(1).GetComponent<UI_MsgYesNoButton>());

            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Opning", 10));
            Assert.True(SavedOpeningSwitch());
        }

        [Fact]
        public void Title0_OptionOpensOverTheTitle_AndExitQuits()
        {
            Title<UI_Title_0>();
            for (int i = 0; i < 3; i++) Tilt("Vertical", 1);
            Press("Fire1");
            // Option is loaded alongside the title, which stays loaded.
            Assert.Equal(new[] { "Title_0", "Option" }, PlayerLoop.LoadedScenes);

            // One more move reaches exit; the application quits and the active scene does not
            // change.
            Tilt("Vertical", 1);
            Press("Fire1");
            Assert.True(Application.HasQuit);
            Assert.Equal("Title_0", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void Title1_MovesCoinsToShopMoney_AndGameStartFadesToInterMission()
        {
            Common.Coins = 30;
            ShopCommon.ShopMoney = 100;
            Title<UI_Title_1>();
            // On start Title_1 moves the coins into shop money: 100 + 30 = 130, and the coins drop
            // to 0.
            Assert.Equal((130, 0), (ShopCommon.ShopMoney, Common.Coins));

            Press("Fire1");
            // Game start first shows the fade-out, and within 70 frames the scene becomes
            // InterMission.
            Assert.NotNull(GameObject.Find("UI_FadeOut(Clone)"));
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name != "Title_1", 70));
            Assert.Equal("InterMission", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void Title1_OptionOpensWithoutAFade_AndExitQuitsWithoutALoad()
        {
            Title<UI_Title_1>();
            Hover(lstRows[3].GetComponent<UI_Title_1_MouseInput>());
            Click(lstRows[3].GetComponent<UI_Title_1_MouseInput>());
            Assert.Equal(new[] { "Title_1", "Option" }, PlayerLoop.LoadedScenes);
            Assert.Null(GameObject.Find("UI_FadeOut(Clone)"));

            // Exit is expected to quit after 70 frames without loading any further scene.
            Tilt("Vertical", 1);
            Press("Fire1");
            PlayerLoop.Run(70);
            Assert.True(Application.HasQuit);
            Assert.Equal(new[] { "Title_1", "Option" }, PlayerLoop.LoadedScenes);
        }
    }
}
