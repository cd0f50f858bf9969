using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    /// <summary>
    /// Base for anything the level-up cursor can confirm; subclasses override SelectProc.
    /// </summary>
    public class UI_LvUpItemBase : MonoBehaviour
    {
		[SerializeField][Tooltip("対象オブジェクト")]
		protected GameObject objTarget = null;

		// Start is called before the first frame update
		void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

		public void SelectButton() 
		{
			SelectProc();
		}

		/// <summary>
		/// 選択されたときの処理 派生クラスで実装する
		/// </summary>
		protected virtual void SelectProc()
		{}
	}
}
