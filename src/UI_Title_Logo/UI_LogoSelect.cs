using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.script.UI_Title_Logo
{
/// <summary>
/// ロゴ画面からの遷移
/// </summary>
public class UI_LogoSelect : MonoBehaviour 
{
  void Start()
  {
    // Progress is loaded here, before the scene choice, because the opening flag comes from the
    // save file.
    Application.targetFrameRate = 60;
    GameDataSaveLoad.GameDataLoad();
    // The scene load is deferred by a short Invoke rather than done directly in Start.
    Invoke ("SelectWait", 0.01f);
  }//Start

  void SelectWait()
  {
    // Once the opening has been seen, Title_1 loads instead of Title_0.
    if(clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.OP_DEMO] == true)
      SceneManager.LoadScene("Title_1");
    else
      SceneManager.LoadScene("Title_0");
  }//SelectWait

	// Update is called once per frame
	void Update () 
  {		
	}
}//UI_LogoSelect
}//Assets.script.UI_Title_Logo
