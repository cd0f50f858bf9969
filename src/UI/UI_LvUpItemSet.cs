/*
 * Shows one item offer on the level-up panel and applies it when picked. SetItemInfo fills in the
 * name, icon, level label, New marker and level comment, and stores the item ID and attribute.
 * SelectProc reads that ID and attribute, so SetItemInfo must run first. For a weapon or buff,
 * SelectProc raises the level of a copy that is already equipped, or else equips the item in the
 * first empty slot and raises its level. It then hides the panel stored in objTarget.
 * ResetItemSpaceInId clears the stored ID so the card reads as empty through GetItemSpaceInId.
 */
using static Assets.script.Database;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.script.UI
{

    public class UI_LvUpItemSet : UI_LvUpItemBase
    {

        [SerializeField]
        [Tooltip("アイテム名")]
        private Text txtItemName = default;
        [SerializeField]
        [Tooltip("アイコン")]
        private Image imgItemIcon = default;
        [SerializeField]
        [Tooltip("LVテキスト")]
        private Text txtLv = default;
        [SerializeField]
        [Tooltip("Newテキスト")]
        private Text txtNew = default;
        [SerializeField]
        [Tooltip("説明テキスト")]
        private Text txtComent = default;

        //現在のアイテムID
        private int intNowItemId = Common.NO_EQUIP_ID;
        //アイテムの属性
        private Database.ITEM_ATTRI ItemAttry;
        /// <summary>
        /// objTarget is the object three parents up, which is the panel SelectProc hides. If this
        /// card is moved to a different depth in the hierarchy, a different object closes.
        /// </summary>
        private void OnEnable()
        {
            this.objTarget = transform.parent.parent.parent.gameObject;
        }
        protected override void SelectProc()
        {
            base.SelectProc();

            // wrk stays true until an equipped copy of the item is found and levelled. Its value
            // then decides whether an empty slot is searched for.
            bool wrk = true;
            if (ItemAttry == ITEM_ATTRI.WEPON)
            {
                foreach(var itemNowWepon in Common.equipWepon)
                {
                    // NO_EQUIP_ID marks a card with no item, set by ResetItemSpaceInId; such a card never
                    // matches an equipped weapon.
                    if(this.intNowItemId != Common.NO_EQUIP_ID)
                    {
                        if (itemNowWepon == this.intNowItemId)
                        {
                            //レベルアップ
                            ItemLv.tblWeponLv[this.intNowItemId]++;
                            wrk = false;
                            break;
                        }
                    }
                }

                // A slot holding NO_EQUIP_ID is empty. If every slot is full, nothing is equipped or
                // levelled, but the panel still closes.
                if (wrk)
                {

                    // Slots are scanned in array order, so the item lands in the first empty one.
                    for(int index=0;index<Common.equipWepon.Length;index++)
                    {
                        //装備可能な状態なら装備状態にして終了
                        if (Common.equipWepon[index] == Common.NO_EQUIP_ID)
                        {
                            //レベルアップ
                            ItemLv.tblWeponLv[this.intNowItemId]++;
                            //装備に追加
                            Common.equipWepon[index] = this.intNowItemId;
                            break;
                        }
                    }
                }

            }
            else if (ItemAttry == ITEM_ATTRI.BUFF)
            {
                // Unlike the weapon branch, there is no NO_EQUIP_ID guard here; if an empty buff slot holds
                // NO_EQUIP_ID and this card is too, that slot's level is raised.
                foreach (var itemNowBuff in Common.equipBuff)
                {
                    if (itemNowBuff == this.intNowItemId)
                    {
                        //レベルアップ
                        ItemLv.tblBuffLv[itemNowBuff]++;
                        wrk = false;
                        break;
                    }
                }
                if (wrk)
                {
                    for(int index=0;index< Common.equipBuff.Length;index++)
                    {
                        //装備可能な状態なら装備状態にして終了
                        if(Common.equipBuff[index] == Common.NO_EQUIP_ID)
                        {
                            //レベルアップ
                            ItemLv.tblBuffLv[this.intNowItemId]++;
                            //装備つけたす
                            Common.equipBuff[index] = this.intNowItemId;
                            break;
                        }
                    }
                }
            }
            // The panel closes on every path, whether or not anything was levelled or equipped. An
            // ItemAttry other than WEPON or BUFF closes it with no other change.
            objTarget.SetActive(false);
        }
        /// <summary>
        /// 現在のIDを返す
        /// </summary>
        public int GetItemSpaceInId
        {
            get
            {
                return intNowItemId;
            }
        }
        /// <summary>
        /// 再抽選にこのクラスが呼ばれたので存在しないフラグを入れて再抽選してもらう
        /// </summary>
        public void ResetItemSpaceInId()
        {
            // NO_EQUIP_ID is the empty-card marker that the selection code tests for.
            this.intNowItemId = Common.NO_EQUIP_ID;
        }
        /// <summary>
        /// 情報の設定
        /// </summary>
        public void SetItemInfo(DatabaseItem dbItem, ITEM_ATTRI enmAttry)
        {
            this.txtItemName.text = dbItem.ItemName;
            this.imgItemIcon.sprite = dbItem.IconSprite;
            // This ID, together with ItemAttry, is what SelectProc later uses to find the level
            // table entry and the slot. For an attribute other than WEPON or BUFF, only the name,
            // icon and ID are set.
            this.intNowItemId = dbItem.Id;
            Debug.Log("dbItem.Id>" + dbItem.Id + " attry>" +enmAttry);
            ItemAttry = enmAttry;
            if (enmAttry == ITEM_ATTRI.WEPON)
            {
                // Levels are stored counting from zero. A stored 0 means the item has not been
                // taken yet, so the card shows the New label and reads as Lv 1.
                if (ItemLv.tblWeponLv[dbItem.Id] == 0)
                {
                    this.txtNew.enabled = true;
                }
                else
                {
                    this.txtNew.enabled = false;
                }
                // The shown level is the stored level plus one. For example, a stored 2 displays
                // Lv 3 and uses CommentLv[2], so CommentLv needs an entry for every stored level
                // that can appear on a card.
                this.txtLv.text = "Lv " + (ItemLv.tblWeponLv[dbItem.Id] + 1).ToString();
                this.txtComent.text = dbItem.CommentLv[ItemLv.tblWeponLv[dbItem.Id]];

            }
            else if(enmAttry == ITEM_ATTRI.BUFF)
            {
                // The buff branch follows the same rules as the weapon branch, but reads the buff
                // level table.
                if(ItemLv.tblBuffLv[dbItem.Id] ==0)
                {
                    this.txtNew.enabled = true;
                }
                else
                {
                    this.txtNew.enabled = false;
                }
                this.txtLv.text = "Lv " + (ItemLv.tblBuffLv[dbItem.Id] + 1).ToString();
                this.txtComent.text = dbItem.CommentLv[ItemLv.tblBuffLv[dbItem.Id]];
            }
        }
    }
}
