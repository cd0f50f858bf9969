/*
 * Flies an enemy bullet along its own forward axis at fShootSpeed per second and destroys it once
 * no camera renders it. Subclasses change the motion through StartProc and UpdateProc. The spawner
 * writes the damage through SetPow, and the player reads it back through GetPow.
 */
using UnityEngine;
using Assets.script.Shop;

namespace Assets.script._3DEnemy_Character
{
    /// <summary>
    /// 弾丸
    /// (エネミー専用処理)
    /// </summary>
    public class Enemy3DAttack : MonoBehaviour
    {
        [SerializeField, Tooltip("弾速度")]
        protected float fShootSpeed = 10f;
        /// <summary>
        /// Not serialized, so it stays 1 unless the spawning code assigns SetPow;
        /// Enemy3D_base.MakeShootFire copies the enemy's attack point here.
        /// </summary>
        [Tooltip("火力")]
        int intPow = 1;

        /// <summary>
        /// 画面外に出た場合
        /// </summary>
        void OnBecameInvisible()
        {
            Destroy(transform.gameObject);
        }

        void Start() { StartProc(); }
        void Update() { UpdateProc(); }
        //完全コントロールするので上書きしない
        private void OnTriggerEnter(Collider other) { }

        //=========================
        // サブクラス使用可関数
        //=========================
        protected virtual void StartProc() { }
        protected virtual void UpdateProc()
        {
            // 飛ばして行く
            transform.localPosition += transform.forward * fShootSpeed * Time.deltaTime;
        }

        /// <summary>
        /// ダメージ値セット
        /// </summary>
        public int SetPow
        {
            set { intPow = value; }
        }

        /// <summary>
        /// ダメージ値受け渡し
        /// </summary>
        public int GetPow
        {
            get { return intPow; }
        }
    }
}
