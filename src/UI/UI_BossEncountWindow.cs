/*
 * Acts as the boss warning window. On Start it stops the background music and plays the warning
 * sound through the AudioMake component on the main camera. TargetWindowSet shows the target
 * sub-window with a given sprite, or hides it when no sprite is passed.
 */
using Assets.script.Audio;
using UnityEngine;

namespace Assets.script.UI
{
    /// <summary>
    /// ボスの警告ウィンドウ
    /// </summary>
    public class UI_BossEncountWindow : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("イメージ転送先")]
        UnityEngine.UI.Image imgTarget;

        [SerializeField]
        [Tooltip("ターゲットウィンドウ管理")]
        GameObject objTargetWindow;

        [SerializeField]
        [Tooltip("警報音")]
        AudioClip adcWarrningSe;

        // Start is called before the first frame update
        void Start()
        {
            AudioMake insAudioMake = Camera.main.transform.GetComponent<AudioMake>();

            insAudioMake.StopBgm();
            insAudioMake.PlaySe(adcWarrningSe);

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// ターゲットウィンドウの初期化
        /// </summary>
        /// <param name="sprTargetSprite"></param>
        public void TargetWindowSet(Sprite sprTargetSprite = null)
        {
            // Passing null, or calling with no argument, hides objTargetWindow and leaves
            // imgTarget's sprite as it was.
            if (sprTargetSprite != null)
            {
                objTargetWindow.SetActive(true);

                imgTarget.sprite = sprTargetSprite;
            }
            else
            {
                objTargetWindow.SetActive(false);
            }
        }


    }
}
