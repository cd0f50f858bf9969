/*
 * Tests the shop scene. Shop seeds the money and buff levels, saves them, and builds a ShopDataSet
 * with its item prefab, info panel, buy and sale window, hint and costume portrait. Deal opens
 * that window on the current item and confirms a button. The asserts read ShopCommon's money and
 * levels, the price texts, and the values loaded back from the save after money is overwritten.
 */
using Assets.script;
using Assets.script.Shop;
using Assets.script.UI;
using Assets.script.UI_HintTip;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>M11 ショップ</summary>
    public class ShopTests : Host
    {
        public ShopTests() : base("Shop")
        {
            Tables();
            Database.ShopDatabase = new DatabaseShopItem[20];
        }

        readonly Sprite sprDress = new Sprite();
        Transform tranContents;
        Text txtInfo;

        /// <summary>Shop シーン: ShopParent（ShopDataSet）、商品のプレハブ（画像・価格・星 5 つ）、購入・返品ウィンドウ、着替える立ち絵</summary>
        void Shop(int intMoney, params int[] tblLevels)
        {
            // The levels are copied from slot 0, so Shop(10000, 0, 5) puts item 0 at level 0 and
            // item 1 at level 5. Saving here makes these values the baseline that later loads can
            // restore.
            Common.ProgressStage = Common.ProgressSamonStage = 0;
            Common.g_GameState = Common.GAME_STATE.GO;
            ShopCommon.ShopMoney = intMoney;
            ShopCommon.ShopDetail = new int[(int)ShopCommon.SHOP_BUFF.MAX];
            tblLevels.CopyTo(ShopCommon.ShopDetail, 0);
            GameDataSaveLoad.ShopBuffSave();
            MainCamera();
            Transform canvas = Canvas();

            GameObject objItem = PlayerLoop.Prefab("ShopItem");
            var stars = new Image[5];
            Rect("Image", objItem.transform).gameObject.AddComponent<Image>();
            Rect("Price", objItem.transform).gameObject.AddComponent<Text>();
            for (int i = 0; i < 5; i++) stars[i] = Rect("Star" + i, objItem.transform).gameObject.AddComponent<Image>();
            // Each item prefab carries five star images, set as imgStarts.
            Set(objItem.AddComponent<ShopItems>(), "imgStarts", stars);

            var objShop = Rect("ShopParent", canvas).gameObject;
            var shop = objShop.AddComponent<ShopDataSet>();
            Set(shop, "objShopPre", objItem);
            Set(shop, "insScrViewContents", tranContents = Rect("Contents", canvas));
            Set(shop, "imgCursol", Rect("Cursol", canvas).gameObject.AddComponent<Image>());
            Transform info = Rect("Info", canvas);
            Rect("Name", info).gameObject.AddComponent<Text>();
            txtInfo = Rect("Tips", info).gameObject.AddComponent<Text>();
            Set(shop, "trnShopInfo", info);
            Set(shop, "imgBuySaleCursol", Rect("BuySaleCursol", canvas).gameObject.AddComponent<Image>());
            Transform window = Rect("BuySale", canvas);
            foreach (string name in new[] { "Buy", "Sale", "Cancel" })
            {
                RectTransform button = Rect(name, window);
                button.gameObject.AddComponent<Image>();
                Rect("Text", button).gameObject.AddComponent<Text>();
            }
            Rect("ItemName", window).gameObject.AddComponent<Text>();
            Set(shop, "trnBuySale", window);
            var hint = Rect("Hint", canvas).gameObject.AddComponent<UI_HintTips>();
            Set(hint, "txtHint", Rect("HintText", canvas).gameObject.AddComponent<Text>());
            Set(shop, "insHint", hint);
            var stand = Rect("Stand", canvas).gameObject.AddComponent<UI_Stand_ClothChange>();
            Rect("Picture", stand.transform).gameObject.AddComponent<Image>();
            Set(stand, "sprAnotherCloth", sprDress);
            Set(shop, "insStand", stand);
            Set(shop, "imgNoCtrl", Rect("NoCtrl", canvas).gameObject.AddComponent<Image>());
            PlayerLoop.Run(2);
        }

        /// <summary>今の商品で購入・返品ウィンドウを開き、BUY(0) / SALE(1) を選んで決定する</summary>
        static void Deal(int intButton)
        {
            // Opens the window with Fire1 and tilts right twice to reach Cancel at index 2. The
            // loop then tilts left once per step down to the button: twice for BUY(0), once for
            // SALE(1). A second Fire1 confirms.
            Press("Fire1");
            PlayerLoop.Frame();
            Tilt("Horizontal", 1);
            Tilt("Horizontal", 1);
            for (int i = 2; i > intButton; i--) Tilt("Horizontal", -1);
            Press("Fire1");
            PlayerLoop.Run(4);
        }

        [Fact]
        public void Shop_BuysWhileMoneyLasts_SellsEveryLevelBack_AndSaves()
        {
            Shop(800);
            // Fifteen items are listed, and one tilt moves to item 1, whose tip reads "HP +10".
            Assert.Equal(15, tranContents.childCount);
            Tilt("Horizontal", 1);
            Assert.Equal("HP +10", txtInfo.text);
            // From 800, two buys cost 300 in all and reach level 2. The next price reads 400, so
            // the third buy leaves 100 and the fourth is refused.
            Deal(0);
            Deal(0);
            Assert.Equal((2, 500), (ShopCommon.ShopDetail[1], ShopCommon.ShopMoney));
            Assert.Equal("400", tranContents.GetChild(1).GetChild(1).GetComponent<Text>().text);
            Deal(0);
            Deal(0);
            Assert.Equal((3, 100), (ShopCommon.ShopDetail[1], ShopCommon.ShopMoney));
            Press("Fire2");
            PlayerLoop.Run(4);

            // Selling returns every level and all 800. Loading after money is zeroed shows the
            // sale was saved.
            Deal(1);
            Assert.Equal((0, 800), (ShopCommon.ShopDetail[1], ShopCommon.ShopMoney));
            ShopCommon.ShopMoney = 0;
            GameDataSaveLoad.ShopBuffLoad();
            Assert.Equal((0, 800), (ShopCommon.ShopDetail[1], ShopCommon.ShopMoney));
        }

        [Fact]
        public void Shop_RefusesPastTheLevelLimit_AndTheCostumeChangesThePortrait()
        {
            // Item 1 starts at level 5. A buy changes nothing, and its price reads "Sold Out".
            Shop(10000, 0, 5);
            Tilt("Horizontal", 1);
            Deal(0);
            Assert.Equal((5, 10000), (ShopCommon.ShopDetail[1], ShopCommon.ShopMoney));
            Assert.Equal("Sold Out", tranContents.GetChild(1).GetChild(1).GetComponent<Text>().text);
            Press("Fire2");
            PlayerLoop.Run(4);

            // Buying item 0 costs 500, and within 300 frames the portrait switches to the dress
            // sprite.
            Tilt("Horizontal", -1);
            Deal(0);
            Assert.Equal((1, 9500), (ShopCommon.ShopDetail[0], ShopCommon.ShopMoney));
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Stand/Picture").GetComponent<Image>().sprite == sprDress, 300));
        }

        [Fact]
        public void Shop_CancelSavesAndGoesBackToTitle1()
        {
            Shop(300);
            // Money changed after the scene is built must be what Fire2 saves on its way back to
            // Title_1.
            ShopCommon.ShopMoney = 700;
            Press("Fire2");
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Title_1", 70));
            ShopCommon.ShopMoney = 0;
            GameDataSaveLoad.ShopBuffLoad();
            Assert.Equal(700, ShopCommon.ShopMoney);
        }

        [Fact]
        public void ShopLevels_BecomeBattleBuffsAtStageStart()
        {
            ShopCommon.ShopDetail = new int[(int)ShopCommon.SHOP_BUFF.MAX];
            // Levels 2 in slot 1 and 3 in slot 3 become an HP buff of 20 and a defence buff of 3
            // after one InitLoad frame; attack stays 0.
            new[] { 0, 2, 0, 3 }.CopyTo(ShopCommon.ShopDetail, 0);
            Common.equipWepon[0] = 0;
            new GameObject("InitLoad").AddComponent<InitLoad>();
            PlayerLoop.Frame();
            Assert.Equal(20, ShopCommon.ShopBuff_HP);
            Assert.Equal(3, ShopCommon.ShopBuff_Deffence);
            Assert.Equal(0, ShopCommon.ShopBuff_Attack);
        }
    }
}
