/*
 * Starts a level-up when experience reaches the threshold and finishes it once the level-up screen
 * closes. Update checks Common.Exp only when it has changed and no level-up is running. LvUpWait
 * shows objLvUp, waits until it is deactivated, then applies the level gain and carries surplus
 * experience over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.script.Player_Character
{
    public class PlayerLvup : MonoBehaviour
    {
        /// <summary>
        /// レベルアップを管理するオブジェクト
        /// </summary>
        [SerializeField, Tooltip("LVアップ管理")]
        private GameObject objLvUp;

        private int intOldExp;

        private Coroutine corLvUp;

        /// <summary>
        /// レベルアップ待ち
        /// </summary>
        /// <returns></returns>
        private IEnumerator LvUpWait()
        {
            objLvUp.SetActive(true);
            while (objLvUp.activeSelf)
            {
                yield return null;
            }
            PasiveBuffAdd.AddReviveCount();
            GetComponent<Player>().AddMaxHpChk();
            Common.Lv += 1;
            // For example, Exp 130 with NextExp 100 leaves 30. Update sees the changed value next
            // frame and starts another level-up if it still reaches the raised NextExp.
            Common.Exp = Common.Exp - Common.NextExp;
            Common.NextExp += Common.LVUP_ADD_EXP;
            corLvUp = null;
            yield break;
        }
        /// <summary>
        /// 初回処理
        /// </summary>
        private void Start()
        {

        }

        /// <summary>
        /// 毎フレーム処理
        /// </summary>
        private void Update()
        {
            // While a level-up runs, experience is not compared. Afterwards it is compared with
            // the last value seen before the level-up started.
            if(corLvUp == null)
            {
                if(intOldExp != Common.Exp)
                {
                    if(Common.Exp >= Common.NextExp)
                    {
                        corLvUp = StartCoroutine(LvUpWait());
                    }
                    intOldExp = Common.Exp;
                }
            }
        }
    }
}
