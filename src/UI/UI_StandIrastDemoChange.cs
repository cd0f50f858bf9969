/*
 * Keeps a second portrait image layered with the first by copying the first image's sprite and
 * colour. When the costume is owned, it shows the dress sprite that matches the first image's
 * expression instead. The base class loads the dress sprites in Start before calling StartProc, so
 * the sprites exist by the time Update maps sprite names.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Assets.script.UI
{
    public class UI_StandIrastDemoChange : UI_Stand_IrastChange
    {

        private string strOldSpriteName;
        private bool isCostumeChange;
        private Image myImage2;

        #region  受け継ぎ関数
        //初期化
        protected override void StartProc()
        {
            base.StartProc();

            // The base StartProc may already have set myImage from this object's own Image. Here
            // it is replaced by child 0, and child 1 becomes the image that mirrors it.
            this.myImage = this.transform.GetChild(0).
                GetComponent<Image>();
            this.myImage2 = this.transform.GetChild(1).
                GetComponent<Image>();

            this.myImage2.sprite = this.myImage.sprite;
            // A COSTUME_CHANGE level of 1 means the dress is bought.
            isCostumeChange =   Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] == 1  ? true : false;
        }

        // Update is called once per frame
        /// <summary>
        /// 立ち絵の差し替え処理
        /// </summary>
        private void Update()
        {
            string strwrk = this.myImage.sprite.name;
            if (strOldSpriteName != strwrk)
            {
                // Only the four normal sprite names are mapped. Any other name leaves myImage2's
                // sprite unchanged.
                if(this.isCostumeChange)
                {
                    if (strwrk== "通常立ち絵_楽")
                    {
                        myImage2.sprite = sprDress_Raku;
                    }
                    if (strwrk == "通常立ち絵_喜")
                    {
                        myImage2.sprite = sprDress_Ki;
                    }
                    if (strwrk == "通常立ち絵_怒")
                    {
                        myImage2.sprite = sprDress_Do;
                    }
                    if (strwrk == "通常立ち絵_哀")
                    {
                        myImage2.sprite = sprDress_Ai;
                    }
                    strOldSpriteName = strwrk;
                }
                else
                {
                    this.myImage2.sprite = this.myImage.sprite;
                }
            }
            // The colour is copied every frame, so alpha fades and tints on the first image also
            // apply to the second.
            this.myImage2.color = this.myImage.color;

        }
        #endregion

    }

}
