/*
 * Lets event scripts lock or unlock a camera scroll component, a player component and an Animator
 * by setting their enabled flag, and switch the shared Common.g_GameState between EVENT and GO.
 */
using UnityEngine;

namespace Assets.script.FungusCode
{
    public class FungusEventCodeScriptDisable : Assets.script.FungusEventProc.FungusEventCode
    {
        /// <summary>
        /// カメラスクロールロック
        /// </summary>
        public void SetCameraScrool3d(Assets.script.CameraCtrl.CameraScrool3d scp, bool isEnable)
        {
            // Pass false to lock and true to unlock; nothing here remembers the earlier value, so
            // the caller must restore it itself.
            scp.enabled = isEnable;        
        }

        /// <summary>
        /// キャラスクロールロック
        /// </summary>
        public void SetPlayer3DScript(Assets.script._3DPlayer_Character.Player3D scp, bool isEnable)
        {
            scp.enabled = isEnable;
        }

        /// <summary>
        /// モーション再生ロック
        /// </summary>
        public void SetAnimatorEnable(Animator anim, bool isEnable)
        {
            anim.enabled = isEnable;
        }

        /// <summary>
        /// ゲームステートをイベントにする
        /// </summary>
        public void EvntFlgOn()
        {
            // Overwrites the global state without checking its current value, so this and
            // EventFlgOff are meant to be called as a pair around an event.
            Common.g_GameState = Common.GAME_STATE.EVENT;
        }

        /// <summary>
        /// ゲームステートをイベントからゲーム中へする
        /// </summary>
        public void EventFlgOff()
        {
            Common.g_GameState = Common.GAME_STATE.GO;
        }    
    }
}
