using UnityEngine;
namespace Assets.script.Audio
{
/// <summary>
/// Thin front end: every public method forwards to the AudioControler found on the prefab
/// instantiated in Awake, so the prefab must carry that component.
/// </summary>
public class AudioMake : MonoBehaviour
{
   //リソースファイル名
   const string RESOURCES_AUDIO_MAKE = "AudioPlayer";

   //オーディオ管理用オブジェクト
   private GameObject objAudio;
   private AudioControler insAudioControler;

   /// <summary>
   /// プレファブをシーンに生成
   /// </summary>
   void Awake()
   {
      // Loads the "AudioPlayer" prefab from a Resources folder; if it is missing, Resources.Load
      // returns null and Instantiate throws here.
      objAudio = Instantiate(Resources.Load<GameObject>(RESOURCES_AUDIO_MAKE));
      // Renamed so the instance is not called "AudioPlayer(Clone)".
      objAudio.name = RESOURCES_AUDIO_MAKE;
      insAudioControler = objAudio.GetComponent<AudioControler>();
      // Parenting under this object keeps the player's lifetime tied to this component's object.
      objAudio.transform.SetParent(this.transform);
   }

   /// <summary>
   /// BGM鳴らし
   /// </summary>
   /// <param name="adcLoop">ループ部</param>
   public void PlayBgm(AudioClip adcLoop)
   {
      // Must not be called before Awake has run, because insAudioControler is only set there.
      insAudioControler.PlayBgm(adcLoop);
   }

   /// <summary>
   /// BGM鳴らし(イントロ付き)
   /// </summary>
   /// <param name="adcLoop">ループ部</param>
   /// <param name="adcIntro">イントロ部</param>
   /// <param name="fOffset">開始位置</param>
   public void PlayBgm(AudioClip adcLoop, AudioClip adcIntro, float fOffset = 32.8f)
   {
      // The default offset of 32.8 seconds is passed straight through; StageBgm passes the same
      // value explicitly.
      insAudioControler.PlayBgm(adcLoop, adcIntro, fOffset);
   }

   /// <summary>
   /// BGM音量調整
   /// </summary>
   /// <param name="fVolume">バックグラウンドミュージック音量</param>
   public void VolumeChangeBgm(float fVolume)
   {
      insAudioControler.VolumeChangeBGM(fVolume);
   }

   /// <summary>
   /// BGM音量半減
   /// </summary>
   public void VolumeChangeBgmHalf()
   {
      insAudioControler.VolumeChangeBgmHalf();
   }

   /// <summary>
   /// BGM音量回復
   /// </summary>
   public void VolumeChangeBgmRecovery()
   {
      insAudioControler.VolumeRecoveryBgm();
   }

   /// <summary>
   /// BGMを現状保存し停止
   /// </summary>
   public void BgmStopSave()
   {
      insAudioControler.PlayBgmStopSave();
   }

   /// <summary>
   /// BGM再開(位置保存無し版)
   /// </summary>
   public void ReStartBgm()
   {
      insAudioControler.SaveBgmReStart();
   }

   /// <summary>
   /// BGM再生クリップの現在位置を保存
   /// </summary>
   public void SaveBgmAudioClip()
   {
      insAudioControler.SaveAudioClipPos();
   }

   /// <summary>
   /// 保存した値でBGMを再生
   /// </summary>
   public bool LoadBgmAudioClip()
   {
      // The bool comes straight from the controller and is not checked here.
      return insAudioControler.LoadAudioClipPos();
   }

   /// <summary>
   /// 保存した位置を破棄
   /// </summary>
   public void SaveClearBgm()
   {
      insAudioControler.SaveClearBgm();
   }

   /// <summary>
   /// SE再生
   /// </summary>
   /// <param name="adcSe">SEオーディオ</param>
   public void PlaySe(AudioClip adcSe)
   {
      insAudioControler.PlaySe(adcSe);
   }

