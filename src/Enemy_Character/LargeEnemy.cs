/*
 * Enemy variant with the same behavior whose stats are scaled up after the base sets them, and
 * which also drops a treasure chest on death.
 */
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.Enemy_Character
{
    public class LargeEnemy : Enemy
    {

        [Tooltip("宝箱プレファブ")]
        [SerializeField] GameObject preTresure;


        /// <summary>
        /// Runs after the per-type stats, so if the base gave 3 HP and 4 attack they become 75 and
        /// 20, with NowHp refilled to the new maximum.
        /// </summary>
        protected override void OnEnableProc()
        {
            base.OnEnableProc();

            // 巨大敵用に体力をデフォルトの25倍に
            MaxHp *= 25;
            NowHp = MaxHp;

            intAttackPoint *= 5;


        }

        protected override void ItemDrop()
        {
           base.ItemDrop();
            // The chest has no parent and sits at y 0 under the enemy.
            var tresure = Instantiate(preTresure);
            tresure.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        }
    }
}
