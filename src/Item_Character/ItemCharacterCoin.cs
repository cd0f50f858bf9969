/*
 * Coin pickup: collecting it plays its sound and adds intPoint, scaled by the shop coin multiplier
 * and truncated to int, to Common.Coins.
 */
using UnityEngine;

namespace Assets.script.Item_Character
{
    /// <summary>
    /// 金貨アイテムキャラ
    /// </summary>
    public class ItemCharacterCoin : ItemCharacterBase
    {
        protected override void PlayerItemHit(Collider other)
        {
            base.PlayerItemHit(other);
            insAudioMake.PlaySe(adcGetSe);

            Common.Coins += (int)(intPoint * Shop.ShopCommon.ShopBuff_Coin);
        }
    }
}