   /// <summary>
   /// BGS鳴らし
   /// </summary>
   /// <param name="adcBgs"></param>
   public void PlayBgs(AudioClip adcBgs)
   {
      insAudioControler.PlayBgs(adcBgs);
   }

   /// <summary>
   /// BGS2鳴らし
   /// </summary>
   /// <param name="adcBgs"></param>
   public void PlayBgs2(AudioClip adcBgs)
   {
      insAudioControler.PlayBgs2(adcBgs);
   }

   /// <summary>
   /// SE音量調整
   /// </summary>
   /// <param name="fVolume">SE音量調整</param>
   public void VolumeChangeSe(float fVolume)
   {
      insAudioControler.VolumeChangeSe(fVolume);
   }

   /// <summary>
   /// 音程調整
   /// </summary>
   /// <param name="fPitch">音程</param>
   public void PitchChangeSe(float fPitch)
   {
      insAudioControler.PitchChangeSe(fPitch);
   }

   /// <summary>
   /// Voice鳴らし
   /// </summary>
   /// <param name="adcVoice">オーディオ</param>
   /// <param name="isVoiceStop">Fungusの命令等で直接止める時用</param>
   /// <param name="enmPlayTrack">鳴らすループVoice番号</param>
   public void PlayVoice(AudioClip adcVoice, bool isVoiceStop = false, AudioControler.LOOP_VOICE_ID enmPlayTrack = AudioControler.LOOP_VOICE_ID.GENERAL)
   {
      // isVoiceStop defaults to false and the track defaults to GENERAL, matching what
      // WriterAudio2 passes.
      insAudioControler.PlayVoice(adcVoice, isVoiceStop, enmPlayTrack);
   }

   /// <summary>
   /// Voiceループ再生
   /// </summary>
   /// <param name="adcVoice">SEオーディオ</param>
   /// <param name="enmId">使用するチャンネル</param>
   /// <param name="isVoiceStop">Fungusの会話等で直接止めたい場合用</param>
   public void PlayVoiceLoop(AudioClip adcVoice, AudioControler.LOOP_VOICE_ID enmId, bool isVoiceStop = false)
   {
      insAudioControler.PlayVoiceLoop(adcVoice, enmId, isVoiceStop);
   }

   /// <summary>
   /// BGM停止
   /// </summary>
   public void StopBgm()
   {
      insAudioControler.StopBgm();
   }

   /// <summary>
   /// BGMフェードイン
   /// </summary>
   /// <param name="adc">オーディオ</param>
   /// <param name="fTime">時間</param>
   /// <param name="fVolume">音量</param>
   public void FadeInBgm(AudioClip adc,float fTime,float fVolume)
   {
      insAudioControler.FadeInBgm(adc, fTime, fVolume);
   }

   /// <summary>
   /// BGMフェードアウト
   /// </summary>
   public void FadeOutBgm()
   {
      insAudioControler.FadeOutBgm();
   }

   /// <summary>
   /// Se停止
   /// </summary>
   public void StopSe()
   {
      insAudioControler.StopSe();
   }

   /// <summary>
   /// BGS停止
   /// </summary>
   public void StopBgs()
   {
      insAudioControler.StopBgs();
   }

   /// <summary>
   /// BGS2停止
   /// </summary>
   public void StopBgs2()
   {
      insAudioControler.StopBgs2();
   }

   /// <summary>
   /// 全ボイス停止
   /// </summary>
   /// <param name="enmPlayTrack">停止させるSEトラックの番号</param>
   public void StopVoice(AudioControler.LOOP_VOICE_ID enmPlayTrack = AudioControler.LOOP_VOICE_ID.GENERAL)
   {
      // Stops only the given track, GENERAL by default; AllStopVoice is the call that stops every
      // voice.
      insAudioControler.StopVoice(enmPlayTrack);
   }

   /// <summary>
   /// 全ボイス停止
   /// </summary>
   public void AllStopVoice()
   {
      insAudioControler.AllStopVoice();
   }

