/*
 * Runs the pre-mission weapon picker. Awake fills the icons under the first child from the weapon
 * database. Each time the panel is enabled, it loads the equipped weapon index, locks input and
 * waits for the opening animation before showing the cursor and unlocking. Update then moves the
 * cursor over a grid six icons wide. Confirming writes the index to Common.equipWepon[0]. Both
 * confirm and cancel play the close animation and then deactivate the parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI_InterMission
{
    /// <summary>
    /// 開始前装備武器変更
    /// </summary>
    public class UI_InitEquipChange : MonoBehaviour
    {
        //アイコン
        private Image[] imgSpriteGroup = new Image[(int)ItemLv.WEPON_ID.MAX];

        /// <summary>カーソル移動速度</summary>
        private const float CURSOL_MOVE_SPEED = 0.3f;
        /// <summary>子レイアウト</summary>
        private const int CHILD_LAYOUT = 0;
        /// <summary>
        /// Blocks Update's input handling. It is set on enable and on close, and cleared only when
        /// OpenEquip finishes, so the cursor cannot move during either animation.
        /// </summary>
        private bool isCtrlLock = true;

        /// <summary>ヒント文言</summary>
        private const string HINT_TELOP = "↑↓←→……選択　A……装備決定　B……前に戻る";

        //選択カーソル
        [SerializeField, Tooltip("選択カーソル")] private RectTransform tranSerectCursol;
        //武器名
        [SerializeField, Tooltip("武器名出力先")] private Text txtWeponName;
        //説明
        [SerializeField, Tooltip("説明出力先")] private Text txtTipsOut;
        //ヒント
        [SerializeField, Tooltip("ヒント")] private UI_HintTip.UI_HintTips insHintTips;

        /// <summary>インデックス</summary>
        int intSelectIndex;

        Coroutine cor;
        Animator anim;

        private Audio.AudioMake insAudioMake;
        private AudioClip adcConfirmEquip;
        private AudioClip adcSelect;
        private AudioClip adcCancel;

        /// <summary>
        /// 装備画面開時メイン
        /// </summary>
        /// <returns></returns>
        private IEnumerator OpenEquip()
        {
            tranSerectCursol.GetComponent<Image>().enabled = false;

            // Waits until layer 0's current state has played through once (normalizedTime reaches
            // 1) before the cursor appears.
            while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
            {
                yield return null;
            }
            tranSerectCursol.GetComponent<Image>().enabled = true;
            // Places the cursor on the icon of the weapon equipped when OnEnable ran.
            tranSerectCursol.position = imgSpriteGroup[intSelectIndex].transform.position;
            insHintTips.HintTipsChange(HINT_TELOP);

            isCtrlLock = false;
        }

        //閉じる時の処理
        private IEnumerator CloseEquip()
        {
            isCtrlLock = true;

            anim.SetTrigger("Close");
            // One frame lets the animator act on the Close trigger. Without it, the loop below
            // would read the finished opening state, whose normalizedTime is already at least 1,
            // and close at once.
            yield return null;

            while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
            {
                yield return null;
            }

            // Deactivating the parent also disables this object, so the next activation runs
            // OnEnable and the opening sequence again.
            this.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        /// カーソルの移動メイン
        /// </summary>
        private void MoveCursol()
        {
            insAudioMake.PlaySe(adcSelect);
            tranSerectCursol.position = imgSpriteGroup[intSelectIndex].transform.position;
        }

        private void ButtonInput()
        {
            //決定ボタンが押された場合
            if (Input_Control.PadKeyInput.ConfirmButtonPush())
            {
                EquipConfirm();
            }

            // The right mouse button cancels as well.
            if(Input_Control.PadKeyInput.CancelButtonPush() || Input.GetMouseButtonDown(1))
            {
                insAudioMake.PlaySe(adcCancel);
                StartCoroutine(CloseEquip());
            }
        }

        private void CursolInput()
        {
            // Vertical input is negated and later multiplied by 6, so one vertical step jumps a
            // whole row of six icons; the int casts drop any fractional part.
            float fVertical = -Input_Control.PadKeyInput.TrigerInputVirtical();
            float fHorizontal = Input_Control.PadKeyInput.TrigerInputHorizontal();

            int intMove = CHILD_LAYOUT;

            if (fVertical != 0)
            {
                intMove = (6 * (int)fVertical);
            }
            if (fHorizontal != 0)
            {
                // Horizontal input replaces the vertical step when both arrive in the same frame.
                intMove = (int)fHorizontal;
            }

            if (fVertical != 0 || fHorizontal != 0)
            {
                int intNextIndex = intSelectIndex + intMove;

                // Only the overall range 0..MAX-1 is checked: from index 1 a step of -6 gives -5
                // and is dropped, while a horizontal +1 from index 5 carries over to index 6 on
                // the next row.
                if (intNextIndex < 0 || intNextIndex > (int)ItemLv.WEPON_ID.MAX - 1)
                {
                    intMove = 0;
                }

                intSelectIndex += intMove;

                //武器名表示
                txtWeponName.text = Database.WeponDatabase[intSelectIndex].ItemName;
                //武器説明表示
                txtTipsOut.text = Database.WeponDatabase[intSelectIndex].CommentLv[0];

                // The texts and the select sound update even when the step was dropped at an edge.
                ToMoveCursol();
            }
        }

        private void Awake()
        {
            // The icon count comes from the first child's children and must not exceed
            // WEPON_ID.MAX, the array length; icon i shows weapon i.
            int count = this.transform.GetChild(CHILD_LAYOUT).childCount;

            for (int i = 0; i < count; i++)
            {
                imgSpriteGroup[i] = this.transform.GetChild(CHILD_LAYOUT).GetChild(i).GetComponent<Image>();
            }

            for (int i = 0; i < count; i++)
            {
                imgSpriteGroup[i].sprite = Database.WeponDatabase[i].IconSprite;
            }

            // Animator取得
            anim = GetComponent<Animator>();

            // カメラからオーディオソース取得
            insAudioMake = Camera.main.GetComponent<Audio.AudioMake>();
            //確定音
            adcConfirmEquip = Common.EquipSeLoad();
            //キャンセル音
            adcCancel = Common.CancelSeLoad();
            //移動音
            adcSelect = Common.SelectSeLoad();
        }

        private void OnEnable()
        {
            isCtrlLock = true;

            // The cursor starts on the weapon that is currently equipped.
            intSelectIndex = Common.equipWepon[0];

            //アニメーター初期化
            anim.ResetTrigger("Close");
            //説明　使用中表示
            txtWeponName.text = Database.WeponDatabase[intSelectIndex].ItemName;
            txtTipsOut.text = Database.WeponDatabase[intSelectIndex].CommentLv[0];

            StartCoroutine(OpenEquip());
        }

        void Update()
        {
            if (!isCtrlLock)
            {
                CursolInput();
                ButtonInput();
            }
        }
        /// <summary>
        /// 装備確定時の動き
        /// </summary>
        public void EquipConfirm()
        {
            //装備名を記録
            Common.equipWepon[0] = intSelectIndex;

            //確定するときの音
            insAudioMake.PlaySe(adcConfirmEquip);

            // The index is written before closing; UI_EquipImageChange picks up the new value on
            // its next Update.
            StartCoroutine(CloseEquip());
        }

        /// <summary>
        /// ボタンを押した時のカーソル移動
        /// </summary>
        public void ToMoveCursol()
        {
            // Plays the select sound and snaps the cursor onto the icon at intSelectIndex.
            MoveCursol();
        }

        /// <summary>
        /// 現在カーソルがあっているアイテムの登録番号参照
        /// </summary>
        public int SelectIndex
        {
            get
            {
                return intSelectIndex;
            }
            set
            {
                // Written without range checks; the value must stay within 0..MAX-1 because it
                // indexes both the icons and the weapon database.
                intSelectIndex = value;
            }
        }
    }
}
