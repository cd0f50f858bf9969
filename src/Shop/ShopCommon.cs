/*
 * Static shop state for the whole game: the level bought for each item, the shop money balance,
 * and a snapshot of buff values taken at game start. Coins earned in play move into the money
 * through CoinToShopMoney. Buying pays the price for the current level and raises it, and selling
 * refunds every level bought, with prices and effect points read from Database.ShopDatabase at the
 * same index. GameStartShopBufSave turns levels into buff values, which the ShopBuff_ properties
 * expose either raw or as percentages, so a stored 20 gives 1.2 as a multiplier.
 */
using Assets.script.Tool;
using UnityEngine;

namespace Assets.script.Shop
{
    /// <summary>
    /// ショップでスキルを購入した時に適用する処理
    /// </summary>
    public class ShopCommon : MonoBehaviour
    {
        public const int SHOP_LV = 5;

        /// <summary>
        /// ショップ情報の初期化
        /// </summary>
        public static void ShopDetailInit()
        {
            // Zeroes each level in place on whichever array is held now, including one assigned
            // through ShopDetail.
            for (int intFor1 = 0; intFor1 < tblShopDetail.Length; intFor1++)
            {
                tblShopDetail[intFor1] = 0;
            }
        }

        public static void LoadShopBuffDatabase()
        {
            // Levels are cleared first, so any level the load does not set ends at 0.
            ShopDetailInit();
            //ロード
            GameDataSaveLoad.ShopBuffLoad();
        }

        public static void SaveShopBuffDatabase()
        {
        }

        /// <summary>
        /// ゲームで稼いだコインをショップマネーに移し替える
        /// コインをここで0にする
        /// </summary>
        public static void CoinToShopMoney()
        {
            //ショップマネーに追加
            intShopMoney    += Common.Coins;
            //ゲームで稼いだコイン削除
            Common.Coins    = 0;

            // Only the shop money is saved here; a second call adds nothing because Coins is
            // already 0.
            GameDataSaveLoad.ShopMoneySave();
        }

        /// <summary>
        /// 所持金が足りているか判断
        /// </summary>
        public static bool isMoneyChk(int intPrice)
        {
            // Equal counts as enough: money 100 with price 100 returns true.
            return (intShopMoney >= intPrice) ? true : false;
        }

        /// <summary>
        /// 現在の所持レベルが１以上なら売却できる
        /// </summary>
        public static bool isItemLvChk(int intIndex)
        {
            // Any nonzero level can be sold; level 0 has nothing to refund.
            return (tblShopDetail[intIndex] != 0) ? true : false;
        }

        /// <summary>
        /// LvLimit以上を購入しない
        /// </summary>
        public static bool isBuyLvMax(int intIndex)
        {
            // Maxed once the level reaches LvLimit: with LvLimit 3, level 3 returns true.
            return (tblShopDetail[intIndex] >= Database.ShopDatabase[intIndex].LvLimit) ? true : false;
        }

        /// <summary>
        /// 現在Lvの値段分所持金から引き、Lvを増やす
        /// </summary>
        public static void BuyTransaction(int intIndex)
        {
            // Neither money nor level is checked here; isMoneyChk and isBuyLvMax provide those
            // checks. The price is the entry at the current level, so going from level 0 to 1
            // costs intPrice[0] and from 2 to 3 costs intPrice[2].
            intShopMoney -= Database.ShopDatabase[intIndex].intPrice[tblShopDetail[intIndex]];
            tblShopDetail[intIndex]++;
        }

        /// <summary>
        /// LvのMaxからそれぞれの値段分取得し、Lvを０にする
        /// </summary>
        public static void SellTransaction(int intIndex)
        {
            // Walks down from the current level, refunding each level's purchase price: level 3
            // returns intPrice[2] + intPrice[1] + intPrice[0], the full amount paid.
            for (int intW = tblShopDetail[intIndex]; intW > 0; intW--)
            {
                tblShopDetail[intIndex]--;
                intShopMoney += Database.ShopDatabase[intIndex].intPrice[tblShopDetail[intIndex]];
            }
            tblShopDetail[intIndex] = 0;
        }
        /// <summary>
        /// GameStart時のショップ効果の保存
        /// </summary>
        public static void GameStartShopBufSave()
        {
            // Starts at 1, so COSTUME_CHANGE at index 0 never gets a buff value; its level is read
            // straight from ShopDetail by the stand illustration.
            for (int intFor1 = 1; intFor1 < (int)SHOP_BUFF.MAX; intFor1++)
            {
                // Cleared first so an item sold since the last snapshot drops back to 0.
                tblShopBuffData[intFor1] = 0;
            }

            for (int intFor1 = 1; intFor1 < (int)SHOP_BUFF.MAX; intFor1++)
            {
                if (tblShopDetail[intFor1] > 0)
                {
                    // Level N reads intPoint[N - 1]: level 1 gives intPoint[0], level 3 gives
                    // intPoint[2]. Level 0 is skipped and stays 0.
                    tblShopBuffData[intFor1] = Database.ShopDatabase[intFor1].intPoint[tblShopDetail[intFor1] - 1];
                }
            }
        }

        #region プロパティ
        /// <summary>
        /// Indexed by SHOP_BUFF; each entry is the number of levels bought for that item.
        /// </summary>
        private static int[] tblShopDetail  = new int[(int)SHOP_BUFF.MAX];

