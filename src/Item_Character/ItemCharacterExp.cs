/*
 * Experience pickup: below the level cap it plays its sound and adds intPoint, passed through
 * PasiveBuffAdd.BuffExpUp, to Common.Exp. At the cap the base class still destroys it, but it
 * gives nothing.
 */
using UnityEngine;

namespace Assets.script.Item_Character
{
    /// <summary>
    /// EXPアイテムキャラ
    /// </summary>
    public class ItemCharacterExp : ItemCharacterBase
    {
        protected override void PlayerItemHit(Collider other)
        {
            if (Common.Lv < Common.MAX_LV)
            {
                base.PlayerItemHit(other);

                if (Common.Lv < Common.MAX_LV)
                {
                    insAudioMake.PlaySe(adcGetSe);
                    Common.Exp += PasiveBuffAdd.BuffExpUp(intPoint);
                }
            }
        }
    }
}