   /// <summary>
   /// Voiceループ停止
   /// </summary>
   /// <param name="enmId">停止させるSEトラックの番号</param>
   public void StopLoopVoice(AudioControler.LOOP_VOICE_ID enmId)
   {
      insAudioControler.StopLoopVoice(enmId);
   }

   /// <summary>
   /// 全停止
   /// </summary>
   public void AllStop()
   {
      insAudioControler.AllStop();
   }

   /// <summary>
   /// BGS音程調整
   /// </summary>
   /// <param name="fPitch">変える音程</param>
   public void ChangeBgsPitch(float fPitch = 1)
   {
      // The default of 1 for pitch and volume in these BGS setters is the neutral value for an
      // AudioSource.
      insAudioControler.ChangeBgsPitch(fPitch);
   }

   /// <summary>
   /// BGS音量調整
   /// </summary>
   /// <param name="fBgsVolume">変える音量</param>
   public void ChangeBgsVolume(float fBgsVolume = 1)
   {
      insAudioControler.ChangeBgsVolume(fBgsVolume);
   }

   /// <summary>
   /// BGS2音程調整
   /// </summary>
   /// <param name="fPitch">変える音程</param>
   public void ChangeBgsPitch2(float fPitch = 1)
   {
      insAudioControler.ChangeBgsPitch2(fPitch);
   }

   /// <summary>
   /// BGS2音量調整
   /// </summary>
   /// <param name="fBgsVolume">変える音量</param>
   public void ChangeBgs2Volume(float fBgsVolume = 1)
   {
      insAudioControler.ChangeBgs2Volume(fBgsVolume);
   }

   /// <summary>
   /// BGMが鳴っているか
   /// </summary>
   /// <returns>インスタンス器にループ部の音楽がセットされているならtrue</returns>
   public bool isPlayBgm()
   {
      // True when a loop clip is set in the controller, not necessarily when sound is audible.
      return insAudioControler.isPlayingBgm();
   }

   /// <summary>
   /// ボイスが鳴っているか
   /// </summary>
   /// <returns>普通のトラックにボイスがセットされているならtrue</returns>
   public bool isVoiceBusy()
   {
      // Checks only the ordinary voice track, not the loop tracks.
      return insAudioControler.isVoiceBusy();
   }

   /// <summary>
   /// トラック音無効
   /// </summary>
   /// <param name="enmTrack">対象のトラック</param>
   public void TrackMuteEnable(AudioControler.AUDIO_INFO enmTrack)
   {
      insAudioControler.TrackMuteEnable(enmTrack);
   }

   /// <summary>
   /// 音無効無効化
   /// </summary>
   /// <param name="enmTrack">対象のトラック</param>
   public void TrackMuteDisable(AudioControler.AUDIO_INFO enmTrack)
   {
      insAudioControler.TrackMuteDisable(enmTrack);
   }

   /// <summary>
   /// 指定したトラックが鳴っているか
   /// </summary>
   /// <param name="enmAudio">トラックID</param>
   /// <returns>指定したオーディオがセットされているならtrue</returns>
   public bool isTrackBusy(AudioControler.AUDIO_INFO enmAudio)
   {
      return insAudioControler.isTrackBusy(enmAudio);
   }

   /// <summary>
   /// 鬼火ボイスが鳴っているならtrue
   /// </summary>
   /// <returns>鬼火ボイスが鳴っているならtrue</returns>
   public bool isAudioBusyH_Voice()
   {
      return insAudioControler.isVoiceBusyH_Voice();
   }

   /// <summary>
   /// 鬼火ボイスの鳴動判定
   /// </summary>
   /// <returns>鬼火ボイスが鳴っているならtrue</returns>
   public bool isAudioBusyLoopH_Voice()
   {
      return insAudioControler.isVoiceBusyLoopH_Voice();
   }

   /// <summary>
   /// ゆっくりボイスが鳴っているならtrue
   /// </summary>
   /// <returns></returns>
   public bool isPlayerVoiceBusy()
   {
      return insAudioControler.isPlayingPlayerVoice();
   }
}
}
