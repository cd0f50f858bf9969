/*
 * A mini icon that shows the lstSprite entry at the equipped summon's enum value. Starting from
 * MAX means the first update assigns a sprite unless EquipSamon is MAX itself.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Assets.script.UI
{
    public class UI_SubWeponMiniSprite_Samon : UI_SubWeponMiniSprite_Base
    {
        private Common.SELECT_SAMON oldSamon = Common.SELECT_SAMON.MAX;
        protected override void StartProc()
        {
            base.StartProc();
        }

        protected override void UpdateProc()
        {
            base.UpdateProc();
            if (oldSamon != Common.EquipSamon)
            {
                imgMyImg.sprite = lstSprite[(int)Common.EquipSamon];
                this.oldSamon = Common.EquipSamon;
            }
        }
    }

}
