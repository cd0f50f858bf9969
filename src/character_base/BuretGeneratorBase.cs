/*
 * Base component for projectile spawners: it forwards Unity's Awake, Start and Update to empty
 * virtual hooks, and it holds default values for the target tag, speed, attack power and a shot
 * interval counted in frames. The creator component is assigned in the Inspector.
 */
using Assets.script.AttackObj;
using UnityEngine;

namespace Assets.script.character_base
{
    /// <summary>
    /// 弾生成ベースクラス
    /// </summary>
    public class BuretGeneratorBase : MonoBehaviour
    {
        /// <summary>目標タグ名</summary>
        protected string strTargetTag = "";
        /// <summary>移動速度</summary>
        protected float fMoveSpeed = 1f;
        /// <summary>攻撃力</summary>
        protected int intAttackPow = 1;
        /// <summary>弾生成　1f(フレーム)毎に (60)が1秒</summary>
        protected int intShootDelay = 360;

        [Tooltip("アタックオブジェクトクリエーターにアタッチ")]
        [SerializeField] protected AttackObjCreater insAttackCreater;



        /// <summary>
        /// Subclasses override these hooks instead of declaring Unity messages.
        /// </summary>
        protected virtual void AwakeProc() { }
        protected virtual void StartProc() { }
        protected virtual void UpdateProc() { }



        private void Awake()
        {
            AwakeProc();
        }

        private void Start()
        {
            StartProc();
        }

        private void Update()
        {
            UpdateProc();
        }
    }
}
