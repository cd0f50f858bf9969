using UnityEngine;
namespace Assets.script.Audio
{
/// <summary>
/// Starts the stage music once, in Start, from the two clips set in the inspector.
/// </summary>
public class StageBgm : MonoBehaviour
{
   [SerializeField, Tooltip("前奏")]
   private AudioClip adcIntro;

   [SerializeField, Tooltip("ループ部")]
   private AudioClip adcLoop;

   private AudioMake insAudioMake;

   // Start is called before the first frame update
   void Start()
   {
      // Needs a main camera carrying AudioMake; otherwise GetComponent returns null and the
      // PlayBgm call throws.
      insAudioMake = Camera.main.transform.GetComponent<AudioMake>();
      // Only the intro decides the branch; the loop clip is passed as is in both cases.
      if (adcIntro != null)
      {
         insAudioMake.PlayBgm(adcLoop, adcIntro, 32.8f);
      }
      else
      {
         insAudioMake.PlayBgm(adcLoop);
      }
   }

   // Update is called once per frame
   void Update()
   {

   }
}
}
