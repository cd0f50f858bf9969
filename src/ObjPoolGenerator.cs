/*
 * Spawns enemies at random points along its own box, on the side named by enmGeneretorPos. Start
 * finds the parent EnemyGeneratorParent, which supplies enemy IDs and an upgrade rate. Start then
 * runs a coroutine that calls EnemySet once per intEnemyMakeDelayTime wait while the game state is
 * GO. Normal and large enemies are taken from EnemyCreater's pools and activated. Bosses are
 * instantiated from a prefab that the caller passes in. Trigger callbacks keep isLimit, and other
 * code reads it through GetLimitFlg.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.script.Enemy_Character;
using Assets.script.EnemyGenerator;
using UnityEngine;

namespace Assets.script
{
public class ObjPoolGenerator : MonoBehaviour 
{
  List<GameObject> obj = new List<GameObject>();

  /// <summary>
  /// エネミークリエイタースクリプト
  /// </summary>
  [SerializeField, Tooltip("エネミークリエイターにアタッチ")]
  private Assets.EnemyGenerator.EnemyCreater insEnemyCreater;
  /// <summary>
  /// ジェネレーターポジション
  /// </summary>
  [SerializeField, Tooltip("ジェネレーターポジション")]
  private Common.DIRECTION enmGeneretorPos;
  private Common.DIRECTION enumInitGeneretorPos;
  /// <summary>
  /// エネミーステータススクリプト
  /// </summary>
  private EnemyGeneratorParent insLargeEnemyBossEnemyGenerator;

  /// <summary>
  /// 出現スタイル
  /// </summary>
  private enum GENERATOR_TYPE
  {
    STOP , 
    X_FIX_TYPE ,
    Z_FIX_TYPE 
  }

  //ザコ敵生成限界
  private bool isLimit = false;

  // Use this for initialization
  void Start () 
  {
    // Start expects a parent transform. Without one, transform.parent is null and this line
    // throws.
    insLargeEnemyBossEnemyGenerator = transform.parent.GetComponent<EnemyGeneratorParent>();
    enumInitGeneretorPos = enmGeneretorPos;
    StartCoroutine(GeneratoObj());
  }
	
  // Update is called once per frame
  void Update () 
  {


  }

  /// <summary>
  /// ジェネレーターからザコ敵生成
  /// </summary>
  /// <returns></returns>
  IEnumerator GeneratoObj()
  {
    // The loop runs as long as the component does. Outside GO it waits one frame per check, so
    // spawning resumes on the first frame the state is GO again.
    while(true)
    {
      //ゲーム状態がゲームスタート時
      if(Common.g_GameState == Common.GAME_STATE.GO)
      {
        EnemySet();
        // The delay is read on each pass, so a value from SetEnemyMakeTime takes effect at the
        // next wait.
        yield return Common.WaitTime(intEnemyMakeDelayTime);
      }
      else
      {
        yield return null;
      }
    }
  }

  /// <summary>
  /// エネミー生成射程内であるかを判定
  /// </summary>
  /// <param name="other"></param>
  void OnTriggerStay(Collider other)
  {
    // Any collider counts. An exit sets isLimit even while other colliders remain inside, and the
    // next stay callback clears it again.
    isLimit = false;
  }

  /// <summary>
  /// エネミー生成射程外である判定
  /// </summary>
  /// <param name="other"></param>
  void OnTriggerExit(Collider other)
  {
    isLimit = true;
  }

  /// <summary>
  /// 座標によって向きが異なる敵を生成する処理
  /// </summary>
  void EnemySet()
  {
    //プレイヤーが停止しているなら敵は全方位生成
    if( (Common.gPlayerMoveHorizontal != Common.DIRECTION.NONE) || (Common.gPlayerMoveVertical != Common.DIRECTION.NONE) )
    {
      // Only a generator on the side the player moves toward spawns. For example, with the player
      // moving right and up, the RIGHT generator spawns a horizontal enemy and the UP generator
      // spawns a vertical one, while LEFT and DOWN generators skip this tick.
      switch(Common.gPlayerMoveHorizontal)
      {
        case Common.DIRECTION.RIGHT : 
        if(enmGeneretorPos == Common.DIRECTION.RIGHT) HorizontalMake();
        break;
        
        case Common.DIRECTION.LEFT : 
        if(enmGeneretorPos == Common.DIRECTION.LEFT) HorizontalMake();
        break;
      }//Common.gPlayerMoveHorizontal

      switch(Common.gPlayerMoveVertical)
      {
        case Common.DIRECTION.DOWN : 
          if(enmGeneretorPos == Common.DIRECTION.DOWN)VarticalMake();
        break;
        
        case Common.DIRECTION.UP : 
          if(enmGeneretorPos == Common.DIRECTION.UP)VarticalMake();
        break;
      }//Common.gPlayerMoveVertical
    }//(Common.gPlayerMoveHorizontal != Common.DIRECTION.NONE) || (Common.gPlayerMoveVertical != Common.DIRECTION.NONE)
    else
    {
      // With the player standing still, each generator spawns on its own side, so every generator
      // spawns once per tick.
      AllRengeMake();
    }
  }//EnemySet

 
  /// <summary>
  /// じっとくん上下方向
  /// </summary>
  void VarticalMake()
  {
    NormalEnemyVirticalMake();
  }//VarticalMake

  /// <summary>
  /// じっとくん左右方向
  /// </summary>
  void HorizontalMake()
  {
    NormalEnemyHorizontalMake();
  }//HorizontalMake

  #region Vector
  /// <summary>
  /// X軸フィックスエネミーの座標算出処理
  /// </summary>
  /// <param name="fMakeObjYPos"></param>
  /// <returns></returns>
  Vector3 RandomPosition_HorizontalFixPtn(float fMakeObjYPos)
  {//RandomPosition_HorizontalFixPtn
    // X is fixed at the generator's X, and Z is random across its depth. For example, z 10 with
    // scale z 4 gives a Z in the range 8 to 12.
    return new Vector3(transform.position.x, fMakeObjYPos, UnityEngine.Random.Range(transform.position.z - transform.localScale.z / 2, transform.position.z + transform.localScale.z / 2));
  }//RandomPosition_HorizontalFixPtn

  /// <summary>
  /// Z軸フィックスエネミー座標算出処理
  /// </summary>
  /// <param name="fMakeObjYPos"></param>
  /// <returns></returns>
  Vector3 RandomPosition_VarticalFixPtn(float fMakeObjYPos)
  {
    // Z is fixed at the generator's Z, and X is random across its width, as in the Z example
    // above.
    return new Vector3(UnityEngine.Random.Range(transform.position.x - transform.localScale.x / 2, transform.position.x + transform.localScale.x / 2), fMakeObjYPos, transform.position.z);
  }//RandomPosition_VarticalFixPtn
  #endregion

  /// <summary>
  /// エネミーファイルを生成
  /// </summary>
  void AllRengeMake()
  {
    // RIGHT and LEFT generators use the horizontal pattern, and UP and DOWN use the vertical one.
    // Any other direction spawns nothing.
    if(enmGeneretorPos == Common.DIRECTION.RIGHT || enmGeneretorPos == Common.DIRECTION.LEFT) HorizontalMake();
    if(enmGeneretorPos == Common.DIRECTION.UP || enmGeneretorPos == Common.DIRECTION.DOWN) VarticalMake();
  }//AllRengeMake

/// <summary>
/// 敵を生成
/// </summary>
/// <returns></returns>
  #region NormalEnemyPattern
  /// <summary>
  /// 横
  /// </summary>
  /// <returns></returns>
  void NormalEnemyHorizontalMake()
  {
    // A null result means nothing spawns this tick.
    GameObject enemy = insEnemyCreater.EnemyTransfar();
    if(enemy != null)
    {
      //生成処理
      var ranCharIdCol = Random.Range(0 , insLargeEnemyBossEnemyGenerator.GetEnemyStack.Length);
      var enemyNomal = enemy.transform.GetComponent<Enemy>();
      enemyNomal.setCharId = insLargeEnemyBossEnemyGenerator.GetEnemyStack[ranCharIdCol] ;
      Debug.Log("生成元>" + insLargeEnemyBossEnemyGenerator.GetEnemyStack[ranCharIdCol]);
      enemyNomal.SetUpGredeRate = insLargeEnemyBossEnemyGenerator.GetUpGreadRate;
      // The pooled object keeps its own Y and only X and Z change. Position is set before
      // SetActive, so the enemy appears at the new spot.
      enemy.transform.position = RandomPosition_HorizontalFixPtn(enemy.transform.position.y);
      enemy.SetActive(true);
    }
  }//NormalEnemyHorizontalMake

  /// <summary>
  /// 縦
  /// </summary>
  /// <returns></returns>
  void NormalEnemyVirticalMake()
  {
    GameObject enemy = insEnemyCreater.EnemyTransfar();
    if(enemy != null)
    {
      //生成処理
      var ranCharIdCol = Random.Range(0 , insLargeEnemyBossEnemyGenerator.GetEnemyStack.Length);
      var enemyNomal = enemy.transform.GetComponent<Enemy>();
      enemyNomal.setCharId = insLargeEnemyBossEnemyGenerator.GetEnemyStack[ranCharIdCol] ;
      enemyNomal.SetUpGredeRate = insLargeEnemyBossEnemyGenerator.GetUpGreadRate;
      // Same steps as the horizontal case, with X random and Z fixed.
      enemy.transform.position = RandomPosition_VarticalFixPtn(enemy.transform.position.y);
      enemy.SetActive(true);
    }
  }//NormalEnemyVirticalMake
  #endregion

  #region LargeEnemyPattern
  /// <summary>
  /// 横
  /// </summary>
  /// <returns></returns>
  public void LargeEnemyHorizontalMake()
  {
    GameObject enemy = insEnemyCreater.LargeEnemyTransfar();
    if(enemy != null)
    {
      //生成処理
      LargeEnemy enemyNomal = enemy.transform.GetComponent<LargeEnemy>();
      // Large enemies always use entry 3, so the stack needs at least four entries.
      enemyNomal.setCharId = insLargeEnemyBossEnemyGenerator.GetEnemyStack[3];
      enemyNomal.SetUpGredeRate = insLargeEnemyBossEnemyGenerator.GetUpGreadRate;
      enemy.transform.position = RandomPosition_HorizontalFixPtn(enemy.transform.position.y);
      enemy.SetActive(true);
    }
  }//LargeEnemyHorizontalMake

  /// <summary>
  /// 縦
  /// </summary>
  /// <returns></returns>
  public void LargeEnemyVirticalMake()
  {
    GameObject enemy = insEnemyCreater.LargeEnemyTransfar();
    if(enemy != null)
    {
      //生成処理
      LargeEnemy enemyNomal = enemy.transform.GetComponent<LargeEnemy>();
      enemyNomal.setCharId = insLargeEnemyBossEnemyGenerator.GetEnemyStack[3];
      enemyNomal.SetUpGredeRate = insLargeEnemyBossEnemyGenerator.GetUpGreadRate;
      enemy.transform.position = RandomPosition_VarticalFixPtn(enemy.transform.position.y);
      enemy.SetActive(true);
    }
  }//LargeEnemyVirticalMake

   /// <summary>
  /// 横
  /// </summary>
  /// <returns></returns>
  public GameObject BossEnemyHorizontalMake(GameObject objPreBoss)
  {
    // A null prefab returns null. Otherwise the new instance is returned for the caller to manage.
    GameObject enemyBoss = null;
    if(objPreBoss != null)
    {
      //生成処理
      enemyBoss = Instantiate (objPreBoss);
      // Like the other horizontal spawns, the boss gets the generator's X and a random Z.
      enemyBoss.transform.position = RandomPosition_HorizontalFixPtn(enemyBoss.transform.position.y);     
      // GameObject.Find looks up an active object named EnemysPool on every call. If none exists,
      // Find returns null and .transform throws.
      enemyBoss.transform.SetParent(GameObject.Find("EnemysPool").transform);
    }
    return enemyBoss;
  }//BossEnemyHorizontalMake

  /// <summary>
  /// 縦
  /// </summary>
  /// <returns></returns>
  public GameObject BossEnemyVirticalMake(GameObject objPreBoss)
  {
    GameObject enemyBoss = null;
    if(objPreBoss != null)
    {
      //生成処理
      enemyBoss = Instantiate (objPreBoss);
      enemyBoss.transform.position = RandomPosition_VarticalFixPtn(enemyBoss.transform.position.y);
      enemyBoss.transform.SetParent(GameObject.Find("EnemysPool").transform);
    }
    return enemyBoss;
  }//BossEnemyVirticalMake
  #endregion

  
  #region GetterSetter
  /// <summary>
  /// True when the most recent trigger callback was an exit.
  /// </summary>
  public bool GetLimitFlg
  {
    get{ return isLimit ;}
  }

  /// <summary>
  /// The default wait of 40 is passed to Common.WaitTime between spawns.
  /// </summary>
  int intEnemyMakeDelayTime = 40;
  /// <summary>
  /// This setter has no getter. The running coroutine reads the new value at its next wait.
  /// </summary>
  public int SetEnemyMakeTime{ set{intEnemyMakeDelayTime = value ;} }
  #endregion
}
}//Assets.script
