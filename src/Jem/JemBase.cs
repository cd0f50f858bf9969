using UnityEngine;

namespace Assets.script.Jem
{
    /// <summary>
    /// 霊宝シミュレータの中継基底クラス
    /// </summary>
    public class JemBase : MonoBehaviour
    {
        /// <summary>
        /// Meaning depends on the subclass: a percentage for recovery, a damage value for attack.
        /// </summary>
        protected int intPoint;//マナ割合数値 or ダメージ数値(プレイヤーの魔力をポイントにする)
        protected Animator insAnimator;//エフェクトのアニメーター
        protected Transform tranPlayer;
        protected Assets.script.Player_Character.Player insPlayer;
        protected Assets.script.Audio.AudioMake insAudioMake;

        /// <summary>
        /// 再生成したときの処理
        /// </summary>
        private void Awake()
        {
            // Needs a scene object named "Player" with a Player component; the lookup runs in
            // Awake, before AwakeProc, so subclasses can use it there.
            tranPlayer = GameObject.Find("Player").transform;
            insPlayer = tranPlayer.GetComponent<Assets.script.Player_Character.Player>();
            AwakeProc();
        }

        // Start is called before the first frame update
        void Start()
        {
            // The audio helper is fetched in Start, so it is not yet set during AwakeProc.
            insAudioMake = Camera.main.GetComponent<Assets.script.Audio.AudioMake>();
            StartProc();
        }

        // Update is called once per frame
        void Update()
        {
            UpdateProc();
        }


        protected virtual void AwakeProc()
        {

        }

        /// <summary>
        /// 開始時のプロセス
        /// </summary>
        protected virtual void StartProc()
        {

        }

        /// <summary>
        /// 毎フレームの更新プロセス
        /// </summary>
        protected virtual void UpdateProc()
        {

        }
    }
}
