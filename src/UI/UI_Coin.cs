using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    /// <summary>
    /// Shows the current coin count, refreshed every frame.
    /// </summary>
    public class UI_Coin : MonoBehaviour
    {
        //所持コイン量表示テキスト
		private Text txtCoin = default;

        // Start is called before the first frame update
        void Start()
        {
			txtCoin = transform.GetComponent<Text>();
        }

        // Update is called once per frame
        void Update()
        {
			txtCoin.text = Common.Coins.ToString();
        }
    }
}
