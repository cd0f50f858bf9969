/*
 * Preloads one stand-illustration sprite for each facial pattern when the component wakes, then
 * lets event scripts show one of them on an Image. The costume set is used if the costume-change
 * shop upgrade count in ShopCommon.ShopDetail is at least 1, and the normal set otherwise.
 */
using Assets.script.Shop;
using UnityEngine;
using UnityEngine.UI;
using Assets.script.StandIrastConvert;

namespace Assets.script.FungusCode
{
    public class FungusStandIrast : UI_StandIrastShopChangeBase
    {
        /// <summary>
        /// Indexed by FACIAL_PATERN and filled once in AwakeProc, so a later change only reads from
        /// this cache.
        /// </summary>
        Sprite[] tblLoadSprite = new Sprite[(int)FACIAL_PATERN.MAX];
        protected override void AwakeProc()
        {
            base.AwakeProc();

            // The costume choice is made only at wake, so an upgrade bought later does not change
            // these sprites until the component is created again.
            if (ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.COSTUME_CHANGE] >= 1)
            {
                for (int i = 0; i < (int)FACIAL_PATERN.MAX; i++)
                {
                    // The path is the folder prefix plus the facial name; Resources.Load returns
                    // null if no sprite exists at that path.
                    tblLoadSprite[i] = Resources.Load<Sprite>(RESOURCES_DRESS + tblFacialName[i]);
                }
            }
            else
            {
                for (int i = 0; i < (int)FACIAL_PATERN.MAX; i++)
                {
                    tblLoadSprite[i] = Resources.Load<Sprite>(RESOURCES_NORMAL + tblFacialName[i]);
                }
            }
        }

        /// <summary>
        /// スタンドイラストの検索
        /// </summary>
        public void EventStandChange(Image img,FACIAL_PATERN enmFacial)
        {
            // A FACIAL_PATERN of MAX would be out of range for this array.
            img.sprite = tblLoadSprite[(int)enmFacial];
        }
        
    }
}
