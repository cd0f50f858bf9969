/*
 * Builds fixed-size object pools for every attack kind in Start and hands out idle members on
 * request. Each member is instantiated from its prefab, parented to this creator, given this
 * creator's position as its home, and deactivated; Common.BurretMakeCount counts them all. The
 * Transfar methods return the first inactive member of their pool, or null when every member is
 * active, and leave activating it to the caller. A second call before activation therefore returns
 * the same object. The barrier is a single instance rather than a list.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Assets.script.AttackObj
{
/// <summary>
/// 武器作成クラス
/// </summary>
public class AttackObjCreater : MonoBehaviour
{
   [SerializeField, Tooltip("作成プレファブ")]
   private GameObject objBuret = null;

   [SerializeField, Tooltip("接近武器エフェクトプレファブ")]
   private GameObject objInfightWepon = null;

   [SerializeField, Tooltip("回転武器エフェクトプレファブ")]
   private GameObject objRotWepon = null;

   [SerializeField, Tooltip("ホーミング武器エフェクトプレファブ")]
   private GameObject objHomingWepon = null;

   [SerializeField, Tooltip("ブーメラン武器エフェクトプレファブ")]
   private GameObject objBomeranWepon = null;

   [SerializeField, Tooltip("サイド武器")]
   private GameObject objOctWepon = null;

   [SerializeField, Tooltip("メテオ武器")]
   private GameObject objMeteoWepon = null;

   [SerializeField, Tooltip("レーザー武器")]
   private GameObject objLaserWepon = null;

   [SerializeField, Tooltip("残し火武器")]
   private GameObject objFireBootsWepon = null;

   [SerializeField, Tooltip("爆弾武器")]
   private GameObject objBombWepon = null;

   [SerializeField, Tooltip("リフレクト武器")]
   private GameObject objReflectWepon = null;

   [SerializeField, Tooltip("サンダー武器")]
   private GameObject objThanderWepon = null;

   [SerializeField, Tooltip("バリア")]
   private GameObject objPreBaria = null;
   /// <summary>
   /// The only barrier instance. BariaTransfer offers it only while it is inactive.
   /// </summary>
   private GameObject objBariaEffect;

   /// <summary>
   /// One list per weapon kind, filled once in Start and never resized. Each Transfar method scans
   /// its own list from index 0.
   /// </summary>
   private List<GameObject> lstAttackObj = new List<GameObject>();
   private List<GameObject> lstInfightObj = new List<GameObject>();
   private List<GameObject> lstWipsObj = new List<GameObject>();
   private List<GameObject> lstHomingObj = new List<GameObject>();
   private List<GameObject> lstBoomeranObj = new List<GameObject>();
   private List<GameObject> lstOctHexObj = new List<GameObject>();
   private List<GameObject> lstMeteoObj = new List<GameObject>();
   private List<GameObject> lstLaserObj = new List<GameObject>();
   private List<GameObject> lstBootsFireObj = new List<GameObject>();
   private List<GameObject> lstBomberObj = new List<GameObject>();
   private List<GameObject> lstReflectObj = new List<GameObject>();
   private List<GameObject> lstThanderObj = new List<GameObject>();

   void Start()
   {
      //弾セット
      // 25 bullets; when all are active, BurretTransfar returns null and the caller must handle
      // it.
      for (int i = 0; i < Common.MAX_BURET_EFEECT; i++)
      {
         //弾を作成
         lstAttackObj.Add(Instantiate(objBuret));
         // With worldPositionStays false, the prefab's local transform is kept relative to this
         // creator instead of its world placement being preserved.
         lstAttackObj[i].transform.SetParent(transform, false);
         // The index suffix gives each member a distinct name, e.g. BuretID_0, BuretID_1.
         lstAttackObj[i].name = "BuretID_" + i;
         // Records this creator's world position at build time as the member's home. If the prefab
         // lacks BuretAtt, GetComponent returns null and this line throws.
         lstAttackObj[i].GetComponent<BuretAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstAttackObj[i].SetActive(false);
         // Shared counter of every pooled object built across all pools. The barrier adds one more
         // at the end.
         Common.BurretMakeCount++;
      }

      //---------------------武器セット----------------------
      for (int i = 0; i < Common.MAX_INFIGHT_EFEECT; i++)
      {
         //剣を作成
         lstInfightObj.Add(Instantiate(objInfightWepon));
         lstInfightObj[i].transform.SetParent(transform, false);
         lstInfightObj[i].name = "InfightID_" + i;
         // The melee prefab must carry InfightAtt for this assignment to succeed.
         lstInfightObj[i].GetComponent<InfightAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstInfightObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }

      for (int i = 0; i < Common.MAX_ROTWEPON_EFEECT; i++)
      {
         //回転物を作成
         lstWipsObj.Add(Instantiate(objRotWepon));
         lstWipsObj[i].transform.SetParent(transform, false);
         lstWipsObj[i].name = "WipsID_" + i;
         // Requires WipsAtt on the rotating-weapon prefab.
         lstWipsObj[i].GetComponent<WipsAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstWipsObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }
      for (int i = 0; i < Common.MAX_HOMING_EFEECT; i++)
      {
         //ホーミングを作成
         lstHomingObj.Add(Instantiate(objHomingWepon));
         lstHomingObj[i].transform.SetParent(transform, false);
         lstHomingObj[i].name = "HomingID_" + i;
         lstHomingObj[i].GetComponent<HomingAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstHomingObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }

      for (int i = 0; i < Common.MAX_BOMERAN_EFEECT; i++)
      {
         //ブーメランを作成
         lstBoomeranObj.Add(Instantiate(objBomeranWepon));
         lstBoomeranObj[i].transform.SetParent(transform, false);
         lstBoomeranObj[i].name = "BoomeID_" + i;
         // Requires BomeranAtt on the boomerang prefab.
         lstBoomeranObj[i].GetComponent<BomeranAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstBoomeranObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }

      for (int i = 0; i < Common.MAX_OCTOR_HEX_SHOT; i++)
      {
         //弾を作成
         lstOctHexObj.Add(Instantiate(objOctWepon));
         lstOctHexObj[i].transform.SetParent(transform, false);
         lstOctHexObj[i].name = "OctHexID_" + i;
         // This pool reuses the BuretAtt component, the same type as the bullet pool, so its
         // prefab must carry BuretAtt.
         lstOctHexObj[i].GetComponent<BuretAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstOctHexObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }
      for (int i = 0; i < Common.MAX_METEO; i++)
      {
         //弾を作成
         lstMeteoObj.Add(Instantiate(objMeteoWepon));
         lstMeteoObj[i].transform.SetParent(transform, false);
         lstMeteoObj[i].name = "MeteoID_" + i;
         // Requires MeteoAtt on the meteor prefab.
         lstMeteoObj[i].GetComponent<MeteoAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstMeteoObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }

      for (int i = 0; i < Common.MAX_LASER; i++)
      {
         //弾を作成
         lstLaserObj.Add(Instantiate(objLaserWepon));
         lstLaserObj[i].transform.SetParent(transform, false);
         lstLaserObj[i].name = "LaserID_" + i;
         lstLaserObj[i].GetComponent<LaserAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstLaserObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }
      for (int i = 0; i < Common.MAX_FIRE_RUN; i++)
      {
         //作成
         lstBootsFireObj.Add(Instantiate(objFireBootsWepon));
         lstBootsFireObj[i].transform.SetParent(transform, false);
         lstBootsFireObj[i].name = "FiRunID_" + i;
         lstBootsFireObj[i].GetComponent<FireRunAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstBootsFireObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }

      for (int i = 0; i < Common.MAX_BOMB; i++)
      {
         //作成
         lstBomberObj.Add(Instantiate(objBombWepon));
         lstBomberObj[i].transform.SetParent(transform, false);
         lstBomberObj[i].name = "BomID_" + i;
         // BomAtt is the component whose SetBomb later launches and explodes the bomb.
         lstBomberObj[i].GetComponent<BomAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstBomberObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }

      for (int i = 0; i < Common.MAX_REFLECT_OBJ; i++)
      {
         //作成
         lstReflectObj.Add(Instantiate(objReflectWepon));
         lstReflectObj[i].transform.SetParent(transform, false);
         lstReflectObj[i].name = "RefID_" + i;
         lstReflectObj[i].GetComponent<RefAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstReflectObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }

      for (int i = 0; i < Common.MAX_THANDER; i++)
      {
         //作成
         lstThanderObj.Add(Instantiate(objThanderWepon));
         lstThanderObj[i].transform.SetParent(transform, false);
         lstThanderObj[i].name = "ThandID_" + i;
         lstThanderObj[i].GetComponent<ThanderAtt>().SetInitPos = transform.position;
         //作ったオブジェクトを消して誤動作を防ぐ.
         lstThanderObj[i].SetActive(false);
         Common.BurretMakeCount++;
      }
      //--------------------バリアセット---------------------
      objBariaEffect = Instantiate(objPreBaria);
      objBariaEffect.transform.SetParent(transform, false);
      objBariaEffect.name = "BariaID_0";
      objBariaEffect.GetComponent<BariaAtt>().SetInitPos = transform.position;
      //作ったオブジェクトを消して誤動作を防ぐ.
      objBariaEffect.SetActive(false);
      Common.BurretMakeCount++;
   }

   void Update()
   {

   }

   /// <summary>
   /// 弾を探索する
   /// </summary>
   /// <returns>活動していない弾を返す</returns>
   public GameObject BurretTransfar()
   {
      // First-fit linear scan. With members [active, inactive, inactive], the loop stops at index
      // 1 and returns it. activeSelf reads the member's own flag and ignores this creator's active
      // state.
      GameObject objBuret = null;
      for (int i = 0; i < lstAttackObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstAttackObj[i].activeSelf)
         {
            objBuret = lstAttackObj[i];
            break;
         }
      }
      // Still null if no inactive member was found, or if the list is empty because Start has not
      // run yet.
      return objBuret;
   }

   /// <summary>
   /// 剣を探索する
   /// </summary>
   /// <returns>活動していない剣を返す</returns>
   public GameObject InfightTransfar()
   {
      // Same first-fit scan over the melee pool. The returned object stays inactive, so calling
      // again before activating it returns it again.
      GameObject objBuret = null;
      for (int i = 0; i < lstInfightObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstInfightObj[i].activeSelf)
         {
            objBuret = lstInfightObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// 回転物を探索する
   /// </summary>
   /// <returns>活動していない回転物を返す</returns>
   public GameObject RotWeponTransfar()
   {
      // Same scan over the rotating-weapon pool. Cost grows with pool size, since every active
      // member before the first free one is checked.
      GameObject objBuret = null;
      for (int i = 0; i < lstWipsObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstWipsObj[i].activeSelf)
         {
            objBuret = lstWipsObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// ホーミングを探索する
   /// </summary>
   /// <returns>活動していないホーミングを返す</returns>
   public GameObject HomingWeponTransfar()
   {
      // Same scan over the homing pool. Lower indices are reused first, so members near the end
      // are used only when earlier ones are active.
      GameObject objBuret = null;
      for (int i = 0; i < lstHomingObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstHomingObj[i].activeSelf)
         {
            objBuret = lstHomingObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// ブーメランを探索する
   /// </summary>
   /// <returns>活動していないブーメランを返す</returns>
   public GameObject BomeranWeponTransfar()
   {
      // Same scan over the boomerang pool. It returns null when all members are active.
      GameObject objBuret = null;
      for (int i = 0; i < lstBoomeranObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstBoomeranObj[i].activeSelf)
         {
            objBuret = lstBoomeranObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// パッシブ探索する
   /// </summary>
   /// <returns>活動していないパッシブを返す</returns>
   public GameObject OctHexWeponTransfar()
   {
      // Scans the side-weapon pool, whose members carry BuretAtt.
      GameObject objBuret = null;
      for (int i = 0; i < lstOctHexObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstOctHexObj[i].activeSelf)
         {
            objBuret = lstOctHexObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// シールを探索する
   /// </summary>
   /// <returns>活動していないシールを返す</returns>
   public GameObject MeteoWeponTransfar()
   {
      // Scans the meteor pool built from objMeteoWepon. It returns null when every member is
      // active.
      GameObject objBuret = null;
      for (int i = 0; i < lstMeteoObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstMeteoObj[i].activeSelf)
         {
            objBuret = lstMeteoObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// レーザーを探索する
   /// </summary>
   /// <returns>活動していないレーザーを返す</returns>
   public GameObject LaserWeponTransfar()
   {
      // Scans the laser pool in index order and stops at the first inactive member.
      GameObject objBuret = null;
      for (int i = 0; i < lstLaserObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstLaserObj[i].activeSelf)
         {
            objBuret = lstLaserObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// ブーツの炎を探索する
   /// </summary>
   /// <returns>活動していないの炎を返す</returns>
   public GameObject FireBootsTransfar()
   {
      // Scans the pool of FireRunAtt members built from objFireBootsWepon.
      GameObject objBuret = null;
      for (int i = 0; i < lstBootsFireObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstBootsFireObj[i].activeSelf)
         {
            objBuret = lstBootsFireObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// 爆弾を探索する
   /// </summary>
   /// <returns>活動していない爆弾を返す</returns>
   public GameObject BomberTransfar()
   {
      // Scans the bomb pool, whose members carry BomAtt.
      GameObject objBuret = null;
      for (int i = 0; i < lstBomberObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstBomberObj[i].activeSelf)
         {
            objBuret = lstBomberObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// 天秤を探索する
   /// </summary>
   /// <returns>活動していない天秤を返す</returns>
   public GameObject ReflectTransfar()
   {
      // Scans the pool of RefAtt members.
      GameObject objBuret = null;
      for (int i = 0; i < lstReflectObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstReflectObj[i].activeSelf)
         {
            objBuret = lstReflectObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// 雷を探索する
   /// </summary>
   /// <returns>活動していない雷を返す</returns>
   public GameObject ThanderTransfar()
   {
      // Scans the ThanderAtt pool.
      GameObject objBuret = null;
      for (int i = 0; i < lstThanderObj.Count; i++)
      {
         //アクティブじゃないなら許可が出る
         if (!lstThanderObj[i].activeSelf)
         {
            objBuret = lstThanderObj[i];
            break;
         }
      }
      return objBuret;
   }

   /// <summary>
   /// バリアを探索する
   /// </summary>
   /// <returns>活動していないバリアを返す</returns>
   public GameObject BariaTransfer()
   {
      GameObject objBuret = null;
      // No loop here: returns the single barrier when it is inactive and null while it is in use.
      // It throws if called before Start created it.
      if (!objBariaEffect.activeSelf)
      {
         objBuret = objBariaEffect;
      }
      return objBuret;
   }
}
}