        /// <summary>
        /// Changes only when GameStartShopBufSave runs, not on each purchase or sale.
        /// </summary>
        private static int[] tblShopBuffData= new int[(int)SHOP_BUFF.MAX];

        /// <summary>
        /// Shop balance, kept apart from Common.Coins earned during play.
        /// </summary>
        private static int intShopMoney     = 0;

        /// <summary>
        /// Each value indexes tblShopDetail, tblShopBuffData and Database.ShopDatabase alike, and
        /// MAX sizes both arrays.
        /// </summary>
        public enum SHOP_BUFF
        {
            COSTUME_CHANGE,
            HP,
            ATTACK,
            DEFENCE,
            MOVE_SPEED,
            SHOT_SPEED,
            LUCK,
            REGENE,
            MAGNET,
            ADD_EXP,
            ADD_COIN,
            ATTACK_DELAY,
            ADD_RECOVERY_POINT,
            AMYURET_DELAY,
            AMYURET_POWER,
            SHOOTING_HP,
            SHOOTING_POWER,
            SHOOTING_ZANKI,
            SAMON_DELAY,
            SAMON_POWER,
            MAX,
        }
       

        /// <summary>
        /// ショップ効果取得用
        /// </summary>
        #region ショップ
        //プレイヤーHP増加効果
        public static int ShopBuff_HP                   { get { return tblShopBuffData[(int)SHOP_BUFF.HP]; } }
        //プレイヤー攻撃力増加効果
        public static int ShopBuff_Attack               { get { return tblShopBuffData[(int)SHOP_BUFF.ATTACK]; } }
        //プレイヤー防御効果
        public static int ShopBuff_Deffence             { get { return tblShopBuffData[(int)SHOP_BUFF.DEFENCE]; } }
        //プレイヤー移動速度
        public static float ShopBuff_MoveSpeed          { get { return tblShopBuffData[(int)SHOP_BUFF.MOVE_SPEED] / 100f + 1f; } }
        //プレイヤー攻撃速度
        public static float ShopBuff_ShotSpeed          { get { return tblShopBuffData[(int)SHOP_BUFF.SHOT_SPEED] / 100f + 1f; } }
        //プレイヤー運
        public static int ShopBuff_Luck                 { get { return tblShopBuffData[(int)SHOP_BUFF.LUCK]; } }
        //プレイヤーの回復
        public static float ShopBuff_Regene             { get { return tblShopBuffData[(int)SHOP_BUFF.REGENE] / 100f; } }
        //プレイヤーのマグネット
        public static float ShopBuff_Magnet             { get { return tblShopBuffData[(int)SHOP_BUFF.MAGNET] / 100f + 1f; } }
        //獲得する経験値倍率
        public static float ShopBuff_Exp                { get { return tblShopBuffData[(int)SHOP_BUFF.ADD_EXP] / 100f; } }
        //獲得するコイン倍率
        public static float ShopBuff_Coin               { get { return tblShopBuffData[(int)SHOP_BUFF.ADD_COIN] / 100f + 1f; } }
        //プレイヤーのミスによる速度低下
        public static float ShopBuff_Delay              { get { return tblShopBuffData[(int)SHOP_BUFF.ATTACK_DELAY] / 100f; } }
        //プレイヤーエネルギー自然回復増加量
        public static float ShopBuff_AddRecovery        { get { return tblShopBuffData[(int)SHOP_BUFF.ADD_RECOVERY_POINT] / 100f; } }
        //エネルギー消費量効果
        public static float ShopBuff_AmyuretDelay        { get { return tblShopBuffData[(int)SHOP_BUFF.AMYURET_DELAY] / 100f + 1f; } }
        //エネルギー継続時間増加
        public static float ShopBuff_AmyuretEffctive    { get { return tblShopBuffData[(int)SHOP_BUFF.AMYURET_POWER] / 100f + 1f; } }
        //エネルギー射撃バグスター体力増加効果
        public static float ShopBuff_3DSht_Hp           { get { return tblShopBuffData[(int)SHOP_BUFF.SHOOTING_HP] / 100f + 1f; } }
        //エネルギー射撃バグスター攻撃力増加効果
        public static int ShopBuff_3DSht_Att            { get { return tblShopBuffData[(int)SHOP_BUFF.SHOOTING_POWER]; } }
        //エネルギー射撃ストック増加効果
        public static int ShopBuff_3DSht_Zanki          { get { return tblShopBuffData[(int)SHOP_BUFF.SHOOTING_ZANKI]; } }
        //お守り消費量
        public static float ShopBuff_Samon_Delay        { get { return tblShopBuffData[(int)SHOP_BUFF.SAMON_DELAY] / 100f; } }
        //お守り継続時間増加
        public static float ShopBuff_Samon_Effective    { get { return tblShopBuffData[(int)SHOP_BUFF.SAMON_POWER] / 100f; } }

        #endregion


        /// <summary>
        /// ショップ情報の参照用
        /// </summary>
        public static int[] ShopDetail
        {
            // Returns the live array, so writes into it change levels directly.
            get
            {
                return tblShopDetail;
            }
            set
            {
                // Replaces the whole table; every method indexes it by SHOP_BUFF, so the new array
                // needs SHOP_BUFF.MAX entries.
                tblShopDetail = value;
            }
        }

        /// <summary>
        /// ショップ情報参照用の所持金
        /// </summary>
        public static int ShopMoney
        {
            get
            {
                return intShopMoney;
            }
            set
            {
                intShopMoney = value;
            }
        }
        #endregion

    }
}
