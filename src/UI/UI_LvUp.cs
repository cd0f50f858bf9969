/*
 * Builds the level-up choice panel when it is enabled. OnEnable pauses play by setting the game
 * state to LV_UP, decides whether 3 or 4 choice slots show, picks weapons or buffs, and fills the
 * slots through ShuffleItem. If too few eligible items exist, the unfilled slots are hidden and
 * the count shrinks. GetBlankSpace hands that count to the cursor script. Disabling the panel sets
 * the state back to GO.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_LvUp : MonoBehaviour
    {
		//ランダムで決めれるアイテムの数
		private const int INIT_ITEM_SPACE = 3;
		private const int ADD_ITEM_SPACE = 4;

		private const int ITEMSPACE_CHILD_INDEX_4 = 3;

		[SerializeField][Tooltip("アイテムグループ親")]
		private GameObject ItemGroupParent = default;

		/// <summary>
		/// Number of visible choice slots after OnEnable; it can drop below 3, even to 0, when
		/// candidates run out.
		/// </summary>
		private int intSelectSpaceCount = INIT_ITEM_SPACE;

		/// <summary>
		/// 4個以上であることが確定しているときに使用する処理
		/// </summary>
		/// <param name="intSpaceCount">処理数</param>
		/// <param name="tblItem">武器かアイテムのデータベース</param>
		/// <param name="lstEquipTbl">武器装備欄orアイテム装備欄</param>
		/// <param name="enmId">武器かアイテムを判断するためのもの</param>
		/// <returns>indexがあるかどうか</returns>
		private int ItemMaxSet(int intSpaceCount, DatabaseItem[] tblItem, int[] lstEquipTbl
			,Database.ITEM_ATTRI enmId)
		{
			int iId = 0;
			int returnLvCount = 0;
			bool bSetCheckFlg = false;

			int iIndexNum = 0;

			int returnIndex = -1;
			int iRotCount = 0;

			Debug.Log("lstEquipTbl.Length>" + lstEquipTbl.Length);
			while (true)
			{
				//装備欄からランダムに出す
				iIndexNum = Random.Range(0,lstEquipTbl.Length);
				//武器装備番号取得
				iId = lstEquipTbl[iIndexNum];
				bSetCheckFlg = false;

				// iRotCount counts consecutive rejected draws and resets on every accepted one.
				// After 5000 rejections in a row the pool is treated as exhausted, and the number
				// of filled slots is returned.
				if (iRotCount >= 5000)
				{
					returnIndex = returnLvCount;
					break;
				}

				//レベルが最大以上だった場合
				if (enmId == Database.ITEM_ATTRI.WEPON)
				{
					if(ItemLv.tblWeponLv[iId] >= tblItem[iId].LvLimit)
                    {
						bSetCheckFlg = true;
						iRotCount++;
					}
				}
				else if (enmId == Database.ITEM_ATTRI.BUFF)
				{
					if (ItemLv.tblBuffLv[iId] >= tblItem[iId].LvLimit)
					{
						bSetCheckFlg = true;
						iRotCount++;
					}
				}

				if (bSetCheckFlg == false)
				{
					//装備欄と被るか
					for (int counter = 0; counter < intSpaceCount; counter++)
					{
						// Slots are compared up to intSpaceCount, not only those filled so far, so
						// unfilled slots are checked with the ID that ResetItemSpaceInId gave
						// them.
						if (ItemGroupParent.transform.GetChild(counter).GetComponent<UI_LvUpItemSet>().GetItemSpaceInId
								== iId)
						{
							bSetCheckFlg = true;
							iRotCount++;
							break;
						}
					}
				}

				//装備欄が被っていなければセットする
				if (bSetCheckFlg == false)
				{
					iRotCount = 0;

					ItemGroupParent.transform.GetChild(returnLvCount).GetComponent<UI_LvUpItemSet>().SetItemInfo(tblItem[iId], enmId);
					returnLvCount++;

					if (returnLvCount == intSpaceCount)
					{
						break;
					}
				}
			}

			// Returns -1 when all intSpaceCount slots were filled, otherwise how many were filled.
			// For example, 4 slots with only 2 equipped weapons below LvLimit fills slots 0 and 1
			// and returns 2.
			return returnIndex;
		}

		/// <summary>
		/// 4未満かの確率がある場合に使用する処理
		/// </summary>
		/// <param name="intSpaceCount">処理数</param>
		/// <param name="tblItem">武器かアイテムのデータベース</param>
		/// <param name="enmId">武器かアイテムを判断するためのもの</param>
		/// <returns>indexがあるかどうか</returns>
		private int ItemSetChk(int intSpaceCount, DatabaseItem[] tblItem, Database.ITEM_ATTRI enmId)
		{
			int iId = 0;
			int returnLvCount = 0;
			bool bSetCheckFlg = false;

			int iIndexNum = 0;

			int returnIndex = -1;
			int iRotCount = 0;

			while (true)
			{
				//データベースからランダムに出す
				iIndexNum = Random.Range(0,tblItem.Length);

				//武器装備番号取得
				iId = iIndexNum;
				bSetCheckFlg = false;

				if (iRotCount >= 5000)
				{
					returnIndex = returnLvCount;
					break;
				}

				//レベルが最大以上だった場合
				if (enmId == Database.ITEM_ATTRI.WEPON)
				{
					if (ItemLv.tblWeponLv[iId] >= tblItem[iId].LvLimit)
					{
						bSetCheckFlg = true;
						iRotCount++;
					}
				}
				else if (enmId == Database.ITEM_ATTRI.BUFF)
				{
					if (ItemLv.tblBuffLv[iId] >= tblItem[iId].LvLimit)
					{
						bSetCheckFlg = true;
						iRotCount++;
					}
				}

				if (bSetCheckFlg == false)
				{
					//装備欄と被るか
					for (int counter = 0; counter < intSpaceCount; counter++)
					{
						if (ItemGroupParent.transform.GetChild(counter).GetComponent<UI_LvUpItemSet>().GetItemSpaceInId
								== iId)
						{
							bSetCheckFlg = true;
							iRotCount++;
							break;
						}
					}
				}

				//装備欄が被っていなければセットする
				if (bSetCheckFlg == false)
				{
					iRotCount = 0;

					ItemGroupParent.transform.GetChild(returnLvCount).GetComponent<UI_LvUpItemSet>().SetItemInfo(tblItem[iId], enmId);
					returnLvCount++;

					if (returnLvCount == intSpaceCount)
					{
						break;
					}
				}
			}
			return returnIndex;
		}

		/// <summary>
		/// 装備欄に空きがあるかどうか
		/// </summary>
		/// <param name="lstEquipTbl">実際に装備してある武器orアイテム番号</param>
		/// <returns>空いている装備欄のindex。空きがなければ-1</returns>
		private int GetEquipSpace(int[] lstEquipTbl)
		{
			int iReturnSpace = -1;

			//装備欄が満杯じゃなかった場合 空いてる場所に入る可能性があり　＝　4未満になる可能性がある
			for (int x = 0; x < lstEquipTbl.Length; x++)
			{
				//空いている場所が確認できたら通す
				if (lstEquipTbl[x] == Common.NO_EQUIP_ID)
				{
					iReturnSpace = x;
					break;
				}
			}

			return iReturnSpace;
		}

		/// <summary>
		/// 取得した武器及びアイテムをシャッフルするための補助メソッド
		/// </summary>
		/// <param name="tblItem">装備テーブル</param>
		/// <param name="intSpaceCount">装備数</param>
		/// <param name="lstEquipTbl">装備欄テーブル</param>
		/// <param name="enmId">武器:0、それ以外:1 武器アイテム区別用</param>
		/// <returns>返ってきた結果</returns>
		private int ShuffleItem(DatabaseItem[] tblItem, int intSpaceCount, int[] lstEquipTbl
			,Database.ITEM_ATTRI enmId)
		{
			// With a free equip slot, any database item can be offered. With every slot full, only
			// items already equipped can be levelled, so the draw is limited to them.
			int iSpaceCount = GetEquipSpace(lstEquipTbl);

			int intDropFlg = -1;

			//装備欄が満杯じゃなかった場合 空いてる場所に入る可能性があり　＝　4未満になる可能性がある
			if (iSpaceCount != -1)
			{
				//装備数欄を正規化する
				intDropFlg = ItemSetChk(intSpaceCount, tblItem, enmId);

			}
			else//満杯だった場合
			{
				intDropFlg = ItemMaxSet(intSpaceCount, tblItem, lstEquipTbl, enmId);
			}

			return intDropFlg;
		}

		private void OnDisable()
		{
			// Restores normal play when the panel closes.
			Common.g_GameState = Common.GAME_STATE.GO;
		}

		private void OnEnable()
		{

			//ゲーム中はレベルアップ演出中
			Common.g_GameState = Common.GAME_STATE.LV_UP;

			// All four slots are hidden and their IDs cleared before drawing, so IDs left from a
			// previous level-up cannot block a draw as duplicates.
			for (int x = 0; x < ADD_ITEM_SPACE; x++)
			{
				ItemGroupParent.transform.GetChild(x).gameObject.SetActive(false);
				ItemGroupParent.transform.GetChild(x).GetComponent<UI_LvUpItemSet>().ResetItemSpaceInId();
			}

			//出現個数を100
			if ((Random.Range(0, 100)) < PasiveBuffAdd.BuffLuckUp(2))
			{
				// A roll of 0 to 99 below BuffLuckUp(2) shows 4 slots; if that returned 20, 4
				// slots would appear about one time in five.
				intSelectSpaceCount = ADD_ITEM_SPACE;
			}
			else
			{
				intSelectSpaceCount = INIT_ITEM_SPACE;
			}
			for(int x = 0; x < intSelectSpaceCount; x++)
            {
				ItemGroupParent.transform.GetChild(x).gameObject.SetActive(true);

			}
			Debug.Log("OnEnable確認>" + intSelectSpaceCount);

			//引くのがWeponかBuffか
			Database.ITEM_ATTRI enmWeponOrBuff = (Database.ITEM_ATTRI)Random.Range(0, 2);

			// The int overload of Random.Range above excludes its upper bound, so the cast value
			// comes from 0 or 1.
			int iDropFlg = -1;

			if (enmWeponOrBuff == Database.ITEM_ATTRI.WEPON)
			{

				iDropFlg = ShuffleItem(Database.WeponDatabase, intSelectSpaceCount, Common.equipWepon, Database.ITEM_ATTRI.WEPON);

				//処理の結果
				//処理が重なっていた、ビルド調整用の文
				if (iDropFlg != -1)
				{
					// Hides the slots from the first unfilled one onward and lowers the count, so
					// the cursor cannot reach them.
					for(int j = iDropFlg; j < intSelectSpaceCount; j++)
					{
						ItemGroupParent.transform.GetChild(j).gameObject.SetActive(false);
					}
					intSelectSpaceCount = iDropFlg;
					
				}
			}
			else if(enmWeponOrBuff == Database.ITEM_ATTRI.BUFF)
			{
				iDropFlg = ShuffleItem(Database.BuffDatabase, intSelectSpaceCount, Common.equipBuff, Database.ITEM_ATTRI.BUFF);

				//処理の結果
				//処理が重なっていた、ビルド調整用の文
				if (iDropFlg != -1)
				{
					for (int j = iDropFlg; j < intSelectSpaceCount; j++)
					{
						ItemGroupParent.transform.GetChild(j).gameObject.SetActive(false);
					}
					intSelectSpaceCount = iDropFlg;

				}
			}
		}

		// Start is called before the first frame update
		void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

		public int GetBlankSpace
		{
			get { return intSelectSpaceCount; }
		}
	}
}
