/*
 * Strikes lightning. SetThander sets the damage and moves the object over a random enemy within 15
 * units of the player on the XZ plane, or over the player when none is in range. It then starts
 * AnimeEndWait, which deactivates the object after its layer-0 animation. The object keeps its own
 * height. Enable and disable raise and lower Common.BurretActiveCount, and a hit damages the
 * struck object's CharacterAnimetion.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.AttackObj
{
    /// <summary>
    /// 雷魔法
    /// </summary>
    public class ThanderAtt : AttackObjBase
    {
        Animator insAnim;

        /// <summary>
        /// 対象までの距離
        /// </summary>
        private const float TARGET_DISTANCE = 15;

        private const string ENEMY_TAG = "Enemy";

        Transform tranPlayer;


        /// <summary>
        /// 雷を落とすターゲット
        /// </summary>
        /// <returns></returns>
        private Transform TargetSelect()
        {
            GameObject[] vobjEnemys = GameObject.FindGameObjectsWithTag(ENEMY_TAG);

            //リスト配列
            List<Transform> transEnemyPosList = new List<Transform>();

            //ターゲットとなる場所
            Transform transTargetPos = null;

            //1以上ならtrue
            if (vobjEnemys.Length != 0)
            {
                //プレイヤーポジション
                Vector2 vecTargetPos = new Vector2(tranPlayer.position.x, tranPlayer.position.z);

                //敵の位置のyを0に固定してプレイヤーとの距離15以内を格納する
                foreach (GameObject objEnemy in vobjEnemys)
                {
                    // Dropping Y means height differences are ignored. For example, an enemy 9
                    // along X and 12 along Z is exactly 15 away and still qualifies, because the
                    // test uses less-than-or-equal.
                    Vector2 vecTrnPos = new Vector2(objEnemy.transform.position.x, objEnemy.transform.position.z);
                    //円の範囲15
                    if (Vector2.Distance(vecTargetPos, vecTrnPos) <= TARGET_DISTANCE)
                    {
                        //リスト配列に入れる
                        transEnemyPosList.Add(objEnemy.transform);
                    }
                }
            }

            //リスト配列に一つでも値が入ってたら実行
            if (transEnemyPosList.Count != 0)
            {
                //リスト配列の大きさ0～最大値-1
                int randNum = Random.Range(0, transEnemyPosList.Count);
                // Integer Random.Range excludes its maximum, so the index runs from 0 to Count-1
                // and every enemy in range is equally likely.
                transTargetPos = transEnemyPosList[randNum];
            }
            //敵がいなかったらplayer位置に雷を落とす
            else
            {
                // Falling back to the player means the method returns tranPlayer whenever no enemy
                // is in range.
                transTargetPos = tranPlayer;
            }

            return transTargetPos;
        }

        private IEnumerator AnimeEndWait()
        {
            // The less-than-or-equal test keeps waiting until normalizedTime passes 1, just after
            // the first play ends.
            while (insAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1)
            {
                yield return null;
            }
            gameObject.SetActive(false);
        }

        protected override void HitProc(Collider other)
        {
            base.HitProc(other);

            other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);
        }

        protected override void AwakeProc()
        {
            base.AwakeProc();

            insAnim = GetComponent<Animator>();

            // This requires an active object named Player in the scene.
            tranPlayer = GameObject.Find("Player").transform;
        }

        protected override void OnEnableProc()
        {
            base.OnEnableProc();

            Common.BurretActiveCount++;
        }

        protected override void OnDisableProc()
        {
            base.OnDisableProc();

            Common.BurretActiveCount--;
        }

        public void SetThander(int intPower )
        {
            
            intAttackPoint = PasiveBuffAdd.BuffAttackUp(intPower);

            Vector3 vecTargetPos = TargetSelect().position;
            // Only X and Z come from the target, so the strike keeps the height the prefab was
            // placed at.
            transform.position = new Vector3(vecTargetPos.x, transform.position.y, vecTargetPos.z);
            StartCoroutine(AnimeEndWait());
        }
    }
}
