/*
 * Shows a one-time notice that the summon system is open. On Start, it checks that stage progress
 * and summon progress have reached the configured levels and that the chosen game switch is still
 * off. If so, it sets the game state to MSG_BOX and a coroutine shows a one-button message box.
 * After the player answers, the coroutine restores the GO state, then sets and saves the switch so
 * later checks skip the notice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.UI_InterMission
{
    /// <summary>
    /// 召喚システム開放チェック、告知の管理を行う
    /// </summary>
    public class UI_SamonOpenChk : MonoBehaviour
    {
        //告知LV
        [SerializeField, Tooltip("告知LV")] private int intOpenLv = 1;
        //召喚クリアLV
        [SerializeField, Tooltip("召喚クリアLV")] private int intOpenSamonLv;
        //判断スイッチ
        [SerializeField, Tooltip("判断スイッチ")] private clsGameSwitch.GAME_SWITCH_NO OpenGameSwitch = clsGameSwitch.GAME_SWITCH_NO.MAX;
        //メッセージ
        [SerializeField, Multiline, Tooltip("メッセージ")] private string openMsg = "";
        private void Start()
        {
            if (Common.ProgressStage >= intOpenLv && !clsGameSwitch.GameSwitch[(int)OpenGameSwitch] && Common.ProgressSamonStage >= intOpenSamonLv)
            {
                Common.g_GameState = Common.GAME_STATE.MSG_BOX;
                StartCoroutine(MsgShottingOpen());
            }
        }

        private IEnumerator MsgShottingOpen()
        {
            Debug.Log("オープン前>" + Common.g_GameState.ToString());

            yield return Common.WaitTimeStateNonStop(40);

            GameObject objMessageBox = Common.MessageBoxOneBtn();
            // The box is parented to the canvas and centred on it.
            objMessageBox.transform.SetParent(Common.SerchCanvas());
            objMessageBox.transform.localPosition = Vector3.zero;

            var insMsgBox = objMessageBox.transform.GetComponent<UI_MessageBox.UI_MsgBox>();

            //メッセージ登録
            insMsgBox.SetMessageBox(openMsg);

            yield return Common.WaitTimeStateNonStop(60);
            // Polls until the box reports a result other than NONE or WAIT.
            while (insMsgBox.GetMessage == UI_MessageBox.UI_MsgBox.MESSAGE.NONE || insMsgBox.GetMessage == UI_MessageBox.UI_MsgBox.MESSAGE.WAIT)
            {
                yield return null;
            }
            
            yield return Common.WaitTimeStateNonStop(10);

            Common.g_GameState = Common.GAME_STATE.GO;
            Destroy(insMsgBox.gameObject);
            // The switch is set and saved only after the box is closed, so leaving the scene
            // earlier lets the notice appear again on the next Start.
            clsGameSwitch.GameSwitch[(int)OpenGameSwitch] = true;
            GameDataSaveLoad.GameSwitchSave();
        }

        private void Update()
        {
            
        }
    }
}
