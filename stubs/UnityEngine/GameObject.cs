// Unity（ホスト）の代役: GameObject。コンポーネント、SetActive（OnEnable/OnDisable）、タグ、Find、SendMessage。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string sceneOwner;          // ルートだけが持つシーン名（null はプレハブ資産）
        bool isActiveSelf;

        /// <summary>ホストが作るシーンのオブジェクト（読み込み中のシーン、なければアクティブシーンに入る）</summary>
        public GameObject(string name) : this(name, PlayerLoop.SceneForNewObject, true) { }

        internal GameObject(string name, string scene, bool active)
        {
            this.name = name;
            sceneOwner = scene;
            isActiveSelf = active;
            components.Add(new Transform { gameObjectOwner = this });
            PlayerLoop.Register(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => isActiveSelf;
        public bool activeInHierarchy => !isDestroyed && isActiveSelf && sceneName != null
            && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        internal string sceneName => transform.parentTransform == null ? sceneOwner : transform.parentTransform.gameObject.sceneName;

        public void SetActive(bool value)
        {
            if (isActiveSelf == value) return;
            var lstBefore = Subtree().Select(o => o.activeInHierarchy).ToList();
            isActiveSelf = value;
            int i = 0;
            foreach (GameObject obj in Subtree().ToList())
            {
                bool was = lstBefore[i++];
                if (was == obj.activeInHierarchy) continue;
                if (was) obj.Deactivated(); else PlayerLoop.Activate(obj, false, true);
            }
        }

        void Deactivated()
        {
            // Unity と同じく、アニメーターは非アクティブになると最初のステートへ戻る
            foreach (Animator anim in components.OfType<Animator>()) anim.Rewind();
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                PlayerLoop.StopCoroutines(mb);
                if (mb.isAwake && mb.enabled) mb.Send("OnDisable");
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject o in child.gameObject.Subtree()) yield return o;
        }

        public T AddComponent<T>() where T : Component => (T)AttachNew(typeof(T));

        internal Component AttachNew(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectOwner = this;
            if (c is RectTransform rect)
            {
                // RectTransform は Transform と入れ替わる
                Transform old = transform;
                rect.parentTransform = old.parentTransform;
                rect.children.AddRange(old.children);
                rect.children.ForEach(child => child.parentTransform = rect);
                if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
                rect.localPosition = old.localPosition;
                rect.localRotation = old.localRotation;
                rect.localScale = old.localScale;
                components[0] = rect;
                return rect;
            }
            components.Add(c);
            if (c is MonoBehaviour mb) PlayerLoop.Register(mb);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.isDestroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.isDestroyed).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Subtree().Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();

        /// <summary>名前で探す（アクティブなものだけ）。"親/子" の形はその道筋で探す</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject obj in PlayerLoop.AllObjects())
            {
                if (!obj.activeInHierarchy || obj.name != path[^1]) continue;
                Transform t = obj.transform;
                int i = path.Length - 1;
                while (i > 0 && t.parentTransform != null && t.parentTransform.name == path[i - 1]) { t = t.parentTransform; i--; }
                if (i == 0 && (!name.StartsWith("/") || t.parentTransform == null)) return obj;
            }
            return null;
        }

        /// <summary>
        /// An unknown tag gives an empty array in this stub, whereas Unity throws a UnityException
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            PlayerLoop.AllObjects().Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        /// <summary>この GameObject のスクリプトすべてに、名前のメソッドを呼ぶ（エンジンが当たり判定を届けるのもこれ）</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = MonoBehaviour.FindMessage(mb.GetType(), methodName);
                // A script without the method is skipped silently here, whereas Unity's default
                // SendMessage logs an error when no component receives the message.
                if (m == null) continue;
                object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
                try { m.Invoke(mb, args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
    }
}
