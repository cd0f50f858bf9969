/*
 * Works like the gem panel, but for summons. StartProc builds the summon table, and EffectiveOut
 * copies the selected entry's name, tip and cooldown into the inherited text fields. The tip is
 * shown as written, with no placeholder substitution.
 */
using Assets.script.UI_InterMission;
using UnityEngine;

namespace Assets.script.SubWeponInfo
{
    /// <summary>
    /// 召喚性能出力
    /// </summary>
    public class UI_SamonEffectiveOut : UI_AmuretSamoParent
    {
        protected override void StartProc()
        {
            base.StartProc();
            //召喚の性能をセットする
            SubWeponEffective.SetSamonEffective();
        }

        /// <summary>
        /// 召喚効果の出力
        /// </summary>
        /// <param name="intSelectIndex">選択中の召喚番号</param>
        protected override void EffectiveOut(int intSelectIndex)
        {
            // The index must fall within the summon table built in StartProc.
            base.EffectiveOut(intSelectIndex);
            //名前のテキストを変える
            txtSubName.text     = SubWeponEffective.GetSamonEffective[intSelectIndex].SubName;
            //効果テキスト
            txtSubTips.text     = SubWeponEffective.GetSamonEffective[intSelectIndex].Tips;
            //クールタイムのテキスト
            txtSubDelay.text    = "クールダウン：" + SubWeponEffective.GetSamonEffective[intSelectIndex].Delay + " 秒";
        }
    }
}
