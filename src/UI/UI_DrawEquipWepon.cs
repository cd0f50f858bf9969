/*
 * Draws the equipped weapon slots. Update redraws every slot's icon when ChageChk finds that
 * Common.equipWepon differs from its cache. DrawLv rewrites the level label of any equipped weapon
 * whose level in ItemLv.tblWeponLv changed. On each redraw, every equipped weapon is passed to
 * Player.WeponEquipEnable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_DrawEquipWepon : MonoBehaviour
    {
        /// <summary>
        /// 装備の枠
        /// </summary>
        [SerializeField][Tooltip("武器テーブル6個")]
        private GameObject[] objTbl = new GameObject[Common.WEPON_EQIP_MAX];

        private const int CHILD_IMAGE = 0;
        private const int CHILD_TEXT = 1;

        [SerializeField][Tooltip("Player")]
        private Player_Character.Player insPlayer = default;
        private int[] oldtblWeponLv = new int[Common.WEPON_EQIP_MAX];
        private int[] oldWeponLv = new int[(int)ItemLv.WEPON_ID.MAX];

        private void DrawLv()
        {
            //レベルに差異が見られた場合
            for (int iCount = 0; iCount < 12; iCount++)
            {
                // Scans the 12 weapon IDs. For a changed level it updates the label of the first
                // slot holding that ID, and it updates the cache either way.
                if (oldWeponLv[iCount] != ItemLv.tblWeponLv[iCount])
                {
                    for (int i = 0; i < 6; i++)
                    {
                        //装備中だった場合
                        if (iCount == Common.equipWepon[i])
                        {
                            Text lvUp = objTbl[i].transform.GetChild(1).GetComponent<Text>();
                            lvUp.enabled = true;
                            lvUp.text = "Lv " + ItemLv.tblWeponLv[iCount].ToString();
                            break;
                        }
                    }
                    oldWeponLv[iCount] = ItemLv.tblWeponLv[iCount];
                }

            }
        }

        private bool ChageChk()
        {
            bool bHenko = false;
            //変化していたら
            for (int i = 0; i < 6; i++)
            {

                // Only the first differing slot is cached per call, so several slot changes in one
                // frame give one redraw per frame until all of them are cached.
                if (oldtblWeponLv[i] != Common.equipWepon[i])
                {
                    bHenko = true;
                    oldtblWeponLv[i] = Common.equipWepon[i];
                    break;
                }
            }
            return bHenko;
        }

        void Start()
        {
            for (int i = 0; i < 12; i++)
            {
                oldWeponLv[i] = 0;
            }
        }


        void Update()
        {
            if (ChageChk())
            {
                Image wrkImage = null;
                for (int i = 0; i < Common.equipWepon.Length; i++)
                {


                    wrkImage = objTbl[i].transform.GetChild(CHILD_IMAGE).GetComponent<Image>();


                    // NO_EQUIP_ID marks an empty slot.
                    if (Common.equipWepon[i] != Common.NO_EQUIP_ID)
                    {
                        wrkImage.sprite = Database.WeponDatabase[Common.equipWepon[i]].IconSprite;
                        // Called for every equipped slot on every redraw, not only for the slot
                        // that changed.
                        insPlayer.WeponEquipEnable((ItemLv.WEPON_ID)Common.equipWepon[i]);
                        wrkImage.enabled = true;
                    }
                    else
                    {
                        // Level labels are not touched here; they change only through DrawLv, when
                        // a level differs from its cache.
                        wrkImage.enabled = false;
                    }
                }
            }

            //変化してたらレベルを描画
            DrawLv();
        }
    }
}
