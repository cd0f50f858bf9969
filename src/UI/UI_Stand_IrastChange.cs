/*
 * Base class for portrait images. Start loads the four dress sprites from Resources and then calls
 * StartProc, which subclasses override to extend setup. The default StartProc uses this object's
 * own Image, if it has one, and shows the first dress sprite when the COSTUME_CHANGE level is 1.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Assets.script.UI
{
    public class UI_Stand_IrastChange : MonoBehaviour
    {
        /// <summary>
        /// This is a path under a Resources folder. Resources.Load returns null for a name it
        /// cannot find, and the matching sprite field is then null.
        /// </summary>
        private const string RESOURCE_STAND_DRESS = "sprite\\PlayerCloth\\";
        private const string DRESS_RAKU = "ドレス立ち絵_楽";
        private const string DRESS_DO = "ドレス立ち絵_怒";
        private const string DRESS_KI = "ドレス立ち絵_喜";
        private const string DRESS_AI = "ドレス立ち絵_哀";

        protected Image myImage;

        protected Sprite sprDress_Raku;
        protected Sprite sprDress_Do;
        protected Sprite sprDress_Ki;
        protected Sprite sprDress_Ai;
        // Use this for initialization
        void Start()
        {
            sprDress_Raku = Resources.Load<Sprite>(RESOURCE_STAND_DRESS+DRESS_RAKU);
            sprDress_Do = Resources.Load<Sprite>(RESOURCE_STAND_DRESS +DRESS_DO);
            sprDress_Ki = Resources.Load<Sprite>(RESOURCE_STAND_DRESS + DRESS_KI);
            sprDress_Ai = Resources.Load<Sprite>(RESOURCE_STAND_DRESS + DRESS_AI);
            // StartProc is called after the loads so that overrides can already use the dress
            // sprites.
            StartProc();
        }

        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// 初期化処理に追記する
        /// </summary>
        protected virtual void StartProc()
        {
            // An object without its own Image leaves myImage unset here, so a subclass has to
            // assign it.
            if (this.transform.GetComponent<Image>() != null)
            {
                this.myImage = this.transform.GetComponent<Image>();
                if(Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] ==1)
                {
                    myImage.sprite = sprDress_Raku;
                }
            }
        }

    }
}
