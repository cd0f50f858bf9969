using UnityEngine;
using UnityEngine.UI;
namespace Assets.script.UI
{
    /// <summary>
    /// Displays shop money, refreshed every frame.
    /// </summary>
    public class UI_ShopMoney : MonoBehaviour
    {
        private Text txtMoney;
        // Use this for initialization
        void Start()
        {
            txtMoney = transform.GetComponent<Text>();
        }

        // Update is called once per frame
        void Update()
        {
            txtMoney.text = Shop.ShopCommon.ShopMoney.ToString();
        }
    }

}
