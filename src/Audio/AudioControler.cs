/*
 * Drives the game's sound through a table of AudioSources taken from this object's child
 * hierarchy: two BGM tracks (loop and intro), one SE track, two BGS tracks and five voice tracks.
 * Callers name tracks through the public enums, and each method indexes the table by casting an
 * enum value to int. BGM state is kept in three places: coroutine handles, a resume time where -1
 * means none saved, and a static clip-and-position pair that outlives this instance. Update
 * watches the one-shot voice tracks and, when they start or stop sounding, halves or restores the
 * BGM, SE and BGS volumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Audio
{
    //--------------------------------------------
    //オーディオリソース管理
    //--------------------------------------------
    public class AudioControler : MonoBehaviour
    {
        //ボイスの再生トラック情報
        public enum LOOP_VOICE_ID
        {
            /// <summary>
            /// Selects a voice track. PlayVoice and StopVoice act on GENERAL, PLAYER and ENEMY
            /// only, so DUMMY does nothing there. The loop methods treat every value other than
            /// PLAYER as the enemy loop track, DUMMY included.
            /// </summary>
            DUMMY,
            GENERAL,
            PLAYER,
            ENEMY,
        }


        //オーディオオブジェクトの位置
        private enum PARENT_ID
        {
            /// <summary>
            /// Values are child indices under this object. Awake expects child 0 to hold the BGM
            /// sources, child 1 the SE source, child 2 the BGS sources and child 3 the voice
            /// sources, so reordering the children or these values breaks the lookup.
            /// </summary>
            BGM,//BGM
            SE,//SE
            BGS,//BGS
            VOICE,//VOICE
        }

        //オーディオオブジェクトの場所
        public enum AUDIO_INFO
        {
            /// <summary>
            /// Each value is an index into tblAds, and MAX is the table size. The order matters:
            /// PlayVoiceGainEtc ducks every slot below VOICE and treats the slots up to BGM_INTRO
            /// as BGM. New non-voice tracks therefore have to go before VOICE, and the BGM entries
            /// have to stay first.
            /// </summary>
            BGM_LOOP,
            BGM_INTRO,
            SE,
            BGS,
            BGS2,
            VOICE,
            VOICE_ENEMY,
            VOICE_PLAYER,
            VOICE_LOOP_PLAYER,
            VOICE_LOOP_ENEMY,
            MAX,
        }

        /// <summary>
        /// Filled once in Awake, and every other method assumes all slots are set. A missing child
        /// makes Awake throw, while a child without an AudioSource leaves a null slot that fails on
        /// its first use.
        /// </summary>
        private AudioSource[] tblAds = new AudioSource[(int)AUDIO_INFO.MAX];

        //BGM
        private float fBgmOriginalVolume = 1f;  //BGM 音の大きさを保存

        /// <summary>
        /// Resume time used by PlayBgmStopSave and SaveBgmReStart. The value -1 marks that nothing
        /// is saved, and SaveBgmReStart sets it back to -1 after use.
        /// </summary>
        private float fSaveBgmTime = -1f;       //BGM 止めた時の位置を保存
        /// <summary>
        /// Static, so the saved clip and position are shared by every AudioControler and survive
        /// this component being destroyed. SaveAudioClipPos writes them, LoadAudioClipPos and a
        /// PlayBgm call with the same clip consume them, and SaveClearBgm resets them.
        /// </summary>
        private static AudioClip adcPlayClipBgm = null;   //再生クリップ
        private static float fSaveClipPlayPos = 0f; //再生オーディオ位置

        /// <summary>
        /// Voice-busy state seen on the previous frame. Update compares against it so that ducking
        /// or restoring runs once per change rather than every frame.
        /// </summary>
        private bool isOldPlayVoiceInfo =false;
        /// <summary>
        /// Sized to VOICE, giving one entry per ducked slot (indices 0 to 4). Each entry holds the
        /// volume that slot is restored to when the voices stop.
        /// </summary>
        private float[] tblVoiceSaveVolume = new float[(int)AUDIO_INFO.VOICE];  //ボイス前の SE・BGS の音量

        /// <summary>
        /// Handles are kept so StopBgm can cancel an intro wait or a fade-out that would otherwise
        /// restart or silence newer BGM.
        /// </summary>
        private Coroutine corBgmIntro;
        private Coroutine corBgmFadeOut;

        private void Awake()
        {
            //BGM
            tblAds[(int)AUDIO_INFO.BGM_LOOP] = transform.GetChild((int)PARENT_ID.BGM).GetChild(0).GetComponent<AudioSource>();//BGM
            tblAds[(int)AUDIO_INFO.BGM_INTRO] = transform.GetChild((int)PARENT_ID.BGM).GetChild(1).GetComponent<AudioSource>();//BGM
                                                                                                                                         //SE
            tblAds[(int)AUDIO_INFO.SE] = transform.GetChild((int)PARENT_ID.SE).GetChild(0).GetComponent<AudioSource>();//SE
                                                                                                                                 //BGS
            tblAds[(int)AUDIO_INFO.BGS] = transform.GetChild((int)PARENT_ID.BGS).GetChild(0).GetComponent<AudioSource>();//BGS
            tblAds[(int)AUDIO_INFO.BGS2] = transform.GetChild((int)PARENT_ID.BGS).GetChild(1).GetComponent<AudioSource>();//BGS

            //voice 
            tblAds[(int)AUDIO_INFO.VOICE] = transform.GetChild((int)PARENT_ID.VOICE).GetChild(0).GetComponent<AudioSource>();//VOICE
            tblAds[(int)AUDIO_INFO.VOICE_ENEMY] = transform.GetChild((int)PARENT_ID.VOICE).GetChild(1).GetComponent<AudioSource>();//voice
            tblAds[(int)AUDIO_INFO.VOICE_PLAYER] = transform.GetChild((int)PARENT_ID.VOICE).GetChild(2).GetComponent<AudioSource>();//voice
            tblAds[(int)AUDIO_INFO.VOICE_LOOP_PLAYER] = transform.GetChild((int)PARENT_ID.VOICE).GetChild(3).GetComponent<AudioSource>();//voice
            tblAds[(int)AUDIO_INFO.VOICE_LOOP_ENEMY] = transform.GetChild((int)PARENT_ID.VOICE).GetChild(4).GetComponent<AudioSource>();//voice

        }
        //----------------------------------------------------------------
        void Update()
        {
            // Only the three one-shot voice tracks count here, so loop voices do not trigger
            // ducking from Update.
            bool isNowVoice = isVoiceBusy();
            if (isOldPlayVoiceInfo != isNowVoice)
            {
                if (isVoiceBusy() == true)
                {
                    PlayVoiceGainEtc();
                }
                else
                {
                    PlayVoiceRevGainEtc();
                }
                isOldPlayVoiceInfo = isNowVoice;
            }
        }
        //BGMの再生
        public void PlayBgm(AudioClip adcloop)
        {
            // 前の序奏とその待ち、フェードアウトを止めてから
            StopBgm();
            // Resetting the stored BGM volume to 1 undoes any level set earlier by
            // VolumeChangeBGM, and voice ducking halves from this value.
            fBgmOriginalVolume = 1f;
            tblAds[(int)AUDIO_INFO.BGM_LOOP].volume = 1f;
                // When the clip is the one saved by SaveAudioClipPos, playback resumes at the
                // saved position and the saved pair is cleared. A second call with the same clip
                // then takes the first branch.
                if (adcloop != adcPlayClipBgm)
                {
                    //オーディオクリップを最初から
                    tblAds[(int)AUDIO_INFO.BGM_LOOP].clip = adcloop;
                    tblAds[(int)AUDIO_INFO.BGM_LOOP].Play();
                }
                else
                {
                    tblAds[(int)AUDIO_INFO.BGM_LOOP].clip = adcloop;
                    tblAds[(int)AUDIO_INFO.BGM_LOOP].time = fSaveClipPlayPos;
                    tblAds[(int)AUDIO_INFO.BGM_LOOP].Play();
                    SaveClearBgm();
                }
        }
        //BGM再生　序奏付き
        public void PlayBgm(AudioClip adcloop,AudioClip adcIntro, float fOffsetFrame)
        {
            // A previous intro wait and fade-out are stopped so they cannot start the new loop
            // early or silence it.
            StopBgm();
            // Both tracks go back to full volume, because an earlier fade-out or VolumeChangeBGM
            // may have left them lower.
            tblAds[(int)AUDIO_INFO.BGM_LOOP].volume = 1f;
            tblAds[(int)AUDIO_INFO.BGM_INTRO].volume = 1f;
            fBgmOriginalVolume = 1f;
            tblAds[(int)AUDIO_INFO.BGM_LOOP].clip = adcloop;
            // With no intro, the loop simply keeps playing from here. With an intro, it is paused
            // right away and started again by LoopPartPlayWait.
            tblAds[(int)AUDIO_INFO.BGM_LOOP].Play();
            if (adcIntro!=null)
            {
                //序曲再生しておく
                PauseBgm();
                tblAds[(int)AUDIO_INFO.BGM_INTRO].clip = adcIntro;
                tblAds[(int)AUDIO_INFO.BGM_INTRO].Play();
                // The handle is stored so that StopBgm, which the next PlayBgm or FadeInBgm calls,
                // can cancel this wait before it starts the loop over newer music.
                corBgmIntro = StartCoroutine(LoopPartPlayWait());
            }

        }

        //序奏待ち
        IEnumerator LoopPartPlayWait()
        {
            // Polls once per frame and ends as soon as the intro source is no longer playing,
            // whatever the cause. StopBgm prevents a false start by cancelling this coroutine.
            while (tblAds[(int)AUDIO_INFO.BGM_INTRO].isPlaying)
            {
                yield return null;
            }
            tblAds[(int)AUDIO_INFO.BGM_LOOP].Play();
            // Clearing the handle marks that no intro wait is pending.
            corBgmIntro = null;
        }

        //ループ側の再生
        //再開位置が保存されていない時のみ
        private void LoopPartPlay()
        {
            if (fSaveBgmTime == -1f)
            {//BGM再開位置保存されていない
                tblAds[(int)AUDIO_INFO.BGM_LOOP].Play();
                tblAds[(int)AUDIO_INFO.BGM_INTRO].Stop();
            }
        }

        //BGM 停止
        public void StopBgm()
        {
            //序奏待ちとフェードアウトも止める
            if (corBgmIntro != null)
            {
                // Without these cancellations, a pending intro wait would see the intro stopped on
                // its next frame and start the loop again, and a running fade-out would keep
                // lowering the next music.
                StopCoroutine(corBgmIntro);
                corBgmIntro = null;
            }
            if (corBgmFadeOut != null)
            {
                StopCoroutine(corBgmFadeOut);
                corBgmFadeOut = null;
            }
            // Stop leaves the clip assigned to the loop track. SaveBgmReStart relies on that to
            // replay it after PlayBgmStopSave.
            tblAds[(int)AUDIO_INFO.BGM_LOOP].Stop();
            tblAds[(int)AUDIO_INFO.BGM_INTRO].Stop();
        }

        //BGM ポーズ
        public void PauseBgm()
        {
            // Only the loop track is paused and the intro keeps playing. PlayBgm with an intro
            // uses this to hold the loop while the intro sounds.
            tblAds[(int)AUDIO_INFO.BGM_LOOP].Pause();
        }
        //BGM 音の大きさ　再生中調整
        public void VolumeChangeBGM(float fBgmVolume = 1f)
        {
            // The new level becomes the base that VolumeChangeBgmHalf, VolumeRecoveryBgm and voice
            // ducking work from.
            fBgmOriginalVolume = fBgmVolume;
            tblAds[(int)AUDIO_INFO.BGM_LOOP].volume = fBgmVolume;
            tblAds[(int)AUDIO_INFO.BGM_INTRO].volume = fBgmVolume;
        }

        //BGMの音の大きさを半分にする
        public void VolumeChangeBgmHalf()
        {
            // Halves the stored base rather than the current volume, so repeated calls stay at
            // half. For example, a base of 0.8 gives 0.4 however many times this is called.
            tblAds[(int)AUDIO_INFO.BGM_LOOP].volume = fBgmOriginalVolume / 2f;
            tblAds[(int)AUDIO_INFO.BGM_INTRO].volume = fBgmOriginalVolume / 2f;
        }

        //BGMの音の大きさを戻す
        public void VolumeRecoveryBgm()
        {
            Debug.Log("復元>" + fBgmOriginalVolume.ToString());
            tblAds[(int)AUDIO_INFO.BGM_LOOP].volume = fBgmOriginalVolume;
            tblAds[(int)AUDIO_INFO.BGM_INTRO].volume = fBgmOriginalVolume;
        }

        //BGMのフェードイン
        public void FadeInBgm(AudioClip adcPlayMusic, float fFadeInTime = 0.03f, float fVolume = 1.0f)
        {
            // StopBgm first clears any intro wait or fade-out left from earlier music.
            StopBgm();
            StartCoroutine(BgmFadeIn(adcPlayMusic, fFadeInTime, fVolume));
        }

        IEnumerator BgmFadeIn(AudioClip adcPlayMusic, float fFadeInTime, float fVolume)
        {
            tblAds[(int)AUDIO_INFO.BGM_LOOP].clip = adcPlayMusic;
            tblAds[(int)AUDIO_INFO.BGM_LOOP].Play();
            tblAds[(int)AUDIO_INFO.BGM_LOOP].volume = 0;
            // fFadeInTime is the fraction of the remaining gap closed each frame, not a number of
            // seconds. With the defaults 0.03 and 1.0, the volume goes 0, 0.03, 0.0591 and so on.
            // The gap is 0.97^n, which falls under 0.001 after 227 frames, and the loop then ends.
            // A target of 0 ends the loop at once.
            while (Mathf.Abs(tblAds[(int)AUDIO_INFO.BGM_LOOP].volume - fVolume) > 0.001f)
            {
                tblAds[(int)AUDIO_INFO.BGM_LOOP].volume = Mathf.Lerp(tblAds[(int)AUDIO_INFO.BGM_LOOP].volume, fVolume, fFadeInTime);
                yield return null;
            }
            // Snaps to the exact target, because the Lerp steps leave a gap of up to 0.001.
            tblAds[(int)AUDIO_INFO.BGM_LOOP].volume = fVolume;
        }
        //BGM フェードアウト　
        //コルーチンでフェードアウトするメソッド
        public void FadeOutBgm()
        {
            // The handle lets StopBgm end the fade. The fade only lowers volume and leaves both
            // sources playing.
            corBgmFadeOut = StartCoroutine(BgmFadeOut());
        }

        IEnumerator BgmFadeOut()
        {
            // The loop runs only while both tracks are non-zero, so it ends when either one
            // reaches 0. Each frame keeps 95% of the volume: starting from 1.0, it is about 0.36
            // after 20 frames and 0.006 after 100.
            while (tblAds[(int)AUDIO_INFO.BGM_LOOP].volume != 0f &&
                tblAds[(int)AUDIO_INFO.BGM_INTRO].volume != 0f)
            {
                tblAds[(int)AUDIO_INFO.BGM_LOOP].volume = Mathf.Lerp(tblAds[(int)AUDIO_INFO.BGM_LOOP].volume, 0, 0.05f);
                tblAds[(int)AUDIO_INFO.BGM_INTRO].volume = Mathf.Lerp(tblAds[(int)AUDIO_INFO.BGM_INTRO].volume, 0, 0.05f);
                yield return null;
            }
        }

        //BGM 停止して再開位置を保存する
        public void PlayBgmStopSave()
        {
            tblAds[(int)AUDIO_INFO.BGM_INTRO].Stop();//序曲停止
            // The time is read before StopBgm, while the loop track still holds its position.
            fSaveBgmTime = tblAds[(int)AUDIO_INFO.BGM_LOOP].time;
            StopBgm();
        }

        //BGM 再生 前と同じ座標で再生
        public void SaveBgmReStart()
        {

            // Replays whatever clip is still assigned to the loop track, because nothing here
            // restores the clip. If PlayBgm runs in between, this resumes the newer music at the
            // old time.
            if (fSaveBgmTime != -1f)
            {//保存されている時
                tblAds[(int)AUDIO_INFO.BGM_LOOP].time = fSaveBgmTime;
                tblAds[(int)AUDIO_INFO.BGM_LOOP].Play();
                fSaveBgmTime = -1f;
            }
            else
            {
                Debug.Log("音保存されていない");
            }
        }

        //再生オーディオクリップと再生位置を保存
        public void SaveAudioClipPos()
        {
            // Unlike PlayBgmStopSave, this also keeps the clip, stores both values in static
            // fields, and does not stop playback.
            adcPlayClipBgm = tblAds[(int)AUDIO_INFO.BGM_LOOP].clip;
            fSaveClipPlayPos = tblAds[(int)AUDIO_INFO.BGM_LOOP].time;
            Debug.Log("save fSaveClipPlayPos>" + fSaveClipPlayPos.ToString());
        }
        //再生オーディオ位置を読み込んで再生　　
        //保存されているクリップが無い場合エラー
        public bool LoadAudioClipPos()
        {

            bool isLoadAudioClipPos = true;//読み込み正常？

            if (adcPlayClipBgm != null)
            {
                float fLoadPos = fSaveClipPlayPos;
                // The clip equals adcPlayClipBgm, so PlayBgm takes its resume branch.
                PlayBgm(adcPlayClipBgm);
                // PlayBgm has already cleared the saved position, so the value copied beforehand
                // is applied here.
                tblAds[(int)AUDIO_INFO.BGM_LOOP].time = fLoadPos;
                Debug.Log("load fSaveClipPlayPos>" + fLoadPos.ToString());

                // After a successful load the pair is empty, so the next call returns false until
                // SaveAudioClipPos runs again.
                SaveClearBgm();
            }
            else
            {
                isLoadAudioClipPos = false;
            }

            return isLoadAudioClipPos;
        }

        //BGMが再生中か？
        public bool isPlayingBgm()
        {
            return tblAds[(int)AUDIO_INFO.BGM_LOOP].isPlaying;
        }

        //保存情報の消去
        public void SaveClearBgm()
        {
            adcPlayClipBgm = null;
            fSaveClipPlayPos = 0;

        }
        //SE 再生
        public void PlaySe(AudioClip adcSe)
        {
            // The volume is reset to 1 before each one-shot, so a level set by VolumeChangeSe
            // applies only until the next PlaySe call.
            VolumeChangeSe(1f);
            // PlayOneShot layers clips on the single SE source, so several SEs can overlap, and
            // StopSe cuts all of them off together.
            tblAds[(int)AUDIO_INFO.SE].PlayOneShot(adcSe);
        }

        //SE 停止　//再生状態初期化
        public void StopSe()
        {
            tblAds[(int)AUDIO_INFO.SE].Stop();
            // Pitch and volume go back to 1 so that the next SE starts from default settings.
            tblAds[(int)AUDIO_INFO.SE].pitch = 1f;
            tblAds[(int)AUDIO_INFO.SE].volume = 1f;

        }

        //SE 音変更
        public void VolumeChangeSe(float fVolume)
        {
            tblAds[(int)AUDIO_INFO.SE].volume = fVolume;
        }

        //SE 再生速度変更
        public void PitchChangeSe(float fPitch)
        {
            tblAds[(int)AUDIO_INFO.SE].pitch = fPitch;
        }

        //BGSの再生 
        public void PlayBgs(AudioClip adcBgs)
        {
            StopBgs();
            //いったん止めてから再生
            tblAds[(int)AUDIO_INFO.BGS].clip = adcBgs;
            tblAds[(int)AUDIO_INFO.BGS].Play();
            // Pitch is reset after Play, so a pitch set before PlayBgs does not carry over. Volume
            // is left as it was.
            ChangeBgsPitch(1f);
        }

        //BGS 停止
        public void StopBgs()
        {
            tblAds[(int)AUDIO_INFO.BGS].Stop();
        }
        //BGS再生速度　ピッチ
        public void ChangeBgsPitch(float fPitch)
        {
            tblAds[(int)AUDIO_INFO.BGS].pitch = fPitch;
        }
        //BGS  音量変更
        public void ChangeBgsVolume(float fVolume)
        {
            tblAds[(int)AUDIO_INFO.BGS].volume = fVolume;
        }

        //BGSの再生 
        public void PlayBgs2(AudioClip adcBgs)
        {
            StopBgs2();
            //いったん止めてから再生
            tblAds[(int)AUDIO_INFO.BGS2].clip = adcBgs;
            tblAds[(int)AUDIO_INFO.BGS2].Play();
            // Same as PlayBgs, using the second BGS source and its pitch.
            ChangeBgsPitch2(1f);
        }

        //BGS 停止
        public void StopBgs2()
        {
            tblAds[(int)AUDIO_INFO.BGS2].Stop();
        }
        //BGS再生速度　ピッチ
        public void ChangeBgsPitch2(float fPitch)
        {
            tblAds[(int)AUDIO_INFO.BGS2].pitch = fPitch;
        }
        //BGS  音量変更
        public void ChangeBgs2Volume(float fVolume)
        {
            tblAds[(int)AUDIO_INFO.BGS2].volume = fVolume;
        }

        //ボイス再生
        public void PlayVoice(AudioClip adcVoice,bool isStop, LOOP_VOICE_ID enmPlayTrack)
        {
            // isStop cuts off earlier one-shots on the chosen track. Without it, the new clip
            // overlaps them through PlayOneShot.
            if (isStop)
            {
                StopVoice(enmPlayTrack);
            }
            switch (enmPlayTrack)
            {
                //一発ボイス　基礎
                case LOOP_VOICE_ID.GENERAL:
                    tblAds[(int)AUDIO_INFO.VOICE].PlayOneShot(adcVoice);
                    break;
                //一発ボイス プレイヤー
                case LOOP_VOICE_ID.PLAYER:
                    tblAds[(int)AUDIO_INFO.VOICE_PLAYER].PlayOneShot(adcVoice);
                    break;
                //一発ボイス敵
                case LOOP_VOICE_ID.ENEMY:
                    tblAds[(int)AUDIO_INFO.VOICE_ENEMY].PlayOneShot(adcVoice);
                    break;
            }

        }

        //ループボイス 再生
        public void PlayVoiceLoop(AudioClip adcVoiceLoop, LOOP_VOICE_ID enmId,bool isStop)
        {
            if (isStop)
            {
                StopLoopVoice(enmId);
            }
            if (enmId == LOOP_VOICE_ID.PLAYER)
            {
                Debug.Log("音変え！" + enmId.ToString());
                //プレイヤー
                tblAds[(int)AUDIO_INFO.VOICE_LOOP_PLAYER].Stop();
                tblAds[(int)AUDIO_INFO.VOICE_LOOP_PLAYER].clip = adcVoiceLoop;
                tblAds[(int)AUDIO_INFO.VOICE_LOOP_PLAYER].Play();

            }
            else
            {
                //エネミー
                tblAds[(int)AUDIO_INFO.VOICE_LOOP_ENEMY].clip = adcVoiceLoop;
                tblAds[(int)AUDIO_INFO.VOICE_LOOP_ENEMY].Play();
            }
        }

        //Voice ループ以外停止
        public void StopVoice(LOOP_VOICE_ID enmPlayTrack)
        {
            switch (enmPlayTrack)
            {
                //一発ボイス　基礎
                case LOOP_VOICE_ID.GENERAL:
                    tblAds[(int)AUDIO_INFO.VOICE].Stop();
                    break;
                //一発ボイス プレイヤー
                case LOOP_VOICE_ID.PLAYER:
                    tblAds[(int)AUDIO_INFO.VOICE_PLAYER].Stop();
                    break;
                //一発ボイス敵
                case LOOP_VOICE_ID.ENEMY:
                    tblAds[(int)AUDIO_INFO.VOICE_ENEMY].Stop();
                    break;
            }
        }

        //全ての一発ボイスを中止
        public void AllStopVoice()
        {
            tblAds[(int)AUDIO_INFO.VOICE].Stop();
            tblAds[(int)AUDIO_INFO.VOICE_PLAYER].Stop();
            tblAds[(int)AUDIO_INFO.VOICE_ENEMY].Stop();
        }

        //Voice ループのみ停止
        public void StopLoopVoice(LOOP_VOICE_ID enmId)
        {
            if (enmId == LOOP_VOICE_ID.PLAYER)
            {
                //プレイヤー
                tblAds[(int)AUDIO_INFO.VOICE_LOOP_PLAYER].Stop();
                // Only the player loop also drops its clip; the enemy loop keeps its clip
                // assigned.
                tblAds[(int)AUDIO_INFO.VOICE_LOOP_PLAYER].clip = null;

            }
            else
            {
                //エネミー
                tblAds[(int)AUDIO_INFO.VOICE_LOOP_ENEMY].Stop();
            }
        }

        //ボイスが出力中か？
        public bool isVoiceBusy()
        {
            // Covers the three one-shot tracks but neither loop track.
            bool isBusy = false;
            if (tblAds[(int)AUDIO_INFO.VOICE_PLAYER].isPlaying ||
                tblAds[(int)AUDIO_INFO.VOICE_ENEMY].isPlaying ||
                tblAds[(int)AUDIO_INFO.VOICE].isPlaying)
            {
                isBusy = true;
            }
            return isBusy;
        }

        //再生トラックが再生中か？
        public bool isTrackBusy(AUDIO_INFO enmPlayTrack)
        {
                // Passing MAX, or any cast value outside the enum, indexes past the table and
                // throws IndexOutOfRangeException. The same applies to the mute methods.
                return tblAds[(int)enmPlayTrack].isPlaying;
        }

        //音消す
        public void TrackMuteEnable(AUDIO_INFO track)
        {
            // Muting silences the track without stopping it or changing its volume, so ducking and
            // volume calls keep working underneath.
            tblAds[(int)track].mute = true;
        }   
        //音戻す
        public void TrackMuteDisable(AUDIO_INFO track)
        {
            tblAds[(int)track].mute = false;
        }   
        //一発ボイスが出力中か？
        public bool isVoiceBusyH_Voice()
        {
            // Checks only the player and enemy one-shot tracks, not the GENERAL voice track.
            bool isBusy = false;
            if (tblAds[(int)AUDIO_INFO.VOICE_PLAYER].isPlaying ||
                tblAds[(int)AUDIO_INFO.VOICE_ENEMY].isPlaying)
            {
                isBusy = true;
            }
            return isBusy;
        }
        //ループボイスが出力中か？
        public bool isVoiceBusyLoopH_Voice()
        {
            bool isBusy = false;
            if (tblAds[(int)AUDIO_INFO.VOICE_LOOP_PLAYER].isPlaying ||
                tblAds[(int)AUDIO_INFO.VOICE_LOOP_ENEMY].isPlaying)
            {
                isBusy = true;
            }
            return isBusy;
        }
        //プレイヤー声出力中か？
        public bool isPlayingPlayerVoice()
        {
            bool isBusy = false;
            if (tblAds[(int)AUDIO_INFO.VOICE_PLAYER].isPlaying)
            {
                isBusy = true;
            }
            return isBusy;
        }
        //ボイス再生時、他の音量を半分にする
        public void PlayVoiceGainEtc()
        {
            // Covers every slot before VOICE: BGM loop, intro, SE and both BGS tracks. The BGM is
            // halved from the BGM volume, the others from their own volume, which is kept.
            for (int iLP = 0; iLP < (int)AUDIO_INFO.VOICE; iLP++)
            {
                tblVoiceSaveVolume[iLP] = iLP <= (int)AUDIO_INFO.BGM_INTRO ? fBgmOriginalVolume : tblAds[iLP].volume;
                // For example, an SE at 0.8 is saved as 0.8 and set to 0.4, and with a BGM base of
                // 1 both BGM tracks drop to 0.5.
                tblAds[iLP].volume = tblVoiceSaveVolume[iLP] * 0.5f;
            }
        }
        //ボイス再生終了時、他の音量を戻す
        public void PlayVoiceRevGainEtc()
        {
            for (int iLP = 0; iLP < (int)AUDIO_INFO.VOICE; iLP++)
            {
                // BGM returns to its current base, so a VolumeChangeBGM made during the voice is
                // kept. The other tracks get exactly their saved volume, which overwrites any
                // change made in the meantime.
                tblAds[iLP].volume = iLP <= (int)AUDIO_INFO.BGM_INTRO ? fBgmOriginalVolume : tblVoiceSaveVolume[iLP];
            }

        }

        //すべてのオーディオ再生中断
        public void AllStop()
        {
            // Stops all ten sources, loop voices included. Saved BGM positions and coroutine
            // handles are left untouched.
            for (int iLP = 0; iLP < (int)AUDIO_INFO.MAX; iLP++)
            {
                tblAds[iLP].Stop();
            }
        }




    }//Audip_Controler_END...
}//Assets.script.Audio...END
