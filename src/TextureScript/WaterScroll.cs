/*
 * Scrolls this object's main texture in X and Y at constant speeds.
 */
using UnityEngine;

namespace Assets.script.TextureScript
{
    /// <summary>
    /// 水面テクスチャのスクロール処理
    /// </summary>
    public class WaterScroll : MonoBehaviour
    {
        public float scrollSpeedX = 0.05f;
        public float scrollSpeedY = 0.02f;
        private Renderer rend;

        void Start()
        {
            rend = GetComponent<Renderer>();
        }

        void Update()
        {
            float offsetX = Time.time * scrollSpeedX;                               //offsetXをどんどん増やしてテクスチャを横方向にスクロール
            float offsetY = Time.time * scrollSpeedY;
            // Offset comes from total elapsed time, not a per-frame sum: after 10 seconds X is 0.5
            // at the default speed.
            rend.material.mainTextureOffset = new Vector2(offsetX, offsetY);        //テクスチャに反映
        }
    }
}
