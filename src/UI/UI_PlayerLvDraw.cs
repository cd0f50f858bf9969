using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    /// <summary>
    /// Redraws the level text only when Common.Lv changes.
    /// </summary>
    public class UI_PlayerLvDraw : MonoBehaviour
    {


        // Use this for initialization
        Text txtLv;
        /// <summary>
        /// Starts at 0, so a level of 0 is never drawn.
        /// </summary>
        int oldLv;
        void Start()
        {
            this.txtLv = GetComponent<Text>();
        }

        // Update is called once per frame
        void Update()
        {
            if (oldLv != Common.Lv)
            {
                this.txtLv.text = "Lv " + Common.Lv.ToString();
                oldLv = Common.Lv;
            }
        }
    }

}
