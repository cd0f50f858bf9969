/*
 * Fires a projectile that picks the nearest object tagged Enemy within fSearchRadius, once at
 * setup. Each frame it turns toward that target, then moves along its local up axis at a fixed
 * height. Without a target it keeps flying straight along that axis. A hit damages the struck
 * object, lowers Common.BurretActiveCount and deactivates the projectile.
 */
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.AttackObj
{
    /// <summary>
    /// ホーミングの攻撃処理
    /// </summary>
    public class HomingAtt : AttackObjBase
    {
        /// <summary>
        /// 索敵する範囲
        /// </summary>
        private float fSearchRadius = 50;

        /// <summary>
        /// 回転スピード
        /// </summary>
        private float fRotateSpeed = 500;

        private float fMoveSpeed = 5;

        private Transform EnemyParent;

        private const string ENEMY_TAG = "Enemy";

        private Transform trnTarget;

        //ホーミング挙動ム
        private void MoveAttack()
        {


            var eulerAngle = transform.rotation.eulerAngles;

            float posY = transform.position.y;




            if (trnTarget != null)
            {
                //エネミーへの向きを算出。x軸とy軸。
                var dir = (trnTarget.position - transform.position).normalized;
                // Atan2 on the XZ direction gives the heading in degrees, measured from +X toward
                // +Z. For example, a target lying straight along +Z gives 90, which is written
                // into the Z rotation below.
                float angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;

                //求めた角度取得
                Quaternion rot = Quaternion.Euler(eulerAngle.x, 0, angle);
                // The turn is capped at fRotateSpeed degrees per second. At the default 500 and 60
                // fps that is about 8.3 degrees per frame, so the path curves instead of snapping
                // toward the target.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, rot, fRotateSpeed * Time.deltaTime);

                Vector3 vec3RenewPos = transform.position;

                vec3RenewPos += transform.up * fMoveSpeed * Time.deltaTime;
                // Y is restored to the value saved before the move, so the projectile stays in its
                // horizontal plane.
                vec3RenewPos = new Vector3(vec3RenewPos.x, posY, vec3RenewPos.z);
                transform.position = vec3RenewPos;
            }
            else
            {
                Vector3 vec3RenewPos = transform.position;

                vec3RenewPos += transform.up * fMoveSpeed * Time.deltaTime;
                vec3RenewPos = new Vector3(vec3RenewPos.x, posY, vec3RenewPos.z);
                transform.position = vec3RenewPos;
            }
        }

        //ホーミング設定
        public void SetHoming(int intAttackPow,float fSetMoveSpeed,float fRotSpeed)
        {
            // The target is chosen only here. If that enemy is later destroyed, the Transform
            // compares equal to null and MoveAttack falls back to straight flight.
            trnTarget = TargetLock(transform.position);
            intAttackPoint = PasiveBuffAdd.BuffAttackUp(intAttackPow);
            fMoveSpeed = PasiveBuffAdd.BuffShotSpeedUp(fSetMoveSpeed);
            fRotateSpeed = fRotSpeed;
        }

        //敵との距離と距離によって変化
        private Transform TargetLock(Vector3 vec3MyPos)
        {

            GameObject[] enemys = GameObject.FindGameObjectsWithTag(ENEMY_TAG);
            Transform result = null;

            //初期値υ∞大きな数字
            float min = Mathf.Infinity;


            foreach (GameObject enemy in enemys)
            {
                //索敵範囲内で一番近い敵にロックオン
                float dis = Vector3.Distance(vec3MyPos, enemy.transform.position);
                // The strict less-than keeps the first of several equally near enemies. Enemies
                // beyond fSearchRadius (50 by default) are ignored, so the result stays null when
                // none is close enough.
                if (dis < min && dis <= fSearchRadius)
                {
                    min = dis;
                    result = enemy.transform;
                }
            }
            return result;
        }

        protected override void HitProc(Collider other)
        {
            base.HitProc(other);
            //回転攻撃最大数減らす
            Common.BurretActiveCount--;

            other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);

            //非表示にする
            gameObject.SetActive(false);

            
        }

        protected override void OnEnableProc()
        {
            base.OnEnableProc();
        }

        protected override void UpdateProc()
        {
            base.UpdateProc();

            //ホーミング移動処理
            MoveAttack();
      


        }

        protected override void AwakeProc()
        {
            base.AwakeProc();
            // This requires an active object named EnemysPool in the scene; its transform becomes
            // tranOrgParent.
            tranOrgParent = GameObject.Find("EnemysPool").transform;
        }
    }
}
