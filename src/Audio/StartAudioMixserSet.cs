using UnityEngine;
using UnityEngine.Audio;
using Assets.script.Option;
namespace Assets.script.Audio
{
/// <summary>
/// Restores the mixer's group volumes from saved options when the scene starts.
/// </summary>
public class StartAudioMixserSet : MonoBehaviour
{
   [SerializeField, Tooltip("オーディオミキサー")]
   private AudioMixer insAudioMixser;

   /// <summary>
   /// Loading in Awake puts the saved values in UI_OptionParent before Start reads them.
   /// </summary>
   void Awake()
   {
      //音量設定ファイルをロード
      GameDataSaveLoad.AudioSettingLoad();
   }
   // Start is called before the first frame update
   void Start()
   {
      //ミキサーを直す
      VolumeChangeBgm(UI_OptionParent.BgmVolume);
      VolumeChangeSe(UI_OptionParent.SeVolume);
      VolumeChangeBgs(UI_OptionParent.BgsVolume);
      VolumeChangeVoice(UI_OptionParent.VoiceVolume);
   }

   /// <summary>
   /// ミキサーをセット
   /// </summary>
   /// <param name="strTrackName">トラック名前</param>
   /// <param name="fVolume">音量</param>
   private void SetMixser(string strTrackName, float fVolume)
   {
      // Maps a 0 to 100 option value linearly onto -20 dB to 0 dB; for example 50 gives
      // 50/100*20-20 = -10 dB.
      float fMixserVolme = (fVolume / 100f) * 20f - 20f;
      // At 0 or below the result would still be -20 dB and audible, so it is pushed to -100 dB to
      // mute.
      if (fMixserVolme <= -20f)
      {
         fMixserVolme = -100;
      }
      // The name must match a parameter exposed on the mixer; SetFloat returns false otherwise and
      // the value is not applied.
      insAudioMixser.SetFloat(strTrackName, fMixserVolme);
   }

   /// <summary>
   /// BGM音量調整
   /// </summary>
   /// <param name="fBgmVolume">BGM音量</param>
   void VolumeChangeBgm(float fBgmVolume)
   {
      SetMixser("VolumeBgm", fBgmVolume);
   }

   /// <summary>
   /// SE音量調整
   /// </summary>
   /// <param name="fSeVolume">SE音量</param>
   void VolumeChangeSe(float fSeVolume)
   {
      SetMixser("VolumeSe", fSeVolume);
   }

   /// <summary>
   /// BGS音量調整
   /// </summary>
   /// <param name="fBgsVolume">BGS音量</param>
   void VolumeChangeBgs(float fBgsVolume)
   {
      SetMixser("VolumeBgs", fBgsVolume);
   }

   /// <summary>
   /// ボイス音量調整
   /// </summary>
   /// <param name="fVoiceVolume">ボイス音量</param>
   void VolumeChangeVoice(float fVoiceVolume)
   {
      SetMixser("VolumeVoice", fVoiceVolume);
   }
}
}
