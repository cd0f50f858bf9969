// Unity（ホスト）の代役: AudioClip / AudioSource / AudioMixer。音は出さない。値を持ち、再生状態だけを時間で追う。
// AudioSource は Play / PlayOneShot から Stop（ループでなければクリップの長さ）まで再生中。音は timeScale に関係なく進む。
// 無効のソースや、非アクティブのオブジェクトのソースは鳴らない。
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>代わりのクリップの長さ（秒）</summary>
        public float length { get; internal set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        float fStart = -1f;         // 再生中: 位置 0 にあたる時刻
        float fPos;                 // 止まっている間の位置（Pause や time で決まる）
        float fOneShotEnd = -1f;    // PlayOneShot の鳴り終わる時刻

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        /// <summary>最後に PlayOneShot したクリップ（ホストが読む）</summary>
        public AudioClip lastOneShot { get; private set; }

        static float Now => PlayerLoop.unscaledTime;
        bool isClipPlaying => fStart >= 0 && clip != null && (loop || Now - fStart < clip.length);
        public bool isPlaying => isClipPlaying || Now < fOneShotEnd;

        public float time
        {
            get => fStart >= 0 ? Now - fStart : fPos;
            set { if (fStart >= 0) fStart = Now - value; else fPos = value; }
        }

        /// <summary>止まっている位置（Pause 後はそこ）から鳴らす</summary>
        public void Play()
        {
            if (!isActiveAndEnabled) return;
            fStart = Now - fPos;
            fPos = 0;
        }
        public void Pause()
        {
            if (isClipPlaying) fPos = Now - fStart;
            fStart = -1f;
        }
        public void Stop()
        {
            fStart = fOneShotEnd = -1f;
            fPos = 0;
        }
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null || !isActiveAndEnabled) return;
            lastOneShot = clip;
            fOneShotEnd = Math.Max(fOneShotEnd, Now + clip.length);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> dicParams = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            dicParams[name] = value;
            // Always reports success here, while Unity's AudioMixer.SetFloat returns false when
            // the name is not an exposed parameter.
            return true;
        }

        /// <summary>ホストが読む（Unity の GetFloat と同じ形）</summary>
        public bool GetFloat(string name, out float value) => dicParams.TryGetValue(name, out value);
    }
}
