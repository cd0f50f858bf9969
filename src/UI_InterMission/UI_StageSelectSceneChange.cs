/*
 * Describes one selectable stage entry: UI_StageSelect reads its scene name through
 * GetNextStageName and its display name through GetStageName. At Start the entry shows or hides
 * its own GameObject by comparing two progress thresholds with the saved normal and shooting
 * progress. SceneChangeWait fades out and loads the stored scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.script.UI_InterMission
{
    public class UI_StageSelectSceneChange : MonoBehaviour
    {
        [SerializeField,Tooltip("変更先シーン")]
        private string strChangeSceneName = "";
        public string GetNextStageName
        {
            get { return strChangeSceneName; }
        }

        [SerializeField,Tooltip("解放進行値(サバイバー)")]
        private int intOpenSuviverProgress = default;

        [SerializeField, Tooltip("解放進行値(シューティング)")]
        private int intOpenSamonProgress = default;

        [SerializeField, Tooltip("ステージ名出力用")]
        private string strStageNameOut = "";
        public string GetStageName
        {
            get { return strStageNameOut; }
        }

        private Text textStageName = default;

        //コルーチン処理が重ならない安全弁
        private bool isSettingOk = false;

        /// <summary>
        /// シーンチェンジ待ち
        /// </summary>
        /// <returns></returns>
        private IEnumerator SceneChangeWait()
        {
            // After the fade and wait, the game state is set to GO before the scene loads.
            Common.UI_FadeOutMake();//フェードアウト
            yield return Common.WaitTimeStateNonStop(60);
            Common.g_GameState = Common.GAME_STATE.GO;
            SceneManager.LoadScene(strChangeSceneName);
        }

        // Start is called before the first frame update
        void Start()
        {
            // Both thresholds must be met. For example, with intOpenSuviverProgress 2 and
            // intOpenSamonProgress 0, ProgressStage 3 and ProgressSamonStage 0 keep the entry
            // active, while ProgressStage 1 hides it.
            if(Common.ProgressStage >= intOpenSuviverProgress)
            {
                if (Common.ProgressSamonStage >= intOpenSamonProgress)
                {
                    transform.gameObject.SetActive(true);
                }
                else
                {
                    transform.gameObject.SetActive(false);
                }
            }
            else
            {
                transform.gameObject.SetActive(false);
            }
        }

        // Update is called once per frame
        void Update()
        {
            
        }


    }
}
