/*
 * Base for stand illustration images. Awake caches the Image on this object, then Unity's Awake,
 * Start, FixedUpdate and Update calls are forwarded to empty virtual hooks that subclasses
 * override. Sprite resource paths are built from a shared folder plus a normal or dress prefix.
 */
using Assets.script.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.StandIrastConvert
{
    /// <summary>
    /// 立ち絵画像の変更ベースクラス
    /// </summary>
    public class UI_StandIrastShopChangeBase : MonoBehaviour
    {

        protected const string RESOURCES_CLOTH_COMMON_NAME  = "sprite\\PlayerCloth\\";

        protected const string RESOURCES_NORMAL             = RESOURCES_CLOTH_COMMON_NAME + "通常立ち絵_";
        protected const string RESOURCES_DRESS              = RESOURCES_CLOTH_COMMON_NAME + "ドレス立ち絵_";
        /// <summary>
        /// Indexed by FACIAL_PATERN and appended to a folder prefix to form a Resources path.
        /// </summary>
        protected string[] tblFacialName                    = new string[]{ "喜", "怒", "哀", "楽" };

        protected Image imgMyImage;

        protected string strOldName         = "";

        public enum FACIAL_PATERN
        {
            KI,
            DO,
            AI,
            RAKU,
            MAX
        }

        #region イベント
        void Awake()
        {
            // Cached before AwakeProc, so subclasses can use imgMyImage from their own AwakeProc
            // on.
            imgMyImage = this.transform.GetComponent<Image>();
            AwakeProc();
        }

        void Start()
        {
            StartProc();
        }

        private void FixedUpdate()
        {
            FixUpdateProc();
        }

        void Update()
        {
            UpdateProc();
        }

        protected virtual void AwakeProc() { }
        protected virtual void StartProc() { }
        protected virtual void FixUpdateProc() { }
        protected virtual void UpdateProc() { }
        
        #endregion
    }
}
