/*
 * Drives a boss enemy. When the base class runs boss setup, it loads the boss sprites, shows an
 * encounter window and starts the boss music. It then waits for isTalkGo before stepping through
 * the serialized dialogue lines, and Common.BossTalk stays true while they play. On defeat, the
 * first call to DefautedAnimetion does one-time setup, and every call shrinks and fades the sprite
 * until the stage is cleared. BattleTalkMessage holds one dialogue line: the speaker name, the
 * text and an optional voice clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Enemy_Character
{
    /// <summary>ボス敵制御全体用</summary>
    public class BossEnemy : Enemy
    {
        /// <summary>
        /// Copied into the inherited fMoveSpeed when BossSet runs.
        /// </summary>
        [SerializeField,Tooltip("この敵の移動速度")]
        float fMoveSpeedSet = 1f;

        /// <summary>
        /// Folder prefix joined with strBossSpriteName to form the path passed to
        /// LoadSprite_SprMove and written to the log.
        /// </summary>
        private const string COMMON_PATH = "sprite\\BossEnemy\\";

        [SerializeField, Tooltip("ボススプライト名")]
        string strBossSpriteName = "";

        [SerializeField, Tooltip("ボス登場出現ウィンドウ"), Header("---設定---")]
        GameObject preBossEncount;

        [SerializeField, Tooltip("表示メッセージ")]
        List<BattleTalkMessage> lstBattleTalk = new List<BattleTalkMessage>();

        [SerializeField, Tooltip("会話ウィンドウプレファブ")]
        GameObject preTalkWindow;

        [SerializeField, Tooltip("ボスBGM　Loop部")]
        AudioClip adcBossBgmLoop;

        [SerializeField, Tooltip("ボスBGM　Intro部")]
        AudioClip adcBossBgmIntro;

        [SerializeField, Tooltip("全消滅オブジェクト")]
        GameObject objAllDed;

        [SerializeField, Tooltip("入力音"), Header("---メッセージ関連---")]
        AudioClip adcInputSe;
        /// <summary>
        /// Gate for the dialogue: BossProc polls it each frame after the music starts and goes on
        /// only once it is true; it is set through SetTalkGo.
        /// </summary>
        bool isTalkGo;

        /// <summary>
        /// Counts calls to DefautedAnimetion so the defeat setup below runs only on the first call.
        /// </summary>
        int intDefautedAnimeCount;
        protected override void DefautedAnimetion()
        {
            intDefautedAnimeCount++;
            // First call only: stop the music, disable the collider, drop items, switch to the
            // damage sprite, tint red, add to the kill count and start the flash sequence.
            if (intDefautedAnimeCount == 1)
            {
            
                insAudioMake.StopBgm();
                //動きを止める
                insCollider.enabled = false;
                //アイテムドロップ
                ItemDrop();

                intPlayIndex = DAMEGE_ANIME_START_INDEX;
                sprNowSprite = insCharaSprite.MoveSprite[intPlayIndex];

                sprRend.color = Color.red;

                Common.EnemyDestoroyCount++;
                //終了演出入る
                StartCoroutine(FinishEffect());
            }


            // Every call, including the first, spawns another objAllDed effect under tranTargeObj
            // at its origin.
            GameObject objEffect;
            objEffect = Instantiate(objAllDed, tranTargeObj);
            objEffect.transform.localPosition = Vector3.zero;

            Color colObjColor = sprRend.color;
            colObjColor.a = Mathf.Lerp(colObjColor.a, 0, 0.1f);
            sprRend.color = colObjColor;

            // Each call keeps 75% of the remaining y scale. From 1 it needs 25 calls to fall below
            // 0.001 (0.75^24 is just above it, 0.75^25 is about 0.00075). At that point the state
            // becomes STAGE_CLEAR and the boss object is deactivated.
            Vector3 vec3Scale;
            vec3Scale = transform.localScale;
            vec3Scale.y = Mathf.Lerp(vec3Scale.y, 0f, 0.25f);
            transform.localScale = vec3Scale;
            if (vec3Scale.y < 0.001f)
            {
                Common.g_GameState = Common.GAME_STATE.STAGE_CLEAR;
                this.transform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Sets state to EVENT and time scale to 0 while a flash is shown for a 60-count wait, then
        /// restores time scale 1 and state GO.
        /// </summary>
        IEnumerator FinishEffect()
        {
            Common.g_GameState = Common.GAME_STATE.EVENT;

            Time.timeScale = 0;
            GameObject objFlash = Common.UI_FlashMake();
            yield return Common.WaitTimeStateNonStop(60);
            Destroy(objFlash);

            Time.timeScale = 1;
            Common.g_GameState = Common.GAME_STATE.GO;
        }

        /// <summary>
        /// 初期化のみ担当
        /// </summary>
        protected override void AwakeProc()
        {
            // The id is assigned before base.AwakeProc runs, so the base initialisation sees the
            // boss id.
            enmCharId = Common.CHARACTER_ID.BOSS_ENEMY;

            base.AwakeProc();
        }

        protected override void BossSet()
        {
            // Base boss setup runs first; then the boss sprite set is loaded, the current BGM is
            // stopped, the move speed is applied and BossProc starts.
            base.BossSet();
            insCharaSprite.LoadSprite_SprMove(COMMON_PATH + strBossSpriteName);
            Debug.Log(COMMON_PATH + strBossSpriteName);
            insAudioMake.StopBgm();
            fMoveSpeed = fMoveSpeedSet;

            StartCoroutine(BossProc());
        }


        public bool SetTalkGo { set { isTalkGo = value; } }


        IEnumerator BossProc()
        {
            //ボス登場演出
            GameObject objBossEnCount = Instantiate(preBossEncount, Common.SerchCanvas());
            objBossEnCount.SetActive(true);
            // The encounter window shows the boss's current sprite and is destroyed after a
            // 210-count wait.
            objBossEnCount.transform.GetComponent<UI.UI_BossEncountWindow>().TargetWindowSet(this.sprRend.sprite);


            yield return Common.WaitTime(210);

            Destroy(objBossEnCount);
            
            //ボスBGM再生
            if (adcBossBgmIntro == null)
            {
                // Without an intro clip only the loop clip is played; otherwise both clips are
                // passed along with the extra float argument.
                insAudioMake.PlayBgm(adcBossBgmLoop);
            }
            else
            {
                insAudioMake.PlayBgm(adcBossBgmLoop, adcBossBgmIntro, 32.8f);
            }
            // Blocks until isTalkGo is true, which BossEnemyCameraIn sets once the boss has stayed
            // visible for a second.
            while (true)
            {
                if (isTalkGo)
                {
                    break;
                }
                yield return null;
            }
            //キャラセリフ対応表示
            int intTalkProgress = 0;
            GameObject objTalkWindow = Instantiate(preTalkWindow, Common.SerchCanvas());
            var insBattleTalkWindow = objTalkWindow.transform.GetComponent<UI.UI_BattleTalkWindow>();

            // Held true until the last line has finished; it is cleared just before the talk
            // window is destroyed.
            Common.BossTalk = true;

            // Walks lstBattleTalk in order. An empty list exits at once, so BossTalk is set and
            // cleared in the same frame.
            while (true)
            {
                //会話終了チェック
                if (intTalkProgress == lstBattleTalk.Count)
                {
                    break;

                }
                //キャラメッセージ出力
                if (lstBattleTalk[intTalkProgress].GetVoice == null)
                {
                    //ボイス無しタイプ
                    insBattleTalkWindow.TalkTextOut(lstBattleTalk[intTalkProgress].GetName, lstBattleTalk[intTalkProgress].GetMsg, adcInputSe);
                }
                else
                {
                    // Voiced lines play their clip and show text without the input sound; unvoiced
                    // lines pass adcInputSe instead.
                    insAudioMake.PlayVoice(lstBattleTalk[intTalkProgress].GetVoice, false, Audio.AudioControler.LOOP_VOICE_ID.GENERAL);
                    insBattleTalkWindow.TalkTextOut(lstBattleTalk[intTalkProgress].GetName, lstBattleTalk[intTalkProgress].GetMsg);
                }

                // A line advances only when the window reports input end, no voice is busy and the
                // game state is GO, followed by a 5-count pause.
                yield return null;

                //入力完了後か、ボイスが終了を待つ
                while ((!insBattleTalkWindow.GetInputEnd) || insAudioMake.isVoiceBusy() || Common.g_GameState != Common.GAME_STATE.GO)
                {
                    yield return null;

                }

                //余韻の時間
                yield return Common.WaitTime(5);

                //次の行へ
                intTalkProgress++;
            }

            //ボス戦バトル解禁
            Common.BossTalk = false;

            Destroy(objTalkWindow);
        }
    }

    /// <summary>
    /// Serializable so the inspector can edit the list of lines; a null voice selects the unvoiced
    /// path in BossProc.
    /// </summary>
    [System.Serializable]
    public class BattleTalkMessage
    {
        [SerializeField, Tooltip("キャラ名")]
        string strCharaName = "";
        public string GetName { get { return strCharaName; } }

        [SerializeField, Tooltip("セリフ内容"), Multiline]
        string strMessage = "";
        public string GetMsg { get { return strMessage; } }

        [SerializeField, Tooltip("声ボイス")]
        AudioClip adcVoice;
        public AudioClip GetVoice { get { return adcVoice; } }
    }
}
