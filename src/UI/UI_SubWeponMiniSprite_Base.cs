using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.script.UI
{
    /// <summary>
    /// Sub-weapon icon base class; subclasses hook into StartProc and UpdateProc.
    /// </summary>
    public class UI_SubWeponMiniSprite_Base : MonoBehaviour
    {
        protected Image imgMyImg;
        [SerializeField]
        [Tooltip("スプライトリスト")]
        protected List<Sprite> lstSprite = new List<Sprite>();

        // Use this for initialization
        void Start()
        {
            // The Image is fetched before StartProc so subclasses can use it.
            this.imgMyImg = GetComponent<Image>();
            StartProc();
        }

        // Update is called once per frame
        void Update()
        {
            UpdateProc();
        }
        /// <summary>
        /// 初期化部分の追加処理
        /// </summary>
        protected virtual void StartProc()
        {

        }
        /// <summary>
        /// 更新部分の追加処理
        /// </summary>
        protected virtual void UpdateProc()
        {

        }
    }
}
