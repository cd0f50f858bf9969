/*
 * A treasure box that drops in from above. When OpenTresure is called, it switches to its open
 * sprite, turns on the coin and sparkle effects, and spawns the item prefab beside them. Two
 * frames after opening, the spawned item's tips are copied so GetItemTips can pass them on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.script.UI
{
    public class UI_TresureBox : MonoBehaviour
    {

        public UI_TresureItem.clsTipsInfo GetItemTips
        {
            get
            {
                return insItemTips;
            }
        }

        /// <summary>
        /// Until ItemTipsSet finishes, GetItemTips returns this newly created instance rather than
        /// the item's tips.
        /// </summary>
        private UI_TresureItem.clsTipsInfo insItemTips = new UI_TresureItem.clsTipsInfo();


        private const int TRESUREBOX_EFFECT_INDEX = 1;
        private const int TRESUREBOX_INDEX = 0;

        private const float FALL_SPEED = 1200 * 2;
        private const float STOP_POS = 0;

        [SerializeField]
        [Tooltip("入手アイテムプレファブ")]
        private GameObject preGetItem = default;
        [SerializeField]
        [Tooltip("コインざらざら")]
        private GameObject objCoinEffect = default;
        [SerializeField]
        [Tooltip("キラキラ")]
        private GameObject objKirakira = default;
        [SerializeField]
        [Tooltip("開いたグラ")]
        private Sprite sprOpenGra = default;

        private GameObject objEffect;
        private Image imgMyImg;
       private void FallTresure()
        {
            Vector3 wrk = transform.GetChild(0).localPosition;
            if (wrk.y > STOP_POS)
            {
                // The box falls at 2400 units per second. Starting from 1000, it reaches the stop
                // height in about 0.42 seconds, and y is then clamped to exactly 0.
                wrk.y -= FALL_SPEED * Time.deltaTime;
            }
            else
            {
                wrk.y = STOP_POS;
            }
            transform.GetChild(0).localPosition = wrk;
        }
        // Use this for initialization
        void Start()
        {
            // Child 0 is the box image. Its child 1 is the effect that OpenTresure hides.
            objEffect = transform.GetChild(0).GetChild(1).gameObject;
            imgMyImg= transform.GetChild(0).GetComponent<Image>();
            Vector3 wrk = transform.GetChild(0).localPosition;
            wrk.y = 1000;
            transform.GetChild(0).localPosition = wrk;
        }

        // Update is called once per frame
        void Update()
        {
            FallTresure();
        }
        /// <summary>
        /// 宝箱を開けます
        /// </summary>
        public void OpenTresure()
        {
            this.objEffect.SetActive(false);
            this.imgMyImg.sprite = this.sprOpenGra;
            this.objCoinEffect.SetActive(true);
            this.objKirakira.SetActive(true);
            GameObject wrk = Instantiate(preGetItem);
            // The tips are read two frames later by ItemTipsSet, not at this point.
            StartCoroutine(ItemTipsSet(wrk.GetComponent<UI_TresureItem>()));
            // The second argument is a Transform, which converts to true through
            // UnityEngine.Object's bool conversion, so the world position is kept. The local
            // position is set to zero on the next line regardless.
            wrk.transform.SetParent(this.objKirakira.transform.parent, this.transform);
            wrk.transform.localPosition = Vector3.zero;
        }
        /// <summary>
        /// ゲームパレント側にアイテムTIpsを渡す処理
        /// </summary>
        /// <returns></returns>
        IEnumerator ItemTipsSet(UI_TresureItem insTreItem)
        {
            //1フレーム待て by あたし
            yield return null;
            //２フレーム待て by GameObject
            yield return null;
            //アイテムチップを取得する
            this.insItemTips = insTreItem.GetTipsInfo;
        }
    }
}
