/*
 * Resets run state in Awake, before any Start runs. It clears equip slots and item levels, loads
 * the weapon, buff and shop databases, gives the slot-0 weapon level 1, resets experience, level,
 * player state and timer, and then sets sub-weapon effects.
 */
using UnityEngine;
using Assets.script;
using Assets.script.SubWeponInfo;
using Assets.script.Tool;
using Assets.script.Shop;

namespace Assets.script
{
/// <summary>
/// ゲーム開始時に最低限持っておくべきデータをロードする処理
/// </summary>
public class InitLoad : MonoBehaviour 
{
  void Awake()
  {
    for(int i = 1 ; i < Common.equipWepon.Length ; i++){ Common.equipWepon[i] =  Common.NO_EQUIP_ID ;}
    for(int i= 0 ; i < Common.equipBuff.Length ; i++){ Common.equipBuff[i] = Common.NO_EQUIP_ID;}

    for(int i = 0 ; i < ItemLv.tblWeponLv.Length ; i++){ ItemLv.tblWeponLv[i] = 0;}
    for(int i = 0 ; i < ItemLv.tblBuffLv.Length ; i++){ ItemLv.tblBuffLv[i] = 0;}
    Database.WeponDatabase = SaveLoadDatabase.LoadDatabaseInfo(Database.ITEM_ATTRI.WEPON, Database.WeponDatabase);
    Database.BuffDatabase = SaveLoadDatabase.LoadDatabaseInfo(Database.ITEM_ATTRI.BUFF, Database.BuffDatabase);
    Database.ShopDatabase = SaveLoadDatabase.LoadDatabaseShop(Database.ShopDatabase); //買い物スロットデータロード
    ShopCommon.GameStartShopBufSave();
    // This must come after the level reset at 186, or that loop would set this level back to 0.
    ItemLv.tblWeponLv[Common.equipWepon[0]] = 1;
    Common.Exp = 0;
    Common.NextExp = Common.INIT_MAX_EXP;
    Common.Lv = 1;
    Common.gPlayerState = Common.OBJ_STATE.NORMAL;
    Common.gTime = 0;

    SubWeponEffective.SetJemEffective();
    // Sub-weapon effects are set last, after levels and databases are in place.
    SubWeponEffective.SetSamonEffective();
  }

  // Use this for initialization
  void Start () 
  {
  }
	
  // Update is called once per frame
  void Update () 
  {
  }
}//InitLoad
}//Assets.script
