/*
 * Picking this option closes the level-up panel and grants one extra reroll.
 */
using UnityEngine;

namespace Assets.script.UI
{
    public class UI_LvUpQuit : UI_LvUpItemBase
    {

        protected override void SelectProc()
        {
            base.SelectProc();
            Common.intReroleCount++;
            objTarget.SetActive(false);
        }
    }
}
