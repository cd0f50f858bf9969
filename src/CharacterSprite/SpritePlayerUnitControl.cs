/*
 * Looks up PlayerControl on the parent when the sprite starts. Each frame while its
 * GetPlayerSelect is true, reads the Horizontal and Vertical input axes.
 */
using UnityEngine;

namespace Assets.script.CharacterSprite
{
    //プレイヤーアセット制御用　たぶんつかわない
    public class SpritePlayerUnitControl : SpriteDirectionChange
    {
        PlayerControl insPlayerControl;
       
        protected override void  StartProc()
        {
            base.StartProc();
            // The parent must carry a PlayerControl, or UpdateProc throws on its first frame.
            insPlayerControl = transform.parent.GetComponent<PlayerControl>();
        }
        protected override void  UpdateProc()
        {
            
            if (insPlayerControl.GetPlayerSelect)
            {
                SetInputFlg();
            }
           }
        //移動入力の管理
        private void SetInputFlg()
        {
            float inputH = Input.GetAxis("Horizontal");
            float inputV = Input.GetAxis("Vertical");
        }
    }
}
