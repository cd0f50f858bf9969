/*
 * A reroll button whose label shows how many rerolls are left. Picking it while rerolls remain
 * restarts the level-up panel and spends one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_ReloreSelect : UI_LvUpItemBase
    {
        private Text txtRelorCnt;
        private void Awake()
        {
            this.txtRelorCnt = transform.GetChild(0).GetComponent<Text>();
        }
        private void OnEnable()
        {
            this.txtRelorCnt.text = "リロール("+Common.intReroleCount+")";
        }
        protected override void SelectProc()
        {
            base.SelectProc();
            if(Common.intReroleCount>0)
            {
                // Turning the panel off and on in the same frame runs its disable and enable
                // handlers again. When the count is 0, nothing happens beyond the base selection.
                objTarget.SetActive(false);
                objTarget.SetActive(true);
                Common.intReroleCount--;
                this.txtRelorCnt.text = "リロール(" + Common.intReroleCount + ")";
            }
        }
    }
}
