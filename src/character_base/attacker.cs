/*
 * Adds an attack stat and HP helpers on top of Creture: healing is clamped at MaxHp, while damage
 * and catching are passed to Creture's HpLoss and Catch.
 */
using UnityEngine;

namespace Assets.script.character_base
{
    /// <summary>
    /// 攻撃者基底クラス
    /// </summary>
    public class attacker : Creture
    {

        [Tooltip("攻撃力")]
        [SerializeField] protected int intAttackPoint = 1;

        public void HpRecovery(int intPoint)
        {
            
            // With NowHp 8 and MaxHp 10, a heal of 5 gives 13, which is capped to 10.
            int heel =  NowHp + intPoint;

            if(heel >= MaxHp)
            {
                heel = MaxHp;
            }
            NowHp = heel;
        }
        public void Damege(int DamegePoint)
        {
            HpLoss(DamegePoint);
        }

        public void CatchDamege()
        {
            Catch();
        }
    }
}
