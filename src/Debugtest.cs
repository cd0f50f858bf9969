/*
 * Debug helpers. Start sets the target frame rate to 60. AddMoneyUp sets the shop money to 99999.
 * MagnetTest turns AllMagnet on for four frames of GO state and then off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.script.Shop;


namespace Assets.script
{
    public class Debugtest : MonoBehaviour
    {

        public static bool isConstBoss = false;           //デバッグ用固定ボスです。
        // Start is called before the first frame update
        void Start()
        {

            //フレームレートを60にあわせる。
            Application.targetFrameRate = 60;
        }

        // Update is called once per frame
        void Update()
        {

        }
        IEnumerator MagnetTest()
        {
            Common.AllMagnet = true;
            // Because this uses WaitTime, paused frames do not count toward the four.
            yield return Common.WaitTime(4);
            Common.AllMagnet = false;
        }

        public static void ConstStageClear()
        {
        
        }

        public static void ConstBossSet()
        {
        
        }

        public static void H_InputTest()
        {
            float sign = Mathf.Sign(Input.GetAxisRaw("Horizontal"));

            if (sign != -1 && sign != 0 && sign != 1)
            {
                Debug.Log("小数が出てる！: " + sign);
            }
        }

        public static void AddMoneyUp()
        {
            ShopCommon.ShopMoney = 99999;
        }
    }
}
