/*
 * Base component for pooled attack objects: Unity lifecycle callbacks and trigger events are
 * forwarded to virtual Proc hooks that subclasses override. Awake caches the rotation helper
 * before AwakeProc caches the camera's AudioMake and the child sprite, so these are ready for
 * every later hook. Each re-activation plays the firing sound. Per-frame work runs only while the
 * game state is GO. Every deactivation stops the BGS track through the shared AudioMake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.script.Audio;
namespace Assets.script.AttackObj
{
/// <summary>
/// 弾幕全般の基礎
/// </summary>
public class AttackObjBase : MonoBehaviour
{
   [SerializeField, Tooltip("火力表示用")]
   protected int intAttackPoint = 1;

   [SerializeField, Tooltip("衝突勢力タグ")]
   protected string strBuretTag = "Enemy";

   [SerializeField, Tooltip("発射効果音")]
   protected AudioClip adcShootSe;

   protected const int CHILD_SPRITE_OBJ = 0;
   protected SpriteRenderer insSprend;
   protected ShootSpriteCameraFoword insSetRotFoword;

   protected Vector3 vec3InitPos;
   protected Transform tranOrgParent;
   protected AudioMake insAudioMake;

   private bool isInitEnd;


   /// <summary>
   /// Write-only. The pool creator sets it to its own position, and BariaAtt moves back to it when
   /// it returns to the pool.
   /// </summary>
   public Vector3 SetInitPos
   {
      set
      {
         vec3InitPos = value;
      }
   }

   /// <summary>
   /// 弾との衝突判定で追加の処理用
   /// </summary>
   protected virtual void AddHitProc(Collider other)
   {
   }
   /// <summary>
   /// 弾との衝突判定
   /// </summary>
   /// <param name="other"></param>
   protected virtual void HitProc(Collider other)
   {
   }

   /// <summary>
   /// オブジェクトが作成されたときだけ呼ばれます
   /// </summary>
   protected virtual void AwakeProc()
   {
      insAudioMake = Camera.main.GetComponent<AudioMake>();
      // Child index 0 must hold a SpriteRenderer. Camera.main must carry AudioMake, because
      // OnEnable and OnDisableProc use it.
      insSprend = transform.GetChild(CHILD_SPRITE_OBJ).GetComponent<SpriteRenderer>();
   }

   /// <summary>
   /// オブジェクトがアクティブ状態になるとき呼ばれます
   /// </summary>
   protected virtual void OnEnableProc()
   {
   }

   /// <summary>
   /// 更新が開始される直前に呼ばれます
   /// </summary>
   protected virtual void StartProc()
   {
   }

   /// <summary>
   /// ゲーム進行中に毎フレーム呼ばれます
   /// </summary>
   protected virtual void UpdateProc()
   {
   }

   /// <summary>
   /// オブジェクトが非アクティブ状態になるときに呼ばれます
   /// </summary>
   protected virtual void OnDisableProc()
   {
      insAudioMake.StopBgs();
   }

   /// <summary>
   /// オブジェクトが作成されたときだけ呼ばれます
   /// </summary>
   void Awake()
   {
      insSetRotFoword = transform.GetChild(CHILD_SPRITE_OBJ).GetComponent<ShootSpriteCameraFoword>();
      AwakeProc();
   }

   /// <summary>
   /// オブジェクトがアクティブ状態になるとき呼ばれます
   /// </summary>
   void OnEnable()
   {
      // The first enable happens at instantiation, before the pool deactivates the object, so only
      // later activations play the sound.
      if (isInitEnd)
      {
         //発射音を鳴らす
         if (adcShootSe != null)
         {
            insAudioMake.PlaySe(adcShootSe);
         }
      }
      else
      {
         //初回のオブジェクト作成では鳴らさない
         isInitEnd = true;
      }
      OnEnableProc();
   }

   /// <summary>
   /// 更新が開始される直前に呼ばれます
   /// </summary>
   void Start()
   {
      // Start first runs when a pooled object is first activated. Find returns null when no
      // ObjPool exists, and .transform then throws.
      tranOrgParent = GameObject.Find("ObjPool").transform;
      StartProc();
   }

   /// <summary>
   /// 毎フレーム
   /// </summary>
   void Update()
   {
      if (Common.g_GameState == Common.GAME_STATE.GO)
      {
         UpdateProc();
      }
   }

   /// <summary>
   /// オブジェクトが非アクティブ状態になるときに呼ばれます
   /// </summary>
   void OnDisable()
   {
      OnDisableProc();
   }

   /// <summary>
   /// 衝突判定
   /// </summary>
   /// <param name="other">ぶつかったオブジェクト</param>
   void OnTriggerEnter(Collider other)
   {
      // HitProc runs only for colliders tagged strBuretTag, while AddHitProc runs for every
      // trigger contact.
      if (other.tag == strBuretTag)
      {
         HitProc(other);
      }
      //共通ヒット処理
      AddHitProc(other);
   }
}
}
