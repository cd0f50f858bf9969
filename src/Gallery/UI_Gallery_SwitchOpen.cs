/*
 * Decides at start whether one gallery entry is open from its game switch number, darkens locked
 * entries and turns off their clicks, and forwards pointer enter and click events to the parent
 * UI_Gallery_Parent, which reads back the open flag and scene name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Assets.script.Gallery
{
    public class UI_Gallery_SwitchOpen : MonoBehaviour
    {
        [SerializeField, Tooltip("オープンゲームスイッチ")]
        private clsGameSwitch.GAME_SWITCH_NO enmSwitchNo = clsGameSwitch.GAME_SWITCH_NO.MAX;

        [SerializeField, Tooltip("行先")]
        private string strSceneName = "";

        private bool isOpenFlg;
        private EventTrigger insEvTrigger;

        UI_Gallery_Parent insMyGalleryParent;
        // Start is called before the first frame update
        void Start()
        {
            // The parent object must hold UI_Gallery_Parent.
            insMyGalleryParent = transform.parent.GetComponent<UI_Gallery_Parent>();
            isOpenFlg = (enmSwitchNo == clsGameSwitch.GAME_SWITCH_NO.MAX) ? true : false;

            insEvTrigger = transform.GetComponent<EventTrigger>();

            if (!isOpenFlg)
            {
                if (!clsGameSwitch.GameSwitch[(int)enmSwitchNo])
                {
                    // A locked entry has its first child's Image tinted black.
                    transform.GetChild(0).GetComponent<Image>().color = Color.black;
                }
                else
                {
                    isOpenFlg = true;
                }
            }

            //クリックされないようする
            if (isOpenFlg == false)
            {
                // This stops pointer events on locked entries, but key navigation in the parent
                // can still select them, and confirming there plays the buzzer.
                insEvTrigger.enabled = false;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnCursolEnter()
        {
            insMyGalleryParent.ConvertSelectIndex(enmSwitchNo);
        }

        public void OnCursolClick()
        {
            insMyGalleryParent.SceneChangeStart();
        }
        public bool GetOpenFlg => isOpenFlg;
        public string GetSceneName => strSceneName;


    }
}
