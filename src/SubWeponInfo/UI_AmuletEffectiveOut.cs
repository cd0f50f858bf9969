/*
 * Shows the selected gem in the intermission panel. StartProc builds the gem table. EffectiveOut
 * then writes the gem's name, its tip with EffPoint in place of the placeholder, and its cooldown
 * into the text fields inherited from UI_AmuretSamoParent.
 */
using Assets.script.UI_InterMission;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.SubWeponInfo
{
    /// <summary>
    /// アミュレット性能出力
    /// </summary>
    public class UI_AmuletEffectiveOut : UI_AmuretSamoParent
    {
        protected override void StartProc()
        {
            base.StartProc();
            //ジェムの性能をセットする
            SubWeponEffective.SetJemEffective();
        }
        /// <summary>
        /// ジェム効果の出力
        /// </summary>
        /// <param name="intSelectIndex">選択中のジェム番号</param>
        protected override void EffectiveOut(int intSelectIndex)
        {
            base.EffectiveOut(intSelectIndex);
            //名前のテキストを変える
            txtSubName.text     = SubWeponEffective.GetJemEffective[intSelectIndex].SubName;
            //エフェクト効果の値をエリアスに入力
            int intPoint        = SubWeponEffective.GetJemEffective[intSelectIndex].EffPoint;
            // For the cure gem, EffPoint 40 replaces POINT_AREA; tips without it come back
            // unchanged.
            txtSubTips.text     = SubWeponEffective.GetJemEffective[intSelectIndex].TipsPointAreaConvert(intPoint);
            //クールタイムのテキスト
            txtSubDelay.text    = "クールダウン：" + SubWeponEffective.GetJemEffective[intSelectIndex].Delay + " 秒";

        }
    }
}
