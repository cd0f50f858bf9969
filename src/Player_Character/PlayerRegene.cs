using Assets.script.character_base;
using Assets.script.Shop;
using System.Collections;
using UnityEngine;

namespace Assets.script.Player_Character
{
    /// <summary>
    /// リジェネ回復
    /// </summary>
    public class PlayerRegene : MonoBehaviour
    {
        /// <summary>
        /// リジェネ効果の加算ポイント
        /// </summary>
        private const float REGENE_ADD_POINT = 0.2f;
        /// <summary>
        /// 自身のattacker
        /// </summary>
        attacker insMyAttcker;

        /// <summary>
        /// 効果の更新確認
        /// </summary>
        private int intOldLv = -1;

        /// <summary>
        /// 回復ポイント
        /// </summary>
        private float fRegenePoint;

        /// <summary>
        /// リジェネ処理
        /// </summary>
        /// <returns></returns>
        private IEnumerator Regene()
        {
            float fRegeneSum = 0f;
            while (true)
            {
                // This adds the regen amount once per wait period; fractional amounts carry over.
                yield return Common.WaitTime(60);
                fRegeneSum += fRegenePoint;
                // Only the whole part is healed. For example, 0.2 per tick heals 1 HP every fifth
                // tick.
                int intRecovery = Mathf.FloorToInt(fRegeneSum);
                insMyAttcker.HpRecovery(intRecovery);
                // The fractional remainder is kept for the next tick.
                fRegeneSum = fRegeneSum % 1;
                
            }

        }


        /// <summary>
        /// 実行時に起動
        /// </summary>
        private void OnEnable()
        {
            // The coroutine can start before Start assigns the attacker; the first wait gives
            // Start time to run first.
            StartCoroutine(Regene());
        }

        /// <summary>
        /// 生成時に呼出し
        /// </summary>
        void Start()
        {
            insMyAttcker = GetComponent<attacker>();
        }


        /// <summary>
        /// 毎フレーム毎に呼出し
        /// </summary>
        void Update()
        {
            int intWrLv = ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.LIFE_RECOERY];
            // intOldLv starts at -1, so the first frame sets the point value even at level 0,
            // where only the shop bonus counts.
            if (this.intOldLv != intWrLv)
            {
                //ポイントの更新
                this.fRegenePoint = REGENE_ADD_POINT*ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.LIFE_RECOERY] + ShopCommon.ShopBuff_Regene;
                this.intOldLv = intWrLv;
            }
        }
    }
}
