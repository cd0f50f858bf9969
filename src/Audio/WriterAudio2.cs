/*
 * Fungus writer audio that sends voice-over clips to the GENERAL voice track of the AudioMake on
 * the main camera when one is found. Otherwise it plays the clip on the writer's own AudioSource.
 */
using Fungus;
using UnityEngine;
namespace Assets.script.Audio
{
public class WriterAudio2 : WriterAudio
{
   private AudioMake insAudioMake;

   protected override void Awake()
   {
      base.Awake();
      insAudioMake = Camera.main.GetComponent<AudioMake>();
   }

   /// <summary>
   /// 会話終了時、voiceを止める処理
   /// </summary>
   /// <param name="stopAudio"></param>
   public override void OnEnd(bool stopAudio)
   {
      if (stopAudio)
      {
         if(insAudioMake != null)
         {
            insAudioMake.StopVoice(AudioControler.LOOP_VOICE_ID.GENERAL);
         }
         Stop();
      }
   }

   /// <summary>
   /// ボイスクリップ再生。エディタのPlayボタンで再生される。
   /// </summary>
   public override void OnVoiceover(AudioClip voiceOverClip)
   {
      if (targetAudioSource == null)
      {
         return;
      }
      playingVoiceover = true;
      if(insAudioMake != null)
      {
         insAudioMake.PlayVoice(voiceOverClip, false, AudioControler.LOOP_VOICE_ID.GENERAL);
      }
      else
      {
         // The fallback starts silent, keeps volume as the target level, and plays the clip once.
         targetAudioSource.volume = 0;
         targetVolume = volume;
         targetAudioSource.loop = false;
         targetAudioSource.clip = voiceOverClip;
         targetAudioSource.Play();
      }
   }
}
}
