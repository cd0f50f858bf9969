/*
 * Start shows this object once ProgressSamonStage is at least 1 and hides it otherwise, checking
 * only once.
 */
using UnityEngine;
/// <summary>
/// 召喚獣図鑑の表示管理クラス
/// </summary>
namespace Assets.script.Samon{
    public class UI_SamonEnable : MonoBehaviour{

        void Start(){
            if(Common.ProgressSamonStage>=1){
                transform.gameObject.SetActive(true);
            }else{
                transform.gameObject.SetActive(false);
            }
        }
        void Update(){
        }
    }
}
