// Fungus（会話スクリプトのアセット）の代役: WriterAudio。WriterAudio2 が使うメンバーだけ。
// 声の再生元（targetAudioSource）を持ち、OnVoiceover で鳴らし、Stop で止める。
using UnityEngine;

namespace Fungus
{
    public class WriterAudio : MonoBehaviour
    {
        [SerializeField] protected AudioSource targetAudioSource;
        [SerializeField] protected float volume = 1f;
        protected float targetVolume = 0f;
        protected bool playingVoiceover = false;

        protected virtual void Awake()
        {
            if (targetAudioSource == null) targetAudioSource = GetComponent<AudioSource>();
        }

        public virtual void OnEnd(bool stopAudio)
        {
            if (stopAudio) Stop();
        }

        public virtual void OnVoiceover(AudioClip voiceOverClip)
        {
            if (targetAudioSource == null) return;
            playingVoiceover = true;
            targetAudioSource.clip = voiceOverClip;
            targetAudioSource.Play();
        }

        protected virtual void Stop()
        {
            playingVoiceover = false;
            if (targetAudioSource != null) targetAudioSource.Stop();
        }
    }
}
