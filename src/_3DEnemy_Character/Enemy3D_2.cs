/*
 * Moves an enemy by Lerp from where it is first seen to a point 8.5 to the side and 7.2 down, and
 * fires once there. It then Lerps back toward the start while decreasing z, and sets isDelOk once
 * it is back.
 */
using Assets.script._3DPlayer_Character;
using UnityEngine;
namespace Assets.script._3DEnemy_Character
{
    /// <summary>
    /// 横左開始　差分２だけ移動して射出して終わる
    /// </summary>
    public class Enemy3D_2 : Enemy3D_base
    {
        //ターゲット座標
        protected Vector3 vec3InInitPos;
        protected Vector3 vec3TargetPos;

        //移動速度
        [SerializeField]
        [Tooltip("移動速度X")]
        protected float fMoveSpdX = 0.05f;
        [SerializeField]
        [Tooltip("移動速度Y")]
        protected float fMoveSpdY = 0.05f;
        [SerializeField]
        [Tooltip("停止オフセット")]
        protected float fStopOffSet = 8.5f;

        //追加初期・モデルの向き
        protected override void RenderInAddProc()
        {
            base.RenderInAddProc();
            // The start point is captured when the enemy first appears on screen, and a flipped
            // sprite puts the target to the left instead of the right.
            vec3InInitPos = transform.localPosition;
            //右開始のときは「－」
            if (sprRend.flipX)
            {
                vec3TargetPos.x = vec3InInitPos.x - fStopOffSet;
            }
            else
            {
                vec3TargetPos.x = vec3InInitPos.x + fStopOffSet;
            }
            vec3TargetPos.y = vec3InInitPos.y - 7.2f;
        }

        //移動パターン
        protected override void MovePattern1()
        {
            base.MovePattern1();
            Vector3 vec3Pos = transform.localPosition;
            // Lerp moves a fixed fraction per call: with 0.05 the gap shrinks by 5% each frame, so
            // an 8.5 gap falls under 0.1 after about 87 calls, however long those frames take.
            vec3Pos.x = Mathf.Lerp(vec3Pos.x, vec3TargetPos.x, fMoveSpdX);
            vec3Pos.y = Mathf.Lerp(vec3Pos.y, vec3TargetPos.y, fMoveSpdY);

            //規定値より奥にいける
            if (ApproachLimit(1f))
            {
                //ここで共通移動をやめる
                isCommonMove = false;

            }
            // Both axes must be within 0.1. With the default offsets the x gap is larger, so it
            // decides when the shot is fired.
            if (vec3Pos.x < vec3TargetPos.x + 0.1f &&
                vec3Pos.x > vec3TargetPos.x - 0.1f &&
                vec3Pos.y < vec3TargetPos.y + 0.1f &&
                vec3Pos.y > vec3TargetPos.y - 0.1f)
            {
                //発射して戻る
                MakeShootFire(-0.2f);
                enmMovePtn = ENEMY_MOVE_PATTEN.PATTEN_2;
            }

            transform.localPosition = vec3Pos;

        }
        //移動パターン
        protected override void MovePattern2()
        {
            base.MovePattern2();

            Vector3 vec3Pos = transform.localPosition;
            vec3Pos.x = Mathf.Lerp(vec3Pos.x,vec3InInitPos.x,fMoveSpdX);
            vec3Pos.y = Mathf.Lerp(vec3Pos.y, vec3InInitPos.y, fMoveSpdY);
            // Unlike pattern 1, z also changes here, by fSpeed per second.
            vec3Pos.z -= fSpeed * Time.deltaTime;


            //指定座標にきたら
            if (vec3Pos.x < vec3InInitPos.x + 0.001f &&
                vec3Pos.x > vec3InInitPos.x - 0.001f &&
                vec3Pos.y < vec3InInitPos.y + 0.001f &&
                vec3Pos.y > vec3InInitPos.y - 0.001f)
            {
                // The 0.001 window is reached about 90 calls after arriving within 0.1, at 5% per
                // call.
                isDelOk = true;
            }

            transform.localPosition = vec3Pos;

        }
    }
}
