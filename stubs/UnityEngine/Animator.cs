// Unity（ホスト）の代役: Animator。アニメーションは描かない。パラメーターと再生中のステートを記録し、
// 有効な間は毎フレーム normalizedTime を進める（ステート 1 本 = 1 秒）。Play か SetTrigger でステートが替わり 0 に戻る。
// オブジェクトが非アクティブになると最初のステートに戻る。
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(string state, float time)
        {
            shortNameHash = Animator.StringToHash(state);
            normalizedTime = time;
        }
        public int shortNameHash { get; }
        public float normalizedTime { get; }
    }

    public enum AnimatorUpdateMode { Normal, UnscaledTime = 2 }

    public class Animator : Behaviour
    {
        internal static readonly List<Animator> lstAll = new List<Animator>();

        /// <summary>UnscaledTime なら timeScale に関係なく進む（ポーズ中に開く UI のアニメーター）。プレハブが設定する</summary>
        public AnimatorUpdateMode updateMode { get; set; }
        readonly Dictionary<string, object> dicParams = new Dictionary<string, object>();
        string strState = "Entry";
        float fTime;

        public Animator() => lstAll.Add(this);

        public float speed { get; set; } = 1f;
        /// <summary>今のステート名（ホストが読む）</summary>
        public string stateName => strState;

        /// <summary>
        /// Uses string.GetHashCode, which on .NET varies from one process to the next, unlike
        /// Unity's fixed hash, so a hash is only meaningful within one run.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(strState, fTime);

        public void Play(string stateName) => Play(stateName, 0, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            strState = stateName;
            fTime = normalizedTime;
        }
        /// <summary>
        /// Only resets the time and keeps the current state name, whereas Unity switches to the
        /// state with that hash.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) => fTime = normalizedTime;

        public void SetTrigger(string name)
        {
            dicParams[name] = true;
            Play(name);
        }
        public void ResetTrigger(string name) => dicParams[name] = false;
        public void SetBool(string name, bool value) => dicParams[name] = value;
        public bool GetBool(string name) => dicParams.TryGetValue(name, out object v) && (bool)v;
        public void SetInteger(string name, int value) => dicParams[name] = value;

        internal void Rewind()
        {
            dicParams.Clear();
            strState = "Entry";
            fTime = 0;
        }

        /// <summary>プレイヤーループから毎フレーム</summary>
        internal static void Tick()
        {
            lstAll.RemoveAll(a => a.isDestroyed);
            foreach (Animator anim in lstAll)
            {
                if (anim.gameObjectOwner == null || !anim.isActiveAndEnabled) continue;
                anim.fTime += (anim.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * anim.speed;
            }
        }
    }
}
