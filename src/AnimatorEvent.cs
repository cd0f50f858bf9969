using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.script
{
    public class AnimatorEvent : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("効果音")]
        AudioClip adcClip;
        AudioSource adsSource = null;


        // Start is called before the first frame update
        void Start()
        {
            adsSource = GetComponent<AudioSource>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Stops whatever is playing before switching the clip, so a repeated call restarts the
        /// effect from the beginning rather than layering it.
        /// </summary>
        public void HajikeSePlay()
        {
            // adsSource is only set in Start, so calling this before Start has run, or without an
            // AudioSource on the object, throws.
            adsSource.Stop();
            adsSource.clip = adcClip;
            adsSource.Play();
        }
    }
}
