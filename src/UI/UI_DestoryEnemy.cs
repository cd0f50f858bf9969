using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    /// <summary>
    /// Shows the defeated-enemy count, refreshed every frame.
    /// </summary>
    public class UI_DestoryEnemy : MonoBehaviour
    {
		//テキストコンポーネントを格納する
		private Text txtDestoryEnemy = default;

		// Start is called before the first frame update
		void Start()
        {
			txtDestoryEnemy = GetComponent<Text>();
        }

        // Update is called once per frame
        void Update()
        {
			txtDestoryEnemy.text = Common.EnemyDestoroyCount.ToString();
		}
	}
}
