/*
 * Treasure chest pickup: collecting it spawns the treasure UI prefab at the canvas origin and
 * hands it the coin amount (intPoint) and the percent value. A spawner can set both through the
 * write-only SetCoinPoint and SetPersent before the chest is collected; intPersent stays 2 unless
 * changed.
 */
using UnityEngine;

namespace Assets.script.Item_Character
{
    /// <summary>
    /// 宝箱
    /// </summary>
    public class ItemTresureBox : ItemCharacterBase
    {
        [SerializeField,Tooltip("UI宝箱プレファブ")]
        private GameObject preLvUpObj;
        private Transform tranCanvas;

        private int intPersent = 2;

        protected override void StartProc()
        {
            base.StartProc();
            // The canvas is looked up once at start, so the UI always goes to the canvas found
            // then.
            tranCanvas = Common.SerchCanvas();
        }

        protected override void PlayerItemHit(Collider other)
        {
            base.PlayerItemHit(other);
            GameObject objTresure = Instantiate(preLvUpObj,tranCanvas);
            objTresure.transform.localPosition = Vector3.zero;
            Assets.script.UI.UI_TresureGetProc insUI = objTresure.transform.GetComponent<Assets.script.UI.UI_TresureGetProc>();
            insUI.SetCoins = intPoint;
            insUI.SetPersent = intPersent;
        }

        /// <summary>
        /// 獲得コインセット
        /// </summary>
        public int SetCoinPoint
        {
            set
            {
                intPoint = value;
            }
        }

        /// <summary>
        /// 出現確率
        /// </summary>
        public int SetPersent
        {
            set
            {
                intPersent = value;
            }
        }
    }
}
