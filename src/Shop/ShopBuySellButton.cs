/*
 * A shop button that, on hover, stores its own BUY_SALE_CANCEL_INDEX in the shared ShopDataSet.
 * When clicked while the left mouse button is down, it asks that ShopDataSet to run the
 * transaction for the same value.
 */
using Assets.script.UI_ButtonControl;
using UnityEngine;

namespace Assets.script.Shop
{
    /// <summary>
    /// ショップ購入売却ボタン
    /// </summary>
    public class ShopBuySellButton : UI_ButtonBase
    {
        [SerializeField]
        [Tooltip("ショップ管理クラス")]
        ShopDataSet shopDataSet;
        [SerializeField]
        [Tooltip("購入返品ボタン定数")]
        ShopDataSet.BUY_SALE_CANCEL_INDEX enmButton;
        
        protected override void CursolEnterProc()
        {
            base.CursolEnterProc();
            shopDataSet.SetBuySaleIndex = (int)enmButton;
        }
        protected override void CursolClickProc()
        {
            base.CursolClickProc();
            //クリック時に取引実行
            if (Input.GetMouseButton(0))
            {
                shopDataSet.TyukeiTransaction(enmButton);
            }
        }
    }
}
