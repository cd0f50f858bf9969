/*
 * Tracks which of four boundary triggers the player is inside, and other code can query each
 * direction through the ColisionInfo properties. OnTriggerStay sets a flag on each physics step
 * while the player is inside a trigger with a matching tag, and OnTriggerExit clears it. Both
 * route through virtual handlers that a subclass can override. The Down and Up tags drive the
 * bottom and top flags.
 */
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.Player_Character
{
    /// <summary>
    /// 制限値チェック
    /// </summary>
    public class PlayerLimitChk : MonoBehaviour
    {
        /// <summary>
        /// 左の制限
        /// </summary>
        private bool isLimit_Left = false;
        /// <summary>
        /// 右の制限
        /// </summary>
        private bool isLimit_Right = false;
        /// <summary>
        /// 上の制限
        /// </summary>
        private bool isLimit_Top = false;
        /// <summary>
        /// 下の制限
        /// </summary>
        private bool isLimit_Bottom =false;


        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// Forwards to the virtual handler, so a subclass can replace the tag checks.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            OnTriggerStayProc(other);
        }
        private void OnTriggerExit(Collider other)
        {
            OnTriggerExitProc(other);

        }

        /// <summary>
        /// トリガー内にいて判定の説明
        /// </summary>
        /// <param name="other">触れた相手</param>
        protected virtual void OnTriggerStayProc(Collider other)
        {

            // This runs on every physics step while overlapping. If the player leaves one of two
            // overlapping triggers with the same tag, the flag is cleared and then set again on
            // the next step.
            if (other.tag == "PlayerLimit_Left") { isLimit_Left = true; }
            if (other.tag == "PlayerLimit_Right") { isLimit_Right = true; }
            if (other.tag == "PlayerLimit_Down") { isLimit_Bottom = true; }
            if (other.tag == "PlayerLimit_Up") { isLimit_Top = true; }
        }

        
        /// <summary>
        /// トリガーから出たときの判定の説明
        /// </summary>
        /// <param name="other">触れた相手</param>
        protected virtual void OnTriggerExitProc(Collider other)
        {
            
            // An exit from a trigger with a matching tag clears that flag at once. A tag that
            // matches none of the four leaves every flag unchanged.
            if (other.tag == "PlayerLimit_Left") { isLimit_Left = false; }

            if (other.tag == "PlayerLimit_Right")
            {
                isLimit_Right = false;
            }

            if (other.tag == "PlayerLimit_Down") { isLimit_Bottom = false; }

            if (other.tag == "PlayerLimit_Up") { isLimit_Top = false; }
        }

        /// <summary>
        /// 左側の制限
        /// </summary>
        public bool ColisionInfo_Left { get=>isLimit_Left;}
        /// <summary>
        /// 右の制限
        /// </summary>
        public bool ColisionInfo_Right { get => isLimit_Right;}
        /// <summary>
        /// 上の制限
        /// </summary>
        public bool ColisionInfo_Up { get => isLimit_Top;}
        /// <summary>
        /// 下の制限
        /// </summary>
        public bool ColisionInfo_Down { get => isLimit_Bottom;}






    }
}
