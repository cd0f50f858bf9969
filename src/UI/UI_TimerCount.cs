/*
 * Shows play time while the game state is GO. With no limit, which the enemy generator reports as
 * -1, it counts up as mm:ss. Otherwise it counts down from the limit and switches the state to
 * STAGE_CLEAR at zero. Common.gTime receives the number of whole seconds elapsed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_TimerCount : MonoBehaviour
    {
        // Use this for initialization
        Text txtText;
        private float fTimeCnt = 0.0f;
        private int intLimitTimeWrk = 1;
        private int intLimit = 1;
        [SerializeField]
        [Tooltip("ジェネレータコード")]
        private EnemyGenerator.EnemyGeneratorParent insEnemyGeneretorParent;
        void Start()
        {
            txtText = GetComponent<Text>();
            intLimitTimeWrk = insEnemyGeneretorParent.GetLimit;
            // The limit is read once and multiplied by 60, so a value of 3 gives 180, counted
            // against elapsed seconds. The generator reference is cleared afterwards, so later
            // changes to it are not seen.
            intLimit = intLimitTimeWrk * 60;
            insEnemyGeneretorParent = null;
        }

        // Update is called once per frame
        void Update()
        {
            if (Common.g_GameState == Common.GAME_STATE.GO)
            {

                fTimeCnt += Time.deltaTime;
                Common.gTime =Mathf.FloorToInt(fTimeCnt);

                if (intLimitTimeWrk == -1)
                {
                    NormalTimeMode();
                }
                else
                {
                    LimitTimeMode();
                }

            }
        }
        /// <summary>
        /// 時間制限なし時間
        /// </summary>
        private void NormalTimeMode()
        {
            
            int iMin = Mathf.FloorToInt(fTimeCnt / 60);
            // For example, 125.7 seconds gives 2 minutes and 5 seconds, shown as 02:05.
            int iSec = Mathf.FloorToInt(fTimeCnt % 60);        
            txtText.text = string.Format("{0:00}:{1:00}", iMin, iSec);
        }
        /// <summary>
        /// 時間制限あり時間
        /// </summary>
        private void LimitTimeMode()
        {
            // For example, with a limit of 180 and 61.4 seconds elapsed, 119 seconds remain and
            // 01:59 is shown. Once STAGE_CLEAR is set, Update stops counting because the state is
            // no longer GO.
            int iSub = intLimit - Mathf.FloorToInt(fTimeCnt);
            if (iSub<=0) { iSub = 0;
                Common.g_GameState = Common.GAME_STATE.STAGE_CLEAR;
            }

            int iMin = Mathf.FloorToInt(iSub / 60f);
            int iSec = Mathf.FloorToInt(iSub % 60f);
            txtText.text = string.Format("{0:00}:{1:00}", iMin, iSec);
        }
    }

}
