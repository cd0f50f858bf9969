/*
 * Pre-builds pools of normal and large enemies as inactive children of this object, then hands out
 * idle members on request. Start fills both lists once, so both transfer methods return null if
 * called before Start has run. Neither transfer method activates or positions the object it
 * returns, so the caller does that. Common.EnemyActiveCount, which EnemyTransfar checks, is not
 * changed here.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.script;
using Assets.script.Enemy_Character;

namespace Assets.EnemyGenerator
{
    public class EnemyCreater : MonoBehaviour
    {
        static Common.CHARACTER_ID enmMakeMainEnemy = Common.CHARACTER_ID.MAX;

        [SerializeField]
        [Tooltip("プレファブオブジェクト")]
        GameObject objPreObj;
        [SerializeField]
        [Tooltip("プレファブラージエネミー")]
        GameObject objPreRargeObj;
        [SerializeField]
        [Tooltip("プレファブボスエネミー")]
        GameObject objPreBossObj;



        //ここで敵を生成する
        List<GameObject> lstEnemyObj = new List<GameObject>();
        /// <summary>
        /// Holds MAX_LARGE_ENEMY (14) instances, built in the second loop of Start.
        /// </summary>
        List<GameObject> lstLargeEnemyObj = new List<GameObject>();

        
        
        // Start is called before the first frame update
        void Start()
        {
            //通常
            for(int i =0; i < Common.MAX_GENERATE_ENEMY; i++)
            {
                // Runs MAX_GENERATE_ENEMY (385) times, and list index i always matches the
                // instance just added, so lstEnemyObj[i] below is that new object.
                lstEnemyObj.Add(Instantiate(objPreObj));
                lstEnemyObj[i].transform.SetParent(this.transform);
                lstEnemyObj[i].name = "EnemyID_" + i.ToString();
                // The prefab must carry an Enemy component, or GetComponent returns null and this
                // assignment throws. Spawn height is fixed at 1.02 while x and z follow this
                // object.
                lstEnemyObj[i].GetComponent<Enemy>().SetInitPos = 
                                      new Vector3(this.transform.position.x,
                                                  1.02f,
                                                  this.transform.position.z);
                lstEnemyObj[i].SetActive(false);
                // Counts every pooled instance, so one Start adds 385 + 14 = 399 to
                // Common.MakeCounts.
                Common.MakeCounts++;
            }

            //大型
            for (int i = 0; i < Common.MAX_LARGE_ENEMY; i++)
            {
                lstLargeEnemyObj.Add(Instantiate(objPreRargeObj));
                lstLargeEnemyObj[i].transform.SetParent(this.transform);
                lstLargeEnemyObj[i].name = "LargeID_" + i.ToString();
                // Same setup as the normal pool, but the prefab must carry a LargeEnemy component
                // instead.
                lstLargeEnemyObj[i].GetComponent<LargeEnemy>().SetInitPos =
                                     new Vector3(this.transform.position.x,
                                                  1.02f,
                                                  this.transform.position.z);
                lstLargeEnemyObj[i].SetActive(false);
                Common.MakeCounts++;
            }

        }

        // Update is called once per frame
        void Update()
        {

        }

        //通常敵
        public GameObject EnemyTransfar()
        {
            GameObject obj = null;
            // If the active count is above MAX_GENERATE_ENEMY, the scan is skipped and null is
            // returned.
            if(Common.EnemyActiveCount <= Common.MAX_GENERATE_ENEMY)
            {
                // Linear scan that returns the first inactive member. It returns null when all 385
                // are active.
                for (int i = 0; i < lstEnemyObj.Count; i++)
                {
                    if (!lstEnemyObj[i].activeSelf)
                    {
                        obj = lstEnemyObj[i];
                        break;
                    }
                }
            }
        
            
            return obj;
        }

        //大型敵
        public GameObject LargeEnemyTransfar()
        {
            GameObject obj = null;
            
            // No active-count check here, unlike EnemyTransfar. It returns the first inactive
            // large enemy, or null when all 14 are in use.
            for(int i =0; i < lstLargeEnemyObj.Count; i++)
            {
                if (!lstLargeEnemyObj[i].activeSelf)
                {
                    obj = lstLargeEnemyObj[i];
                    break;
                }
            }

            return obj;
        }

        //検索式
        public GameObject SerchPoolObj(Vector3 vec3Target)
        {
            return null;
        }
    }
}
