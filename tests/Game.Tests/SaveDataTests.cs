/*
 * Tests that the game's shared static state survives a save and load, and that the logo scene
 * picks its title scene from saved data. Each round trip follows the same order: set values, save,
 * overwrite them in memory, load, then assert. Overwriting before the load matters, because
 * otherwise a load that read nothing would still pass. Boot rebuilds the Logo scene and steps
 * frames until another scene becomes active.
 */
using Assets.script;
using Assets.script.Option;
using Assets.script.Shop;
using Assets.script.UI_Title_Logo;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>M1 起動の振り分け、M2 進行のセーブとロード</summary>
    public class SaveDataTests : Host
    {
        public SaveDataTests() : base("Logo") { }

        /// <summary>
        /// Resets the loop to Logo and adds a fresh UI_LogoSelect. It then steps up to 60 frames
        /// until the active scene changes and returns that scene's name. If no change happens it
        /// returns "Logo" and the caller's assertion fails.
        /// </summary>
        static string Boot()
        {
            PlayerLoop.Reset("Logo");
            new GameObject("Logo").AddComponent<UI_LogoSelect>();
            PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name != "Logo", 60);
            return SceneManager.GetActiveScene().name;
        }

        [Fact]
        public void Boot_GoesToTitle0_UntilTheOpeningSwitchIsSaved()
        {
            // A table sized to MAX with every entry false, so nothing yet points the boot to
            // Title_1.
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            Assert.Equal("Title_0", Boot());

            // The opening switch is saved and then cleared in memory, so the second boot can only
            // learn of it from the saved data.
            clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.OP_DEMO] = true;
            GameDataSaveLoad.GameSwitchSave();
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            Assert.Equal("Title_1", Boot());
        }

        [Fact]
        public void GameDataSave_IsReadBackByGameDataLoad()
        {
            // Every value here differs from the zeros set before the load, so each assertion can
            // only pass if the load restored it.
            Common.ProgressStage = 3;
            Common.ProgressSamonStage = 2;
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.SV2_DEMO] = true;
            ShopCommon.ShopDetail = new int[20];
            ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.HP] = 4;
            ShopCommon.ShopMoney = 1234;
            UI_OptionParent.BgmVolume = 40;
            UI_OptionParent.VoiceVolume = 100;
            GameDataSaveLoad.GameDataSave();

            // Clears every saved field, which makes the later asserts depend on GameDataLoad
            // alone.
            Common.ProgressStage = Common.ProgressSamonStage = 0;
            clsGameSwitch.GameSwitch = new bool[(int)clsGameSwitch.GAME_SWITCH_NO.MAX];
            ShopCommon.ShopDetail = new int[20];
            ShopCommon.ShopMoney = 0;
            UI_OptionParent.BgmVolume = UI_OptionParent.VoiceVolume = 0;
            GameDataSaveLoad.GameDataLoad();

            Assert.Equal((3, 2), (Common.ProgressStage, Common.ProgressSamonStage));
            Assert.True(clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.SV2_DEMO]);
            Assert.Equal(4, ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.HP]);
            Assert.Equal(1234, ShopCommon.ShopMoney);
            // The volumes come back as floats, so the expected tuple uses 40f and 100f.
            Assert.Equal((40f, 100f), (UI_OptionParent.BgmVolume, UI_OptionParent.VoiceVolume));
        }

        [Fact]
        public void GameDataLoad_WithoutASave_GivesTheDefaults()
        {
            // No save is written in this test, so the load must replace these odd values with
            // defaults: stage 0, money 0, twenty zero buff levels and effect volume 80.
            Common.ProgressStage = 5;
            ShopCommon.ShopMoney = 9;
            UI_OptionParent.SeVolume = 0;
            GameDataSaveLoad.GameDataLoad();

            Assert.Equal(0, Common.ProgressStage);
            Assert.Equal(0, ShopCommon.ShopMoney);
            Assert.Equal(new int[20], ShopCommon.ShopDetail);
            Assert.Equal(80f, UI_OptionParent.SeVolume);
        }

        [Fact]
        public void GameSwitchLoad_FitsASavedTableOfAnotherLength()
        {
            // Writes a two-entry switch table under the GameSwitch key. The load must resize it to
            // MAX entries, keep entry 1 true and leave OP_DEMO false.
            ES3.Save<bool[]>("GameSwitch", new[] { false, true }, strDir + "\\Save\\WordnyaRevenge.sav");
            GameDataSaveLoad.GameSwitchLoad();

            Assert.Equal((int)clsGameSwitch.GAME_SWITCH_NO.MAX, clsGameSwitch.GameSwitch.Length);
            Assert.True(clsGameSwitch.GameSwitch[1]);
            Assert.False(clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.OP_DEMO]);
        }
    }
}
