/*
 * Spawns a barrier as a child of the player, with timings set by the barrier item level. Each
 * frame UpdateProc reads that level from ItemLv before the base class applies the matching
 * LvNSetting, which sets intDelayTime and intExistTime. LoopInstance then gets a barrier object
 * from insAttackCreater, activates it under this transform and passes it the existence time. Level
 * 1 starts with a delay of 600 and an existence time of 120. Higher levels raise the existence
 * time up to 300 and lower the delay to 540 at level 4 and 480 at level 9.
 */
using System.Collections;
using UnityEngine;
using Assets.script.AttackObj;
/// <summary>
/// バリアクラス
/// </summary>
namespace Assets.script.Player_Character{
    public class PlayerBarriaGeneretor : PlayerCreaterBase{
        private const int INIT_EXIST_TIME = 120;
        private int intExistTime = INIT_EXIST_TIME;
        private const int INIT_DELAY_TIME = 600;

        /// <summary>
        /// Each setting calls its base first and then sets only the value that changes at that
        /// level.
        /// </summary>
        protected override void Lv9Setting(){
            base.Lv9Setting();
            intDelayTime = 480;
        }
        protected override void Lv8Setting(){
            base.Lv8Setting();
            intExistTime = 300;
        }
        protected override void Lv7Setting(){
            base.Lv7Setting();
            intExistTime = 270;
        }
        protected override void Lv6Setting(){
            base.Lv6Setting();
            intExistTime = 240;
        }
        protected override void Lv5Setting(){
            base.Lv5Setting();
            intExistTime = 210;
        }
        protected override void Lv4Setting(){
            base.Lv4Setting();
            intDelayTime = 540;
        }
        protected override void Lv3Setting(){
            base.Lv3Setting(); 
            intExistTime = 180;
        }
        protected override void Lv2Setting(){
            base.Lv2Setting();
            intExistTime = 150;
        }

        protected override void Lv1Setting()
        {
            base.Lv1Setting();
            intDelayTime = INIT_DELAY_TIME;
            intExistTime = INIT_EXIST_TIME;
        }

        protected override IEnumerator LoopInstance(){
            GameObject objGenelate = insAttackCreater.BariaTransfer();
            // A null result means no barrier object was handed out, so nothing spawns on this
            // pass.
            if(objGenelate!=null){
                objGenelate.SetActive(true);
                //プレイヤーテンプレイヤーフレーム配置用インスタンス生成
                objGenelate.transform.SetParent(transform);
                //バリアオブジェクトセット（第一引数：生成座標　第二引数：存在時間）
                objGenelate.transform.GetComponent<BariaAtt>().SetBaria(intExistTime);
            }
            yield return null;
        }
        protected override void UpdateProc(){
            // IMOTAL_ITEM is the barrier level; it is read every frame before the
            // base applies level settings.
            intNowLv = ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.IMOTAL_ITEM];
            base.UpdateProc();
        }
    }
}
