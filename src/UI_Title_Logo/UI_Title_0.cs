/*
 * Runs the title screen. GameStart starts a one-time coroutine that hides two title objects and
 * stops the BGM. It then plays thunder with a flash, the character animation, a fall sound and a
 * fade-out, with waits in between. Finally it shows a message box asking whether to skip the
 * opening. The answer picks the next scene, and the OP_DEMO switch is set and saved before loading
 * it. UI_LogoSelect reads that switch to pick Title_1 on later launches. SceneSelect handles menu
 * choices only while the option screen is closed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.script;
using Assets.script.UI_MessageBox;
using Assets.script.Option;

namespace Assets.script.UI_Title_Logo
{
  /// <summary>
  /// ここから、シーンの制御を行う処理
  /// </summary>
  public class UI_Title_0 : UI_Title_base
  {
    #region Field
    [Header("----個別設定-----")]
    [SerializeField, Tooltip("決定時消去項目")]
    GameObject[] tblObj = new GameObject[3];

    [SerializeField, Tooltip("キャラアニメーション")]
    Animator anim;
    [SerializeField, Tooltip("雷SE")]
    AudioClip adcThander;
    [SerializeField, Tooltip("倒れSe")]
    AudioClip adcDownSe;
    /// <summary>
    /// This handle is set once and never cleared, so GameStart starts the sequence at most once per
    /// scene.
    /// </summary>
    Coroutine corGameStart;
    #endregion

    #region MethodGeneral
    /// <summary>
    /// スタートボタンを押したときの処理
    /// </summary>
    IEnumerator PushButtonWait()
    {
      tblObj[0].SetActive(false);
      tblObj[1].SetActive(false);
      insAudioMake.StopBgm();
      // The waits add up to 20+60+30+180+60 = 350 units before the message box appears.
      yield return Common.WaitTimeStateNonStop(20);
      insAudioMake.PlaySe(adcThander);
      Common.UI_FlashMake();
      yield return Common.WaitTimeStateNonStop(60);
      anim.SetTrigger("Start");
      yield return Common.WaitTimeStateNonStop(30);
      insAudioMake.PlaySe(adcDownSe);
      yield return Common.WaitTimeStateNonStop(180);
      Common.UI_FadeOutMake();
      yield return Common.WaitTimeStateNonStop(60);
      GameObject objMsgBox = Common.MessageBox();
      UI_MsgBox insMsg = objMsgBox.GetComponent<UI_MsgBox>();
      insMsg.transform.SetParent(Common.SerchCanvas());
      insMsg.transform.localPosition = Vector3.zero;
      insMsg.SetMessageBox("オープニングをスキップしますか？");
      string strNextName = "Opning";
      yield return null;
      yield return null;
      // The loop polls once per frame. Any value other than YES or NO keeps it waiting and is
      // logged each frame.
      while(true)
      {
        //yes・noのどちらかがクリックされたら
        if(UI_MsgBox.MESSAGE.YES == insMsg.GetMessage || UI_MsgBox.MESSAGE.NO == insMsg.GetMessage)
        {
          break;
        }
        Debug.Log(insMsg.GetMessage);
        yield return null;
      }

      // The switch is set whatever the answer, so the logo screen picks Title_1 from then on.
      clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.OP_DEMO] = true;
      // YES means skip, which goes to Stage1. NO keeps "Opning".
      if(insMsg.GetMessage == UI_MsgBox.MESSAGE.YES)
      {
        strNextName = "Stage1";
      }
      // Only the switch table is written here, not the other save sections.
      GameDataSaveLoad.GameSwitchSave();
      SceneManager.LoadScene(strNextName);
    }//PushButtonWait

    IEnumerator OptionSceneChange()
    {
      yield return null;
      // Additive loading keeps the title scene loaded under the options scene. The yield before it
      // defers the load by one frame.
      SceneManager.LoadScene("Option",LoadSceneMode.Additive);
    }
    #endregion

   #region PublicMethod
    /// <summary>
    /// ゲームスタート
    /// </summary>
    public void GameStart()
    {
      if(!UI_OptionParent.GetOptionOpen && corGameStart == null)
      {
      corGameStart = StartCoroutine (PushButtonWait());
      isSelect = true;
      }
    }//GameStart
    #endregion
    #region AbstractMethod
    public override void SceneSelect(SELECT_MODE enmSelectMode)
    {
      if(!UI_OptionParent.GetOptionOpen)
      {
        switch (enmSelectMode)
        {
          // SHOP and GALLERY do nothing on this screen.
          case SELECT_MODE.SHOP:break;
          case SELECT_MODE.GALLERY:break;
          case SELECT_MODE.GAME_START:GameStart();break;
          // Unlike GAME_START, this has no coroutine handle to stop repeats. Only the option-open
          // flag blocks a second load.
          case SELECT_MODE.OPTION:StartCoroutine(OptionSceneChange());break;
          case SELECT_MODE.EXIT:Application.Quit();break;
        }
      }
    }
    #endregion
  }//UI_Title_0
}//Assets.script.UI_Title_Logo
