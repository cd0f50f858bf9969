using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.Player_Character
{
    public class PlayerEvDotSelect : Assets.script.AnimatorScript.AnimeRandPosStart
    {
        private Animator anim;

        /// <summary>
        /// Picks the walk animation name from the COSTUME_CHANGE shop value. 1 and 0 have their own poses,
        /// and any other value gets the third pose.
        /// </summary>
        protected override void OnEnableProc()
        {
            anim = this.transform.GetComponent<Animator>();

            if(Shop.ShopCommon.ShopDetail[((int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE)] == 1)
            {
                strWaitName = "歩行_ドレス";
            }
            else if (Shop.ShopCommon.ShopDetail[((int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE)] == 0)
            {
                strWaitName = "歩行_通常";
            }
            else
            {
                strWaitName = "歩行_裸";
            }
            // strWaitName must be set before the base call.
            base.OnEnableProc();
        }

    }
}
