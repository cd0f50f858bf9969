/*
 * Plays one serialized sound effect on this object's AudioSource each time EventPlaySe is called,
 * which the tooltip ties to an animator event. The source is disabled at Start and only enabled
 * once a renderer on this object first becomes visible.
 */
using UnityEngine;

namespace Assets.script.Audio
{
    public class AudioEventPlay : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("アニメーターイベント再生Se")]
        private AudioClip adcAnimEvSe;
        //----------------------------------------------
        //----------------------------------------------
        private AudioSource adsMyAudio;
        void Start()
        {
            adsMyAudio = GetComponent<AudioSource>();
            adsMyAudio.enabled = false;
        }

        //----------------------------------------------
        void Update()
        {

        }
        //----------------------------------------------イベント用再生 SEをならすよ
        public void EventPlaySe()
        {
            // Stop ends an earlier one-shot from this source, so repeated events do not stack.
            // While the source is still disabled, nothing is heard.
            adsMyAudio.Stop();
            adsMyAudio.PlayOneShot(adcAnimEvSe);
        }

        private void OnBecameVisible()
        {
            adsMyAudio.enabled = true;
        }



    }//AudioEventPlay...END
}//Assets.script.Audio...END
