/*
 * Saves and loads game progress, game switches, shop buffs, shop money and the four audio volumes
 * in one ES3 file, each under its own string key. GameDataLoad and GameDataSave run the same five
 * sections in the same order. Each section reads or writes static fields of other classes (Common,
 * clsGameSwitch, ShopCommon, UI_OptionParent). Loading overwrites those fields and saving writes
 * their current values. Any section can also be called alone to store or restore just that part.
 */
using UnityEngine;
using Assets.script.Option;
using Assets.script.Shop;

namespace Assets.script
{
public class GameDataSaveLoad : MonoBehaviour {
  const string SAVE_FILE_NAME = "\\WordnyaRevenge.sav";
  const string ALL_SAVE_PATH = "\\Save\\WordnyaRevenge.sav";
  static string GameDataFilePath
  {
    // The path is rebuilt on every access from the process's current working directory, so every
    // load and save follows that directory.
    get{return  System.IO.Directory.GetCurrentDirectory() + ALL_SAVE_PATH;}
  }
  public static void GameDataLoad()
  {
    MainProgressLoad();
    SamonProgressLoad();
    GameSwitchLoad();
    ShopBuffLoad();
    AudioSettingLoad();
  }//GameDataLoad

  public static void AudioSettingLoad()
  {
    // DEFAULT_VOLUME is used when the key or the file does not exist yet.
    UI_OptionParent.BgmVolume = ES3.Load<float>("Bgm",GameDataFilePath ,UI_OptionParent.DEFAULT_VOLUME);
    UI_OptionParent.SeVolume = ES3.Load<float>("Se",GameDataFilePath ,UI_OptionParent.DEFAULT_VOLUME);
    UI_OptionParent.BgsVolume = ES3.Load<float>("Bgs",GameDataFilePath ,UI_OptionParent.DEFAULT_VOLUME);
    UI_OptionParent.VoiceVolume = ES3.Load<float>("Voice",GameDataFilePath ,UI_OptionParent.DEFAULT_VOLUME);
  }

  public static void MainProgressLoad()
  {
    // With no saved key, stage progress starts at 0.
    Common.ProgressStage = ES3.Load<int>("ProgressStage",GameDataFilePath ,0);
  }//MainProgressLoad

   public static void SamonProgressLoad()
  {
    Common.ProgressSamonStage = ES3.Load<int>("ProgressSamonStage", GameDataFilePath, 0); 
  }//SamonProgressLoad

  public static void GameSwitchLoad()
  {
    //スイッチの長さを取得
    int intLength = (int)clsGameSwitch.GAME_SWITCH_NO.MAX;
    bool[] tblGameSwitch;
    // With no saved table, the table already in memory goes through the length check below in
    // place of a loaded one.
    if(!ES3.KeyExists("GameSwitch",GameDataFilePath ))
    {
      tblGameSwitch = clsGameSwitch.GameSwitch;
    }
    else
    {
      tblGameSwitch = ES3.Load<bool[]>("GameSwitch",GameDataFilePath );
    }
    // A saved table of another length is resized to GAME_SWITCH_NO.MAX: shared entries are
    // copied, extra saved entries are dropped, and new entries are false.
    if(tblGameSwitch.Length == intLength)
    {
    clsGameSwitch.GameSwitch = tblGameSwitch;
    }
    else
    {
      clsGameSwitch.GameSwitch = new bool[intLength]; 
      int intCopyLength = Mathf.Min(tblGameSwitch.Length, intLength);
      System.Array.Copy(tblGameSwitch, clsGameSwitch.GameSwitch, intCopyLength);
    }
  }

  public static void ShopBuffLoad()
  {
      // When the key is missing, the fallback is a new all-zero array with SHOP_BUFF.MAX entries.
      // A saved array is assigned as it is, whatever its length.
      ShopCommon.ShopDetail = ES3.Load<int[]>("tblShopDetail",GameDataFilePath , new int[(int)ShopCommon.SHOP_BUFF.MAX]);
      // Money is loaded together with the buff table, so ShopBuffLoad restores the whole shop
      // state.
      ShopMoneyLoad();
  }//ShopBuffLoad

  public static void ShopMoneyLoad()
  {
      ShopCommon.ShopMoney = ES3.Load<int>("tblShopCoin" , GameDataFilePath , 0);
  }

  /// <summary>
  /// Each key written here must match its loader exactly. A renamed key makes the next load return
  /// its default.
  /// </summary>
  public static void GameDataSave()
  {
    MainProgressSave();
    SamonProgressSave();
    GameSwitchSave();
    ShopBuffSave();
    AudioSettingSave();
  }//GameDataSave

  public static void AudioSettingSave()
  {
    ES3.Save<float>("Bgm",UI_OptionParent.BgmVolume ,GameDataFilePath);
    ES3.Save<float>("Se",UI_OptionParent.SeVolume ,GameDataFilePath);
    ES3.Save<float>("Bgs",UI_OptionParent.BgsVolume ,GameDataFilePath);
    ES3.Save<float>("Voice",UI_OptionParent.VoiceVolume ,GameDataFilePath);
  }

  public static void MainProgressSave()
  {
    ES3.Save<int>("ProgressStage" , Common.ProgressStage , GameDataFilePath);
  }
  public static void SamonProgressSave()
  {
    ES3.Save<int>("ProgressSamonStage" , Common.ProgressSamonStage , GameDataFilePath);
  }

  public static void GameSwitchSave()
  {
    // The whole bool array is written, so the next GameSwitchLoad sees the current length.
    ES3.Save<bool[]>("GameSwitch",clsGameSwitch.GameSwitch, GameDataFilePath);
  }

   public static void ShopBuffSave()
  {
    ES3.Save<int[]>("tblShopDetail" , ShopCommon.ShopDetail , GameDataFilePath);
    // Money is saved together with the buff table, matching ShopBuffLoad.
    ShopMoneySave();
  }
  public static void ShopMoneySave()
  {
    ES3.Save<int>("tblShopCoin" , ShopCommon.ShopMoney , GameDataFilePath);
  }
}//GameDataSaveLoad
}//Assets.script
