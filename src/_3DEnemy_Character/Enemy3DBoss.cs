/*
 * Runs a boss enemy from first sight until the scene changes. While its shared move pattern runs,
 * it traces a figure-eight around the spot where it started and keeps the base class's forward z.
 * Once intMoveCount reaches 2 it fires at random intervals. When the player comes within
 * fEnmcountFontPosZ of it in z, the encounter UI appears and the boss music starts. Defeat freezes
 * time behind a white flash, then plays explosions and saves progress while the body shakes and,
 * at count 300, is flung away by physics. At count 400 the game state becomes STAGE_CLEAR, which
 * UpdateProc turns into the clear text, a fade and the load of strNextSceneName.
 */
using Assets.script.character_base;
using Assets.script._3DPlayer_Character;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace Assets.script._3DEnemy_Character
{
    //共通（第一と第二）
    public class Enemy3DBoss : Enemy3D_base
    {
        //---ここからボス設定---
        //周回する楕円軌道
        [Header("---ボス設定---")]
        private float amplitudeX = 0.8f;    // X方向の振幅
        /// <summary>
        /// Y swings at twice the X rate in MovePattern1, so with these amplitudes the path is a
        /// figure-eight 1.6 wide and 0.4 high.
        /// </summary>
        private float amplitudeY = 0.2f;    // Y方向の振幅
        /// <summary>
        /// Radians per second fed to Mathf.Sin. At 2.0 one full horizontal swing takes pi seconds,
        /// about 3.14 s, and one vertical swing takes half of that.
        /// </summary>
        private float frequency = 2.0f;     // 速度
        [SerializeField]
        [Tooltip("メモ")]
        private string strMemo = "";
        //---ここからステージクリア判定---
        /// <summary>
        /// クリア時のロード終了フレーム分タイム
        /// </summary> 
        private float timeElapsed = 0;
        /// <summary>
        /// Enabled in the MovePattern1 call where intMoveCount is 2 and destroyed at defeat count
        /// 300. Subclasses that override RenderIn enable it themselves.
        /// </summary>
        [SerializeField]
        [Tooltip("TargetSlider")]
        protected GameObject targetSlider;
        //---ここからエフェクト---
        [SerializeField]
        [Tooltip("ボス出現表示開始座標(自分との差)")]
        private float fEnmcountFontPosZ = 300f;
        /// <summary>
        /// Starts inactive. EnCountEffect uses its active state as the sign that the encounter has
        /// already happened, so activating it anywhere else would also keep the boss music from
        /// being started.
        /// </summary>
        [SerializeField]
        [Tooltip("ボス出現ＵＩ")]
        private GameObject objEncountEffect;    //ボス出現ＵＩ
        /// <summary>
        /// Played on its own when adcBossBgmIntro is null, otherwise after the intro.
        /// </summary>
        [SerializeField]
        [Tooltip("ボス戦音楽ループ部")]
        private AudioClip adcBossBgmLoop;       //ボス戦音楽ループ部
        [SerializeField]
        [Tooltip("ボス戦音楽イントロ部")]
        private AudioClip adcBossBgmIntro;      //ボス戦音楽イントロ部
        /// <summary>
        /// Passed to SceneManager.LoadScene as the last step of StageClearProc, so it must name a
        /// scene the build can load.
        /// </summary>
        [SerializeField]
        [Tooltip("クリア後のシーン")]
        private string strNextSceneName = "";   //クリア後のシーン名
        /// <summary>
        /// Written into Common.ProgressSamonStage only when it is higher, by both FinishEffect and
        /// StageClearProc.
        /// </summary>
        [SerializeField]
        [Tooltip("進行ステージ")]
        private int intSamonProgress;
        //---ここまで独自---
        /// <summary>自分の座標</summary>
        private Vector3 vec3InitPos;
        /// <summary>
        /// Set in StartProc. It is made non-kinematic at defeat count 300 so it can take the launch
        /// impulse.
        /// </summary>
        protected Rigidbody myRig;              //自身のリジットボディ
        //ここから撃破エフェクト
        private float fTime = 0;
        //爆発位置のぶれ幅
        private const float RAND_BRE = 0.25f;

        /// <summary>
        /// Taken from the first child in StartProc, so the model needs at least one child holding
        /// the Animator.
        /// </summary>
        protected Animator myAnim;              //自分のアニメーター
        /// <summary>
        /// Stays non-null once the clear sequence starts, which keeps UpdateProc from starting it a
        /// second time while the state remains STAGE_CLEAR.
        /// </summary>
        private Coroutine corClear;             //倒し終わりクリア
        //--------------------------------------------
        //ここから独自で共通処理
        //---------------------------------------------
        //ステージクリア後の演出とシーンロード
        /// <summary>
        /// ステージクリア後の演出とフェードアウトとシーンロード
        /// </summary>
        /// <returns></returns>
        private IEnumerator StageClearProc()
        {
            //クリア進行度が低ければ上げる
            if( Common.ProgressSamonStage < intSamonProgress)
            {
                // Only raises the stored progress, so clearing an earlier stage again never lowers
                // it.
                Common.ProgressSamonStage = intSamonProgress;
            }
            //ここでクリア情報をセーブしておく
            GameDataSaveLoad.SamonProgressSave();
            //-----------------------------------
            //UIマネージャーからクリアの文字をだす
            //-----------------------------------
            Common.UI_ClearMake(185f);
            //-----------------------------------
            //終わるまで待つ
            //-----------------------------------
            yield return Common.WaitTimeStateNonStop(180);

            //-----------------------------------
            //UIマネージャーからフェードアウトをプレハブから実行
            //-----------------------------------
            Common.UI_FadeOutMake(Color.white);
            //-----------------------------------
            //終わるまで待つ
            //-----------------------------------
            yield return Common.WaitTimeStateNonStop(60);
            //-----------------------------------
            //引数で指定したステージに飛ぶ
            //-----------------------------------
            SceneManager.LoadScene(strNextSceneName);
        }
        //撃破エフェクト演出開始から終わりまで
        /// <summary>
        /// 撃破エフェクト演出開始から撃破エフェクト終わりまで
        /// </summary>
        /// <returns></returns>
        private IEnumerator FinishEffect()
        {
            // Game state EVENT and a zero time scale hold the scene still while the flash covers
            // the screen. Both are restored after the 60-unit wait.
            Common.g_GameState = Common.GAME_STATE.EVENT;
            Time.timeScale = 0f;
            //画面真っ白になって待つ
            GameObject objFlash = Common.UI_FlashMake();
            yield return Common.WaitTimeStateNonStop(60);
            Destroy(objFlash);
            //強演出スタート地点
            Time.timeScale = 1f;
            // From here the scene runs again, so the explosions and DefautedAnimetion's shaking
            // play out in normal time.
            Common.g_GameState = Common.GAME_STATE.GO;

            // Spawns two explosions per pass and has no exit of its own, so it keeps going through
            // the count-400 wait below.
            StartCoroutine(ExplodeAnimetion_mini());
            //クリア進行度が低ければ上げる
            if (Common.ProgressSamonStage < intSamonProgress)
            {
                Common.ProgressSamonStage = intSamonProgress;
            }
            //ここでクリア情報をセーブしておく
            GameDataSaveLoad.SamonProgressSave();
            // DefautedAnimetion raises intDamegeAnimeCount once per call, so this loop waits for
            // its 400th call, 100 calls after the launch at 300.
            while (intDamegeAnimeCount < 400)
            {
                yield return null;
            }
            //ここでクリア画面に移行
            Common.g_GameState = Common.GAME_STATE.STAGE_CLEAR;
        }
        /// <summary>
        /// 撃破エフェクト演出開始から撃破エフェクト終わりまで弱演出
        /// </summary>
        /// <returns></returns>
        private IEnumerator ExplodeAnimetion_mini()
        {
            // Each pass makes one explosion parented to the boss and one free-standing one, then
            // waits 8 units.
            while (true)
            {
                //爆発アニメーション
                DefautedEffect2();
                DefautedEffect3();
                yield return Common.WaitTime(8);
            }
        }
        //攻撃処理開始
        /// <summary>
        /// 攻撃開始
        /// </summary>
        /// <returns></returns>
        private IEnumerator AttackProc()
        {
            // Waits are drawn from 150 up to 299, because the int overload of Random.Range
            // excludes its maximum.
            int intAttMax = 300;
            int intAtt = 0;
            while (true)
            {
                intAtt = Random.Range(intAttMax / 2, intAttMax);
                yield return Common.WaitTime(intAtt);
                //死んでいれば終了
                if (Defauted)
                {
                    // Defeat is checked after each wait, so no shot follows a wait during which
                    // Defauted became set.
                    yield break;
                }
                //- 己の発射位置から弾を発射
                MakeShootFire();
                yield return null;
            }
        }
        /// <summary>
        /// 登場演出
        /// </summary>
        private void EnCountEffect()
        {
            // The active check makes the encounter run once. The z test then fires when the player
            // is less than fEnmcountFontPosZ behind the boss: for example, with the boss at z 400
            // and the default 300, it triggers once the player passes z 100.
            if (!objEncountEffect.activeSelf)
            {
                //描画位置から少し奥の座標になったら登場
                if (transform.position.z - fEnmcountFontPosZ < tranPlayer.position.z)
                {
                    objEncountEffect.SetActive(true);
                    StartCoroutine(BossBgmStart());
                }
            }
        }
        /// <summary>
        /// ボスの演出始動ＢＧＭ
        /// </summary>
        /// <returns></returns>
        private IEnumerator BossBgmStart()
        {
            // Silences the stage music first, so 120 units of quiet separate it from the boss
            // music.
            insAudioMake.StopBgm();

            yield return Common.WaitTime(120);
            //イントロ部無しの時
            if (adcBossBgmIntro == null)
            {
                //ループ部のみ再生
                insAudioMake.PlayBgm(adcBossBgmLoop);
            }
            else
            {
                //イントロからループ再生でフローチャートの時間にあわせる
                insAudioMake.PlayBgm(adcBossBgmLoop, adcBossBgmIntro,32.8f);
            }
        }
        //敵処理
        /// <summary>
        /// 当たった時のエフェクト座標を決める
        /// </summary>
        /// <param name="tran"></param>
        protected override void HitEffectSet(Transform tran)
        {
            base.HitEffectSet(tran);
        }
        /// <summary>
        /// The base update runs first, then the encounter check, then the clear check. The clear
        /// sequence starts only once the game state is STAGE_CLEAR, which FinishEffect sets.
        /// </summary>
        protected override void UpdateProc()
        {
            base.UpdateProc();
            EnCountEffect();//ボス出現演出
            Debugtest.ConstStageClear();
            //終わるときのアニメーションから
            if (corClear == null)
            {
                if (Common.g_GameState == Common.GAME_STATE.STAGE_CLEAR)
                {
                    //コルチンでクリア後のフェードアウトとステージロード
                    corClear = StartCoroutine(StageClearProc());
                }
            }
        }

        /// <summary>
        /// 画面に映ったタイミングの処理追加分
        /// </summary>
        protected override void RenderInAddProc()
        {
            base.RenderInAddProc();
        }
        protected override void StartProc()
        {
            base.StartProc();
            myRig = GetComponent<Rigidbody>();
            // Center of the figure-eight drawn in MovePattern1; only its x and y are used.
            vec3InitPos = transform.position;
            myAnim = transform.GetChild(0).GetComponent<Animator>();
        }
        protected override void MovePattern1()
        {
            // The base pattern runs first and its z is kept, while its x and y are overwritten at
            // the end of this method.
            base.MovePattern1();

            //移動後に処理が入らないように現在の座標を記録しておく
            Vector3 vec3Pos = transform.position;

            // Tested for an exact value, so the slider and AttackProc start only in the call where
            // intMoveCount equals 2.
            if (intMoveCount == 2)
            {
                targetSlider.SetActive(true);
                StartCoroutine(AttackProc());
            }
            timeElapsed += Time.deltaTime;
            // Worked example: at timeElapsed 0.785, x = sin(1.571) × 0.8 = 0.8 and y = sin(3.14) ×
            // 0.2 ≈ 0, which is the right-hand end of the figure-eight.
            float x = Mathf.Sin(timeElapsed * frequency) * amplitudeX;
            float y = Mathf.Sin(timeElapsed * frequency * 2f) * amplitudeY;

            //規定値より奥にいける
            if (ApproachLimit(1.5f))
            {
                //ここで共通移動をやめる
                isCommonMove = false;

            }

            // Rebuilds the position from the fixed center plus the offsets, so the drift never
            // accumulates, while z comes from the base movement captured above.
            transform.position = new Vector3(vec3InitPos.x + x, vec3InitPos.y + y, vec3Pos.z);
        }

        //ダメージのアニメーション
        protected override void DamegeAnimetion()
        {
            // Runs a ten-call hit reaction. Call 1 plays the hit sound and tints the sprite red;
            // call 10 restores white, returns to MOVE and resets the count for the next hit.
            intDamegeAnimeCount++;

            if (intDamegeAnimeCount == 1)
            {
                insAudioMake.PlaySe(adcHitEffectSe);
                sprRend.color = Color.red;
            }
            if (intDamegeAnimeCount == 10)
            {
                sprRend.color = Color.white;
                enmAnimPattern = CharacterAnimetion.ANIMETION_PATERN.MOVE;

                intDamegeAnimeCount = 0;
            }
        }
        protected override void DefautedAnimetion()
        {
            Vector3 vec3Pos = transform.localPosition;
            // This count is shared with DamegeAnimetion. On call 1 the boss stops following and
            // starts FinishEffect, which ends the stage when this count reaches 400.
            intDamegeAnimeCount++;

            if (intDamegeAnimeCount == 1)
            {
                //ここで追従をやめる
                enmMovePtn = Enemy3D_base.ENEMY_MOVE_PATTEN.STOP;
                StartCoroutine(FinishEffect());
            }
            //少しぶるぶる
            float fBurebure = Random.Range(-0.02f, 0.02f);
            // A new ±0.02 jitter is drawn each call and added to the current local x, so the
            // offsets can add up and drift rather than swing around a fixed spot.
            vec3Pos.x += fBurebure;

            // At call 300 the body becomes physical and gets a sideways impulse of 20 and a spin
            // of -50, and the slider and shadow are removed.
            if (intDamegeAnimeCount == 300)
            {
                //物理移動に移行
                myRig.isKinematic = false;
                //　お ほ し く と ん だ
                myRig.AddForce(20f, 0f, 0f, ForceMode.Impulse);
                myRig.AddTorque(0f, 0f, -50, ForceMode.Impulse);

                Destroy(targetSlider);

                srndShadow.enabled = false;
            }
            transform.localPosition = vec3Pos;
        }
        //　爆発エフェクト　2
        protected void DefautedEffect2()
        {
            //爆発プレハブを作る場所をずらす
            GameObject objExplode = Instantiate(objPreDefauted, transform);
            // Random offsets of up to ±0.25 (RAND_BRE) in x and y around the boss.
            float fBurebureX = Random.Range(-RAND_BRE, RAND_BRE);
            float fBurebureY = Random.Range(-RAND_BRE, RAND_BRE);
            // This explosion is a child of the boss, so its 0.2 scale is relative to the boss's
            // scale, and it is placed 0.2 nearer in z.
            objExplode.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            objExplode.transform.position = new Vector3(transform.position.x + fBurebureX,
                                                        transform.position.y + fBurebureY,
                                                        transform.position.z - 0.2f);
        }
        //　爆発エフェクト　3
        protected void DefautedEffect3()
        {
            //爆発プレハブを作る場所をずらす
            GameObject objExplode = Instantiate(objPreDefauted);
            // Unparented, at the boss's own z, so it stays where it was made while the boss moves.
            float fBurebureX = Random.Range(-RAND_BRE, RAND_BRE);
            float fBurebureY = Random.Range(-RAND_BRE, RAND_BRE);
            objExplode.transform.position = new Vector3(transform.position.x + fBurebureX,
                                                        transform.position.y + fBurebureY,
                                                        transform.position.z);
        }
    }
}
