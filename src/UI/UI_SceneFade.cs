/*
 * Fades a full-screen overlay image in or out whenever the object is enabled, with isFadeIn
 * choosing the direction. Each enable moves the overlay under the canvas returned by
 * Common.SerchCanvas, centres it, and stops any fade still running, so only one fade coroutine
 * runs at a time. SetFade(Color) changes the tint and then restarts the fade through the same
 * path.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_SceneFade : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("フェードイン指定")]
        private bool isFadeIn = default;

        [SerializeField]
        [Tooltip("終了破棄")]
        private bool isEndDestory = true;

        private Image imgFade;
        private Coroutine cor;
        private void Awake()
        {
            imgFade = GetComponent<Image>();
            // The image stays hidden until a fade coroutine turns it on.
            imgFade.enabled = false;
        }
        // Use this for initialization
        void Start()
        {

        }
        private void OnEnable()
        {
            // Without this stop, a restart would leave two coroutines writing alpha in opposite
            // directions.
            if (cor != null)
            {
                StopCoroutine(cor);
                cor = null;
            }
            if (isFadeIn)
            {
                SetFade();
                cor = StartCoroutine(FadeIn());
            }
            else
            {
                SetFade();
                cor = StartCoroutine(FadeOut());
            }

        }
        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// canvでの可視化を行うためにシーンChange時にコール
        /// </summary>
        public void SetFade()
        {
            transform.SetParent(Common.SerchCanvas());
            transform.localPosition = new Vector3(0, 0, 0);
        }
        /// <summary>
        /// 色を変えたフェードイン
        /// </summary>
        public void SetFade(Color color)
        {
            imgFade.color = color;
            // 始まっているフェードを新しい色でやり直す
            OnEnable();
        }

        //フェードアウト
        private IEnumerator FadeOut()
        {
            Color wrkColor = imgFade.color;
            wrkColor.a = 0.0f;
            imgFade.enabled = true;

            // Alpha rises by 0.02 per frame from 0, so the loop runs for about 51 frames and
            // leaves the overlay opaque and visible.
            while (wrkColor.a <= 1)
            {
                wrkColor.a += 0.02f;
                imgFade.color = wrkColor;
                yield return null;
            }
        }
        /// <summary>
        /// フェードイン///
        /// </summary>
        private IEnumerator FadeIn()
        {
            Color wrkColor = imgFade.color;
            wrkColor.a = 1.0f;
            imgFade.enabled = true;
            // Alpha falls by 0.02 per frame from 1, which also takes about 51 frames.
            while (wrkColor.a >= 0)
            {
                wrkColor.a -= 0.02f;
                imgFade.color = wrkColor;
                yield return null;
            }
            // When isEndDestory is true, the overlay object is destroyed at the end. Otherwise
            // alpha is pinned to 0, so the overlay stays in place but cannot be seen.
            if (isEndDestory)
            {
                Destroy(transform.gameObject);
            }
            else
            {
                wrkColor.a = 0.0f;
                imgFade.color = wrkColor;
            }
        }


    }

}
