/*
 * Watches the shared game state each frame and, on the frame it changes to stage clear, runs a
 * coroutine that shows the stage clear panel, waits for its animation and the player's input,
 * fades out, records and saves stage progress, then loads the next scene. oldGameState holds the
 * last state seen, so the coroutine starts once per transition rather than every frame.
 */
using Assets.script.UI_GameOver_Result;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.script.DocMain
{
    public class SuviverClearDoc : MonoBehaviour
    {


       [Tooltip("次のシーン")] [SerializeField] string strNextSceneName = "InterMission";

        /// <summary>
        /// Stage progress value written to Common.ProgressStage on clear when it is higher than the
        /// stored value.
        /// </summary>
        [Tooltip("進行数値")]
        [SerializeField] int intProgressMath;
        /// <summary>
        /// スタート時プロシージャ
        /// </summary>
        private void Start()
        {

        }
        
        private void Update()
        {
            Debugtest.ConstStageClear();

            // ゲームステート　旧と現比較
            if (oldGameState != Common.g_GameState)
            {
                if (Common.g_GameState == Common.GAME_STATE.STAGE_CLEAR)
                {
                    StartCoroutine(StageClearResult());
                }

                oldGameState = Common.g_GameState;
            }

            // デバッグボス
            Debugtest.ConstBossSet();
        }

        /// <summary>
        /// Starts at MAX so the first Update always counts as a change, and the state seen then is
        /// recorded.
        /// </summary>
        Common.GAME_STATE oldGameState = Common.GAME_STATE.MAX;

        /// <summary>
        /// ステージクリア
        /// </summary>
        /// <returns></returns>
        IEnumerator StageClearResult()
        {

            // Layer 0 of the panel's Animator is polled until normalizedTime reaches 1, meaning
            // the current state has played through once; then the GetInputEnd flag of its
            // UI_StageClearResult component is polled each frame.
            var objStgClear = Common.UI_StageClearMake();
            objStgClear.transform.localPosition = Vector3.zero;

            // 該当UIのアニメーション終了まで待機
            while (objStgClear.transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
            {
                yield return null;
            }
            yield return null;

            // 入力待機
            while (!objStgClear.transform.GetComponent<UI_StageClearResult>().GetInputEnd)
            {
                yield return null;
            }

            yield return null;

            Common.UI_FadeOutMake();

            // Waits 40 units of Common's timer after the fade starts, then raises ProgressStage to
            // intProgressMath only when it is lower, so clearing an earlier stage again never
            // lowers progress, and saves before the scene changes.
            yield return Common.WaitTimeStateNonStop(40);

            // 現在ステージが選択可能ステージ以下なら
            if (Common.ProgressStage < intProgressMath)
            {
                // 現在ステージを書き換え
                Common.ProgressStage = intProgressMath;
            }
            // ステージクリア設定を保存
            GameDataSaveLoad.MainProgressSave();

            SceneManager.LoadScene(strNextSceneName);
        }


     
    }
}
