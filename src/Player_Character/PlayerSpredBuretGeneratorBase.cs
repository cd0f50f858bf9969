/*
 * Sets up an inherited bullet generator for the player. After the base Awake setup, it replaces
 * the attack power, firing delay, bullet speed and target tag.
 */
using Assets.script;
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.Player_Character
{
    /// <summary>
    /// プレイヤーの拡散弾
    /// </summary>
    public class PlayerSpredBuretGeneratorBase : BuretGeneratorBase
    {
        protected override void AwakeProc()
        {
            base.AwakeProc();
            //初期の攻撃力
            intAttackPow = 3;
            //初期の発射の遅延時間
            intShootDelay = 120;
            //弾の速度
            fMoveSpeed = 50f;
            //プレイヤーの撃つものはEnemyになる
            strTargetTag = "Enemy";
        }
    }


}
