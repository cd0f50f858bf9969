/*
 * Healing effect: SetRecovery moves it to the player, heals intPoint percent of maximum HP and
 * spawns a green popup. UpdateProc hides the object once its animation has played through.
 * AwakeProc takes intPoint from the first effect table entry, scaled by the shop amulet buff and
 * truncated.
 */
using UnityEngine;
using Assets.script.Player_Character;

namespace Assets.script.Jem
{
    /// <summary>
    /// 回復タイプの霊宝
    /// </summary>
    public class JemRecovery : JemBase
    {
        [SerializeField, Tooltip("プレファブ")]
        private GameObject preRecovery;

        /// <summary>
        /// 回復準備
        /// </summary>
        public void SetRecovery()
        {
            transform.position = tranPlayer.position;//プレイヤー位置に
            // Multiplying before dividing keeps the integer result: MaxHp 250 at 12 gives 3000 /
            // 100 = 30.
            int intRecovery = insPlayer.MaxHp * intPoint / 100;
            insPlayer.HpRecovery(intRecovery);//回復
            GameObject insUI = Instantiate(preRecovery);
            insUI.transform.SetParent(Common.SerchCanvas());
            insUI.GetComponent<Assets.script.UI.UI_DamegePopUp>().SetPopUpOut(intPoint, Color.green, insPlayer.transform);
        }

        /// <summary>
        /// 再生成初期処理
        /// </summary>
        protected override void AwakeProc()
        {
            base.AwakeProc();
            insAnimator = GetComponent<Animator>();
            intPoint = SubWeponInfo.SubWeponEffective.GetJemEffective[0].EffPoint;
            intPoint = (int)(intPoint * Shop.ShopCommon.ShopBuff_AmyuretEffctive);
        }

        /// <summary>
        /// 毎フレームの更新処理
        /// </summary>
        protected override void UpdateProc()
        {
            if (insAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                transform.gameObject.SetActive(false);
            }
        }
    }
}
