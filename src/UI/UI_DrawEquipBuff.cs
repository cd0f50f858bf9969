/*
 * Draws the equipped buff slots, with an icon and a level text for each entry of Common.equipBuff.
 * Every frame, Update asks ChageChk whether the equipment array differs from a cached copy and, if
 * so, redraws all slots. DrawLv then refreshes the level label of any equipped buff whose level in
 * ItemLv.tblBuffLv changed. Showing the barrier or delivery buff also enables the matching
 * component on the Player.
 */
using Assets.script.Player_Character;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_DrawEquipBuff : MonoBehaviour
    {

        /// <summary>
        /// 装備の枠
        /// </summary>
        [SerializeField][Tooltip("バフテーブル6個")]
        private GameObject[] objTbl = new GameObject[Common.BUFF_EQIP_MAX];

        private const int CHILD_IMAGE = 0;
        private const int CHILD_TEXT = 1;

        [SerializeField][Tooltip("Player")]
        private Player insPlayer = default;

        /// <summary>
        /// Caches: oldtblBuffLv mirrors Common.equipBuff per slot, and oldBuffLv mirrors
        /// ItemLv.tblBuffLv per buff ID.
        /// </summary>
        private int[] oldtblBuffLv = new int[Common.BUFF_EQIP_MAX];
        private int[] oldBuffLv = new int[(int)ItemLv.BUFF_ID.MAX];

        private void DrawLv()
        {
            //レベルに差異が見られた場合
            for (int iCount = 0; iCount < 15; iCount++)
            {
                // The cache is updated whether or not the buff is equipped; a buff equipped later
                // gets its label from the full redraw in Update instead.
                if (oldBuffLv[iCount] != ItemLv.tblBuffLv[iCount])
                {
                    for (int i = 0; i < 6; i++)
                    {
                        //装備中だった場合
                        if (iCount == Common.equipBuff[i])
                        {
                            Text lvUp = objTbl[i].transform.GetChild(1).GetComponent<Text>();
                            lvUp.enabled = true;
                            lvUp.text = "Lv " + ItemLv.tblBuffLv[iCount].ToString();
                            break;
                        }
                    }
                    oldBuffLv[iCount] = ItemLv.tblBuffLv[iCount];
                }

            }
        }

        private bool ChageChk()
        {
            bool bHenko = false;
            //変化していたら
            for (int x = 0; x < 6; x++)
            {

                // Stops at the first differing slot and caches only that slot. If two slots change
                // in one frame, the second is caught on the next frame and triggers another full
                // redraw.
                if (oldtblBuffLv[x] != Common.equipBuff[x])
                {
                    bHenko = true;
                    oldtblBuffLv[x] = Common.equipBuff[x];
                    break;
                }
            }
            return bHenko;
        }

        void Start()
        {
            // With the level cache at zero, any buff whose level is above zero is drawn on the
            // first frame DrawLv runs.
            for (int i = 0; i < 15; i++)
            {
                oldBuffLv[i] = 0;
            }
        }


        void Update()
        {
            if (ChageChk())
            {
                Image wrkImage = null;
                for (int i = 0; i < Common.equipBuff.Length; i++)
                {


                    wrkImage = objTbl[i].transform.GetChild(CHILD_IMAGE).GetComponent<Image>();


                    // NO_EQUIP_ID marks an empty slot; its icon is hidden.
                    if (Common.equipBuff[i] != Common.NO_EQUIP_ID)
                    {
                        wrkImage.sprite = Database.BuffDatabase[Common.equipBuff[i]].IconSprite;
                        // The barrier and delivery buffs also switch on a player component when
                        // shown; nothing here switches them back off.
                        if(Common.equipBuff[i] == (int)ItemLv.BUFF_ID.IMOTAL_ITEM)
                        {
                            insPlayer.transform.GetComponent<PlayerBarriaGeneretor>().enabled = true;
                        }
                        if (Common.equipBuff[i] == (int)ItemLv.BUFF_ID.RECOVERY_ITEM_DELIVERY)
                        {
                            insPlayer.transform.GetComponent<PlayerDeliveryGenerator>().enabled = true;
                        }
                        wrkImage.enabled = true;

                    }
                    else
                    {
                        wrkImage.enabled = false;
                    }
                    // 枠の中身が変わったのでレベルも描き直す（空の枠は消す）
                    Text wrkLv = objTbl[i].transform.GetChild(CHILD_TEXT).GetComponent<Text>();
                    wrkLv.enabled = Common.equipBuff[i] != Common.NO_EQUIP_ID;
                    if (wrkLv.enabled) wrkLv.text = "Lv " + ItemLv.tblBuffLv[Common.equipBuff[i]].ToString();
                }
            }

            //変化してたらレベルを描画
            DrawLv();
        }
    }
}
