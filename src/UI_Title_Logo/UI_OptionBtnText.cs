using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets.script.Audio;

namespace Assets.script.UI_Title_Logo
{
  /// <summary>
  /// オプションボタン　個別インターフェース
  /// </summary>
  public class UI_OptionBtnText : MonoBehaviour 
  {
    /// <summary>
    /// オーディオメイクスクリプト
    /// </summary>
    protected AudioMake insAudioMake;

    /// <summary>
    /// 決定音効果音
    /// </summary>
    [Header("----ボタン操作音設定----")]
    protected AudioClip adcConfirmSe;
    protected AudioClip adcSelectSe;
    AudioClip adcDummy;

    /// <summary>
    /// Requires a Text and an EventTrigger on the same object.
    /// </summary>
    Text myText;
    EventTrigger myEvent;


    // Use this for initialization
    void Awake () 
    {
      myText = GetComponent<Text> ();
      myEvent = myText.GetComponent<EventTrigger> ();
      AwakeProc();
    }

    /// <summary>
    /// Start時処理
    /// </summary>
    void Start()
    {
      // Needs an AudioMake on the main camera; it is fetched in Start, so events before Start play
      // no sound.
      insAudioMake = Camera.main.transform.GetComponent<AudioMake>();
      adcDummy = Common.NoSeFile;
      StartProc();
    }//Start



    // Update is called once per frame
    void Update () 
    {
      // A hidden label also turns off its event trigger, so it can't be hovered or clicked.
      if(!myText.enabled)
        myEvent.enabled = false;
      else
        myEvent.enabled = true;
      UpdateProc();
    }

    #region イベントトリガー処理
    /// <summary>
    /// カーソルを合わせた時
    /// </summary>
    public void OnCursolIn()
    {
      // Any mouse event marks the mouse as the active input.
      Common.Initiative = Common.INITIATIVE.MOUSE;
      if(insAudioMake != null)insAudioMake.PlaySe(adcSelectSe);
      CursolEnterProc();
    }//OnCursolIn


    /// <summary>
    /// クリックしたとき
    /// </summary>
    public void OnClick()
    {
      //ボタンが押されたなら
      if (Input.GetMouseButtonDown(0))
      {
        Common.Initiative = Common.INITIATIVE.MOUSE;
        if (insAudioMake != null) insAudioMake.PlaySe(adcConfirmSe);
        CursolClickProc();
      }
    }//OnClick
    
    /// <summary>
    /// カーソルが離れた時
    /// </summary>
    public void OnCursolOut()
    {
      Common.Initiative = Common.INITIATIVE.MOUSE;
      CursolOutProc();
    }//OnCursolOut

    #endregion
    #region テンプレメソッド
    /// <summary>
    /// Awake時処理
    /// </summary>
    protected virtual void AwakeProc(){}
    
    /// <summary>
    /// Start時処理
    /// </summary>
    protected virtual void StartProc(){}

    /// <summary>
    /// Updata時処理
    /// </summary>
    protected virtual void UpdateProc(){}

    /// <summary>
    /// カーソルに触れた時
    /// </summary>
    protected virtual void CursolEnterProc(){}

    /// <summary>
    /// ボタン認定クリック時
    /// </summary>
    protected virtual void CursolClickProc(){}

    /// <summary>
    /// カーソルが離れた時
    /// </summary>
    protected virtual void CursolOutProc(){}
  }
  #endregion
}//Assets.script.UI_Title_Logo
