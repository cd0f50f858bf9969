/*
 * Builds the InterMission scene by hand and then drives it with keyboard and mouse input, checking
 * the static game state that results. The scene has stage tiles on a survival page and a shooting
 * page, page arrows, a hint and a check box, a five-button loadout panel with amulet arrows, and a
 * hidden twelve-icon weapon window. InterMission first sets the static progress, equipment and
 * selection values, because they persist between tests. It then wires every private field with Set
 * and runs three frames. ToLoadout confirms a stage and waits until stage select hands over, and
 * the loadout tests start from there.
 */
using System.Collections.Generic;
using Assets.script;
using Assets.script.Gallery;
using Assets.script.Shop;
using Assets.script.SubWeponInfo;
using Assets.script.UI_ButtonControl;
using Assets.script.UI_DemoSkip;
using Assets.script.UI_HintTip;
using Assets.script.UI_InterMission;
using Assets.script.UI_MessageBox;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>M9 ステージセレクト、M10 出撃前のサブ選択（InterMission シーン）</summary>
    public class InterMissionTests : Host
    {
        public InterMissionTests() : base("InterMission") { }

        UI_StageSelect insStageSelect;
        UI_SubWeponSelect insSubWepon;
        GameObject objEquipWindow, objChkMark;
        Text txtStageName, txtHint;
        readonly List<UI_Button_SubWeponBtn> lstButtons = new List<UI_Button_SubWeponBtn>();

        static T Button<T>(string name, Transform parent, float x, float y) where T : Component
        {
            // Each button gets an Image and an EventTrigger before the component T is added.
            RectTransform rect = Rect(name, parent, x, y);
            rect.gameObject.AddComponent<Image>();
            rect.gameObject.AddComponent<EventTrigger>();
            return rect.gameObject.AddComponent<T>();
        }

        /// <summary>ステージの並び（タイル）: 名前 "StageN"、シーン "SceneN"、解放進行値 N-1</summary>
        static StageSelectChanges Tiles(Transform page, string prefix, int count, bool isShooting)
        {
            // The array always has five slots whatever count is. With count 4, as on the shooting
            // page, the last slot stays null. Tiles sit 200 apart on x, and tile i opens at
            // progress i. With progress 1, for example, Stage1 and Stage2 are open.
            var tiles = new UI_StageSelectSceneChange[5];
            for (int i = 0; i < count; i++)
            {
                RectTransform tile = Rect(prefix + (i + 1), page, 200 * i, 0);
                tiles[i] = tile.gameObject.AddComponent<UI_StageSelectSceneChange>();
                Set(tiles[i], "strChangeSceneName", prefix + (i + 1));
                Set(tiles[i], "strStageNameOut", "name" + (i + 1));
                Set(tiles[i], isShooting ? "intOpenSamonProgress" : "intOpenSuviverProgress", i);
            }
            return new StageSelectChanges { StageSelectChange = tiles };
        }

        static Text Label(string name, Transform parent) => Rect(name, parent).gameObject.AddComponent<Text>();

        /// <summary>InterMission シーン: ステージセレクト、ページ矢印、ヒント、チェックボックス、サブ選択、初期武器ウィンドウ</summary>
        void InterMission(int intProgress, int intSamonProgress)
        {
            // Static state survives from one test to the next, so every value the scene reads at
            // start is set here before anything is built. The state starts at TITLE, and the first
            // test expects GO once start-up has run.
            Common.ProgressStage = intProgress;
            Common.ProgressSamonStage = intSamonProgress;
            Common.g_GameState = Common.GAME_STATE.TITLE;
            Common.equipWepon[0] = 0;
            Common.EquipAmuret = Common.SELECT_AMURET.CURE;
            Common.EquipSamon = Common.SELECT_SAMON.GOBLIN;
            UI_StageSelect.enmSelectStage = UI_StageSelect.STAGE_SELECT.STAGE_1;
            UI_StageSelect.enmSelect3DStage = UI_StageSelect.STAGE_SELECT3D.STAGE3D_1;
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            MainCamera();
            Transform canvas = Canvas();

            Transform space = Rect("StageSelectSpace", canvas);
            Transform pages = Rect("Pages", space);
            Transform page2d = Rect("Survival", pages);
            Transform page3d = Rect("Shooting", pages, 0, -384);
            var page = Rect("PageChange", canvas);
            Rect("Up", page).gameObject.AddComponent<Image>();
            Rect("Down", page).gameObject.AddComponent<Image>();
            var hint = Rect("Hint", canvas).gameObject.AddComponent<UI_HintTips>();
            Set(hint, "txtHint", txtHint = Label("HintText", canvas));
            var chk = Rect("HowToPlay", canvas).gameObject.AddComponent<UI_ChkBox>();
            Set(chk, "objChkMark", objChkMark = Rect("Check", chk.transform).gameObject);

            Transform sub = Rect("SubWeponSetting", canvas, 1000, 0);
            insSubWepon = sub.gameObject.AddComponent<UI_SubWeponSelect>();
            // Stage select controls input at start. The loadout panel is expected to become
            // enabled only after a stage is confirmed, which ToLoadout checks.
            insSubWepon.enabled = false;

            insStageSelect = new GameObject("StageSelect").AddComponent<UI_StageSelect>();
            Set(insStageSelect, "imgStageSelect", Rect("Picture", canvas).gameObject.AddComponent<Image>());
            Set(insStageSelect, "tranStageSelect", page2d);
            Set(insStageSelect, "tran3dStageSelect", page3d);
            Set(insStageSelect, "txtStageHintOut", Label("Tips", canvas));
            // Index 0 is the survival page with five tiles, and index 1 is the shooting page with
            // four.
            Set(insStageSelect, "tblInsStageSelectChanges", new[] { Tiles(page2d, "Stage", 5, false), Tiles(page3d, "Samon", 4, true) });
            Set(insStageSelect, "insUI_StageSelectPageChange", page.gameObject.AddComponent<UI_StageSelectPageChange>());
            Set(insStageSelect, "txtStageNameOut", txtStageName = Label("StageName", canvas));
            Set(insStageSelect, "insHintTips", hint);
            Set(insStageSelect, "strOpenHint_Upper", "upper");
            Set(insStageSelect, "strOpenHint_Down", "down");
            Set(insStageSelect, "tranSubWeponSetting", sub);
            Set(insStageSelect, "tranStageSelectSpace", space);
            // The tests expect StageSelectSpace at x -1000 after moving into the loadout, and back
            // at 0 on return to stage select.
            Set(insStageSelect, "fStageSelectXpos", -1000f);
            Set(insStageSelect, "fSubSelectXpos", 0f);
            Set(insStageSelect, "imgSelectCursol", Rect("StageCursol", canvas).gameObject.AddComponent<Image>());
            Set(insStageSelect, "insChkBox", chk);

            // サブ選択: 5 つのボタン、アミュレットのボタンの下に左右の矢印、アミュレットと召喚の一覧
            var amulet = Rect("AmuletList", sub).gameObject.AddComponent<UI_AmuletEffectiveOut>();
            var samon = Rect("SamonList", sub).gameObject.AddComponent<UI_SamonEffectiveOut>();
            foreach (UI_AmuretSamoParent list in new UI_AmuretSamoParent[] { amulet, samon })
            {
                Set(list, "intInitLimit", list == amulet ? 2 : 3);
                Set(list, "txtSubName", Label("Name", list.transform));
                Set(list, "txtSubTips", Label("Tips", list.transform));
                Set(list, "txtSubDelay", Label("Delay", list.transform));
            }
            var rects = new List<RectTransform>();
            for (int i = 0; i < 5; i++)
            {
                // Buttons stack downward 100 apart starting at y 200, and button i gets
                // SELECT_INDEX i. The loadout test moves through them one downward tilt at a time.
                var button = Button<UI_Button_SubWeponBtn>("SubButton" + i, sub, 0, 200 - 100 * i);
                button.enmSubBtnPtn = (UI_SubWeponSelect.SELECT_INDEX)i;
                button.UiSubWeponSelect = insSubWepon;
                lstButtons.Add(button);
                rects.Add((RectTransform)button.transform);
            }
            for (int i = 0; i < 2; i++)
            {
                // The arrows are children of button 2. Left is created first, so Right is child 1,
                // which the mouse test fetches with GetChild(1).
                var arrow = Button<UI_Button_AmyuSamon_Select>(i == 0 ? "Left" : "Right", lstButtons[2].transform, i == 0 ? -100 : 100, 0);
                arrow.gameObject.AddComponent<Animator>();
                Set(arrow, "enmPtn", i);
                Set(arrow, "insUI_AmuretSamoParent", amulet);
            }

            objEquipWindow = Rect("EquipWindow", canvas).gameObject;
            objEquipWindow.SetActive(false);
            Transform equip = Rect("Equip", objEquipWindow.transform);
            equip.gameObject.AddComponent<Animator>();
            Transform layout = Rect("Layout", equip);
            // Six icons per row, 100 apart. For example, icon 7 is in column 1 of the second row,
            // at (100, -100).
            for (int i = 0; i < 12; i++) Button<UI_Button_EquipSelect>("Icon" + i, layout, 100 * (i % 6), -100 * (i / 6)).GetComponent<Image>();
            // Icon i carries weapon id i, so the grid cell chosen decides the value written to
            // Common.equipWepon[0].
            for (int i = 0; i < 12; i++) Set(layout.GetChild(i).GetComponent<UI_Button_EquipSelect>(), "enmWeponId", (ItemLv.WEPON_ID)i);
            var insEquip = equip.gameObject.AddComponent<UI_InitEquipChange>();
            Set(insEquip, "tranSerectCursol", Rect("EquipCursol", equip).gameObject.AddComponent<Image>().rectTransform);
            Set(insEquip, "txtWeponName", Label("WeponName", equip));
            Set(insEquip, "txtTipsOut", Label("WeponTips", equip));
            Set(insEquip, "insHintTips", hint);

            Set(insSubWepon, "insUI_StageSelect", insStageSelect);
            Set(insSubWepon, "objEquipWindow", objEquipWindow);
            Set(insSubWepon, "insAmuletSelect", amulet);
            Set(insSubWepon, "insSamonSelect", samon);
            Set(insSubWepon, "lstTargetRect", rects);
            Set(insSubWepon, "rtrnCursol", Rect("SubCursol", sub));
            // Three frames let the scene's start-up run before the test's first input.
            PlayerLoop.Run(3);
        }

        /// <summary>サバイバーのステージを決定して、サブ選択に操作が移るまで</summary>
        void ToLoadout()
        {
            Press("Fire1");
            // Waits up to 120 frames for stage select to disable itself, then runs one more frame
            // before the caller's next input.
            Assert.True(PlayerLoop.RunUntil(() => !insStageSelect.enabled, 120));
            PlayerLoop.Frame();
        }

        [Fact]
        public void StageSelect_PicksAmongOpenStages_AndConfirmHandsOverToTheLoadout()
        {
            // With 25 coins and 5 shop money, the test expects 30 shop money and 0 coins after
            // start-up. Zeroing the value and reloading it shows that the 30 was saved.
            Common.Coins = 25;
            ShopCommon.ShopMoney = 5;
            InterMission(1, 0);
            Assert.Equal((30, 0), (ShopCommon.ShopMoney, Common.Coins));
            Assert.Equal(Common.GAME_STATE.GO, Common.g_GameState);
            ShopCommon.ShopMoney = 0;
            GameDataSaveLoad.ShopMoneyLoad();
            Assert.Equal(30, ShopCommon.ShopMoney);

            // With progress 1 only Stage1 and Stage2 are open, so four right tilts stop at STAGE_2
            // instead of going past it or wrapping. One left tilt then returns to stage 1.
            for (int i = 0; i < 4; i++) Tilt("Horizontal", 1);
            Assert.Equal(UI_StageSelect.STAGE_SELECT.STAGE_2, insStageSelect.SelectStage);
            Assert.Equal("ステージ 2 : name2", txtStageName.text);
            Assert.Equal("←→……選択　A……決定", txtHint.text);
            Tilt("Horizontal", -1);
            Assert.Equal("ステージ 1 : name1", txtStageName.text);
            Assert.Equal("Stage1", insSubWepon.KeepSceneName_Suviver);
            Assert.False(objChkMark.activeSelf);

            ToLoadout();
            Assert.True(insSubWepon.enabled);
            Assert.Equal(-1000f, GameObject.Find("StageSelectSpace").transform.localPosition.x);
        }

        [Fact]
        public void StageSelect_ShootingPageOpensAfterStage2_AndItsStageLoads()
        {
            InterMission(1, 1);
            Tilt("Vertical", 1);
            // Progress 1 keeps the shooting page shut, so a downward tilt leaves the type at
            // NORMAL.
            Assert.Equal(UI_StageSelect.STAGE_TYPE.NORMAL, insStageSelect.enmStagetype);

            // Resetting the loop drops the first build before the scene is built again with
            // progress 2.
            PlayerLoop.Reset("InterMission");
            InterMission(2, 1);
            Tilt("Vertical", 1);
            PlayerLoop.Run(10);
            Assert.Equal(UI_StageSelect.STAGE_TYPE.SHOTING, insStageSelect.enmStagetype);
            Assert.Equal("down", txtHint.text);
            // Samon progress 1 opens the first two shooting tiles, so three right tilts stop on
            // Samon2, and confirming loads that scene.
            for (int i = 0; i < 3; i++) Tilt("Horizontal", 1);
            Assert.Equal("召喚獣戦 2 : name2", txtStageName.text);
            Press("Fire1");
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Samon2", 60));
        }

        [Fact]
        public void StageSelect_CancelFadesBackToTitle1()
        {
            InterMission(0, 0);
            Press("Fire2");
            // Cancel from stage select is expected to reach Title_1 within 70 frames.
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Title_1", 70));
        }

        [Fact]
        public void SamonOpenChk_ShowsTheNoticeOnce_AndSavesItsSwitch()
        {
            InterMission(3, 1);
            var chk = new GameObject("SamonOpen").AddComponent<UI_SamonOpenChk>();
            Set(chk, "intOpenLv", 3);
            Set(chk, "intOpenSamonLv", 1);
            Set(chk, "OpenGameSwitch", clsGameSwitch.GAME_SWITCH_NO.OPEN_SAMON_SKILL);
            // With progress 3 and samon progress 1, one frame is enough for the notice to switch
            // the state to MSG_BOX.
            PlayerLoop.Frame();
            Assert.Equal(Common.GAME_STATE.MSG_BOX, Common.g_GameState);
            // 300 frames with no input leave the notice up, so only a confirm closes it.
            PlayerLoop.Run(300);
            Assert.Equal(Common.GAME_STATE.MSG_BOX, Common.g_GameState);
            Assert.NotNull(GameObject.Find("UI_MessageBox_OkOnly(Clone)"));
            Press("Fire1");
            Assert.True(PlayerLoop.RunUntil(() => Common.g_GameState == Common.GAME_STATE.GO, 30));
            // Clearing the switches in memory and then reloading them shows the switch was written
            // to the save.
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            GameDataSaveLoad.GameSwitchLoad();
            Assert.True(clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.OPEN_SAMON_SKILL]);

            // With the switch already on, a second checker is expected to leave the state at GO.
            Set(new GameObject("SamonOpen2").AddComponent<UI_SamonOpenChk>(), "OpenGameSwitch", clsGameSwitch.GAME_SWITCH_NO.OPEN_SAMON_SKILL);
            PlayerLoop.Frame();
            Assert.Equal(Common.GAME_STATE.GO, Common.g_GameState);
        }

        [Fact]
        public void Loadout_WeponAmuletSamonThenStart()
        {
            InterMission(1, 2);
            // Set to another scene name first, so the final assertion shows that starting the
            // stage overwrites it with "Stage2".
            UI_Gallery_Parent.gBeforeSceneName = "Gallery"; // ギャラリーに寄ったあと
            Tilt("Horizontal", 1);
            ToLoadout();

            // The first downward tilt is expected to reach button 1, which opens the weapon
            // window.
            Tilt("Vertical", 1);
            Press("Fire1");
            Assert.True(objEquipWindow.activeSelf);
            // Waits 61 frames before moving inside the window.
            PlayerLoop.Run(61);
            // One step right and one step down on the six-column grid go from icon 0 to icon 1 to
            // icon 7, hence equipWepon[0] = 7.
            Tilt("Horizontal", 1);
            Tilt("Vertical", 1);
            Press("Fire1");
            Assert.Equal(7, Common.equipWepon[0]);
            Assert.True(PlayerLoop.RunUntil(() => !objEquipWindow.activeSelf, 70));

            // Button 2 and three right tilts starting from CURE are expected to land on ICE and
            // show its name in the amulet list.
            Tilt("Vertical", 1);
            Press("Fire1");
            Tilt("Horizontal", 1);
            Tilt("Horizontal", 1);
            Tilt("Horizontal", 1);
            Press("Fire1");
            Assert.Equal(Common.SELECT_AMURET.ICE, Common.EquipAmuret);
            Assert.Equal("アイスジェム", GameObject.Find("AmuletList/Name").GetComponent<Text>().text);

            // Button 3 and three right tilts, with samon progress 2, are expected to move the
            // summon from GOBLIN to OGRE.
            Tilt("Vertical", 1);
            Press("Fire1");
            for (int i = 0; i < 3; i++) Tilt("Horizontal", 1);
            Press("Fire1");
            Assert.Equal(Common.SELECT_SAMON.OGRE, Common.EquipSamon);

            // The last button starts the chosen stage.
            Tilt("Vertical", 1);
            Press("Fire1");
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Stage2", 60));
            Assert.Equal("Stage2", UI_Gallery_Parent.gBeforeSceneName);
        }

        [Fact]
        public void Loadout_ByMouse_CancelsAndConfirmsByLeaving_ThenReturns()
        {
            InterMission(1, 0);
            ToLoadout();
            Hover(lstButtons[2]);
            Click(lstButtons[2]);
            var right = lstButtons[2].transform.GetChild(1).GetComponent<UI_Button_AmyuSamon_Select>();
            Hover(right);
            Click(right);
            // A right-button press while the arrow is active cancels, and the amulet stays CURE.
            Input.SetMouseButton(1, true);
            PlayerLoop.Frame();
            Input.SetMouseButton(1, false);
            PlayerLoop.Frame();
            Assert.Equal(Common.SELECT_AMURET.CURE, Common.EquipAmuret);

            Click(lstButtons[2]);
            Hover(right);
            Click(right);
            // Moving the cursor off the arrow confirms the choice shown, FIRE. A later click on
            // the arrow no longer changes it.
            right.SendMessage("OnCursolOut");
            PlayerLoop.Frame();
            Assert.Equal(Common.SELECT_AMURET.FIRE, Common.EquipAmuret);
            Click(right);
            Assert.Equal(Common.SELECT_AMURET.FIRE, Common.EquipAmuret);

            Hover(lstButtons[3]);
            // With samon progress 0 the summon stays GOBLIN after button 3 is clicked.
            Click(lstButtons[3]);
            Assert.Equal(Common.SELECT_SAMON.GOBLIN, Common.EquipSamon);

            Hover(lstButtons[0]);
            // Clicking button 0 returns to stage select. The space slides back to x 0, stage
            // select is enabled again and the loadout panel is disabled.
            Click(lstButtons[0]);
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("StageSelectSpace").transform.localPosition.x == 0, 120));
            Assert.True(insStageSelect.enabled);
            Assert.False(insSubWepon.enabled);
        }
    }
}
