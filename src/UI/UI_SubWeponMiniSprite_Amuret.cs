/*
 * A mini icon that shows the lstSprite entry at the equipped amulet's enum value, reassigning it
 * only when the selection changes. lstSprite must therefore follow the enum order.
 */
namespace Assets.script.UI
{
    public class UI_SubWeponMiniSprite_Amuret : UI_SubWeponMiniSprite_Base
    {
        private Common.SELECT_AMURET oldAmuret = Common.SELECT_AMURET.MAX;

        protected override void StartProc()
        {
            base.StartProc();
        }

        protected override void UpdateProc()
        {
            base.UpdateProc();
            if (oldAmuret != Common.EquipAmuret)
            {
                imgMyImg.sprite = lstSprite[(int)Common.EquipAmuret];
                this.oldAmuret = Common.EquipAmuret;
            }
        }
    }
}
