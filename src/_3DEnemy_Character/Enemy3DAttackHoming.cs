/*
 * Aims an enemy bullet once, when it starts: StartProc takes the position of the object named
 * PlayerParent, jitters it slightly in X and Y, and stores the unit direction toward it.
 * UpdateProc then moves the bullet in world space along that fixed direction, so it does not
 * follow the player afterward.
 */
using UnityEngine;

namespace Assets.script._3DEnemy_Character
{
    /// <summary>
    /// ホーミング弾
    /// </summary>
    public class Enemy3DAttackHoming : Enemy3DAttack
    {
        Vector3 vec3Diretion;   //　方向

        /// <summary>
        /// スタート時に方向を決定
        /// </summary>
        protected override void StartProc()
        {
            base.StartProc();
            Vector3 vec3ToPlayer = GameObject.Find("PlayerParent").transform.position;
            //種が大きいのでずらす
            vec3ToPlayer.y += Random.Range(-0.05f, 0.05f);
            vec3ToPlayer.x += Random.Range(-0.05f, 0.05f);

            // Normalizing keeps the speed at fShootSpeed units per second whatever the distance;
            // if the bullet starts exactly on the target point, the vector is zero and the bullet
            // stays still.
            vec3Diretion = (vec3ToPlayer - transform.position).normalized;
        }

        /// <summary>
        /// ターゲットの方向へ飛ぶ
        /// </summary>
        protected override void UpdateProc()
        {
            transform.position += vec3Diretion * fShootSpeed * Time.deltaTime;
        }
    }
}
