/*
 * Healing pickup that falls straight down until it reaches height zero. When collected, it heals
 * the player by a share of maximum HP and shows the amount in a green popup on the canvas.
 */
using UnityEngine;

namespace Assets.script.Item_Character
{
    /// <summary>
    /// 回復アイテム用キャラ
    /// </summary>
    public class ItemCharcterRecovery : ItemCharacterBase
    {
        [SerializeField, Tooltip("プレファブ")]
        private GameObject preRecovery;
        [SerializeField, Tooltip("落下速度")]
        private float fFallSpeed = 100.0f;

        private bool isFallStop;

        protected override void UpdateProc()
        {
            base.UpdateProc();

            if (!isFallStop)
            {
                Vector3 vecPos = transform.position;
                // Multiplying by deltaTime keeps the fall speed the same at any frame rate: 100
                // units per second is about 1.67 units per frame at 60 fps.
                vecPos.y -= fFallSpeed * Time.deltaTime;

                // An overshoot is clamped to zero, and the fall then stops for good.
                if (vecPos.y <= 0.0f)
                {//最大落下位置
                    isFallStop = true;
                    vecPos.y = 0.0f;
                }

                transform.position = vecPos;
            }
        }

        protected override void PlayerItemHit(Collider other)
        {
            base.PlayerItemHit(other);
            // The colliding object must carry a Player component.
            Assets.script.Player_Character.Player insPlayer = other.transform.GetComponent<Assets.script.Player_Character.Player>();
            Debug.Log("回復!");
            // 15% plus the shop bonus, floored: with no bonus, MaxHp 200 heals 30 and MaxHp 95
            // heals 14.
            int intRecovery = Mathf.FloorToInt(insPlayer.MaxHp * (0.15f + Shop.ShopCommon.ShopBuff_AddRecovery));//回復量計算
            insPlayer.HpRecovery(intRecovery);
            insAudioMake.PlaySe(adcGetSe);

            GameObject insUI = Instantiate(preRecovery);
            insUI.transform.SetParent(Common.SerchCanvas());
            insUI.GetComponent<Assets.script.UI.UI_DamegePopUp>().SetPopUpOut(intRecovery, Color.green, insPlayer.transform);
        }
    }
}
