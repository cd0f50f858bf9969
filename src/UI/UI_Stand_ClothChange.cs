/*
 * Drives one portrait's entrance and costume swaps. Start picks the sprite from the COSTUME_CHANGE
 * shop level. When isMoveStart is set, Start also slides the portrait in from fLeft to the x it
 * was placed at. Each frame, Update compares the level with the last value seen. On a change, it
 * runs ClothChange, which slides the portrait out, swaps the sprite, waits and slides it back in.
 * corChangeAnimetion holds the running coroutine, so a new change stops the old one first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.script.UI
{
    /// <summary>
    /// Portrait that slides in from the left and changes clothes whenever the COSTUME_CHANGE shop level changes.
    /// </summary>
    public class UI_Stand_ClothChange : MonoBehaviour
    {
        //左端のXの値
        [SerializeField]
        [Tooltip("左端X座標")]
        private float fLeft = -900;
        [SerializeField]
        [Tooltip("来る戻る設定")]
        private bool isMoveStart= true;

        [SerializeField]
        [Tooltip("通常衣装")]
        private Sprite sprOriginalCloth = default;
        [SerializeField]
        [Tooltip("着替え衣装")]
        private Sprite sprAnotherCloth = default;

        private float fInitPosX;
        private Transform myTran;

        private Image imgMyImage;

        private Coroutine corChangeAnimetion;
        // Use this for initialization
        void Start()
        {
            // This sets the frame rate for the whole application, not just this portrait. The
            // slides below move a fixed fraction per frame, so their speed depends on this rate.
            Application.targetFrameRate = 60;
            imgMyImage = transform.GetChild(0).GetComponent<Image>();
            myTran = this.transform;
            fInitPosX = myTran.localPosition.x;
            // Recording the level here stops Update from treating the starting value as a change.
            intOldClothLv = Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE];
            // Level 0 picks the normal sprite and level 1 the other; any other level keeps the
            // sprite the Image already had. The else branch makes the same choice without the
            // slide-in.
            if (this.isMoveStart)
            {
                if (Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] == 0)
                {
                    imgMyImage.sprite = sprOriginalCloth;
                }
                else if (Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] == 1)
                {
                    imgMyImage.sprite = sprAnotherCloth;
                }
                this.corChangeAnimetion = StartCoroutine(InWordNya());

            }
            else
            {
                if (Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] == 0)
                {
                    imgMyImage.sprite = sprOriginalCloth;
                }
                else if (Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] == 1)
                {
                    imgMyImage.sprite = sprAnotherCloth;
                }
            }

        }

        // Update is called once per frame
        void Update()
        {
            if (intOldClothLv != Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE])
            {
                if (this.corChangeAnimetion != null)
                {
                    StopCoroutine(this.corChangeAnimetion);
                    this.corChangeAnimetion = null;
                }
                corChangeAnimetion = StartCoroutine(this.ClothChange());
                intOldClothLv = Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE];
            }

        }

        /// <summary>
        /// Each portrait keeps its own last seen value, so every one of them sees a change.
        /// </summary>
        private int intOldClothLv = -1;
        IEnumerator InWordNya()
        {
            // The 180 degree Y turn mirrors the image while it enters. OutWordNya turns it back to
            // 0 while it leaves.
            this.imgMyImage.transform.localRotation = Quaternion.Euler(0, 180, 0);
            myTran.localPosition = new Vector3(fLeft, myTran.localPosition.y,  myTran.localPosition.z);

            while (true)
            {
                Vector3 wrk = myTran.localPosition;
                // Each frame closes 10% of the remaining gap. From an fLeft of -900 to an x of 0,
                // the gap drops below 0.01 after about 109 frames, close to 1.8 seconds at 60 fps.
                wrk.x = Mathf.Lerp(wrk.x, fInitPosX, 0.1f);
                myTran.localPosition = wrk;

                if (wrk.x > fInitPosX - 0.01f && wrk.x < fInitPosX + 0.01f)
                {
                    wrk.x = fInitPosX;
                    break;
                }
                yield return null;
            }
            corChangeAnimetion = null;
        }
        public IEnumerator OutWordNya()
        {
            this.imgMyImage.transform.localRotation = Quaternion.Euler(0, 0, 0);
            while (true)
            {
                // Works in local position like the slide-in, so fLeft is the same edge both ways.
                Vector3 wrk = myTran.localPosition;
                wrk.x = Mathf.Lerp(wrk.x, fLeft, 0.1f);
                myTran.localPosition = wrk;
                Debug.Log(myTran.position);
                // The slide-out ends once x is within 1 unit of fLeft. Going from 0 to -900 takes
                // about 65 frames.
                if (myTran.localPosition.x < fLeft + 1) {
                    wrk.x = fLeft;
                    break;
                }
                yield return null;
            }
        }

        private IEnumerator ClothChange()
        {
            // Yielding the enumerator runs the slide-out to its end before the sprite changes.
            yield return this.OutWordNya();
            Debug.Log("1回目出た");
            Debug.Log("まった");
            // The level is read again here, so the sprite matches the value current after the
            // slide-out, which may differ from the one that started the change.
            if (Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] == 0)
            {
                imgMyImage.sprite = sprOriginalCloth;
            }
            else if (Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] == 1)
            {
                imgMyImage.sprite = sprAnotherCloth;
            }
            this.imgMyImage.transform.localRotation = Quaternion.Euler(0, 180, 0);
            // The portrait stays off screen during this wait before sliding back in.
            yield return Common.WaitTime(10);


            yield return this.InWordNya();
            Debug.Log("2回目出た");
            corChangeAnimetion = null;
        }
    }

}
