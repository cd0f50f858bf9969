using UnityEngine;

namespace Assets.script.CharacterSprite
{
    //どこかから飛んでくる奴はカメラの前に居るとカメラ起点で動こうとするので
    //動きによってシステムでとってる回転をとる
    public class ShootSpriteSetRot : ShootSpriteCameraFoword
    {
        //見えなくなっても消さない
        protected override void OnBecameInvisibleProc()
        {
          
        }

    }
}
