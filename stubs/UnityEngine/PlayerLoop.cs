// Unity（ホスト）の代役: プレイヤーループ。ホスト（テスト、example）が Frame() で 1 フレームずつ進める。
// 1 フレーム = Awake/OnEnable（未実行のもの）→ Start → Update → コルーチン → Invoke → LateUpdate → 破棄 → シーン読み込み。
// 時間は 1/60 秒固定、deltaTime は Time.timeScale 倍。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int lastStepFrame;
        internal bool isDone;
    }

    public static class PlayerLoop
    {
        public const float FRAME_TIME = 1f / 60f;

        static readonly List<GameObject> lstObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> lstBehaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> lstCoroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> lstInvokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> lstDestroy = new List<Object>();
        static readonly List<(string scene, LoadSceneMode mode, bool unload)> lstSceneOps = new List<(string, LoadSceneMode, bool)>();
        static readonly List<string> lstLoadedScenes = new List<string>();
        static string strActiveScene = "";
        static string strBuildingScene;

        internal static float time, unscaledTime;
        internal static int frameCount;

        /// <summary>すべてを捨て、指定のシーンだけが読み込まれた状態にする（ホストの起動）</summary>
        public static void Reset(string sceneName)
        {
            foreach (GameObject obj in lstObjects.ToList()) DestroyNow(obj);
            lstObjects.Clear();
            lstBehaviours.Clear();
            lstCoroutines.Clear();
            lstInvokes.Clear();
            lstDestroy.Clear();
            lstSceneOps.Clear();
            lstLoadedScenes.Clear();
            lstLoadedScenes.Add(sceneName);
            strActiveScene = sceneName;
            strBuildingScene = null;
            time = unscaledTime = 0;
            frameCount = 0;
            Time.timeScale = 1;
            Input.Reset();
            Resources.Clear();
            Application.isQuit = false;
        }

        /// <summary>シーンに属さないプレハブ資産（Resources やシリアライズされたプレハブ参照にあたる）を作る</summary>
        public static GameObject Prefab(string name) => new GameObject(name, null, true);

        /// <summary>1 フレーム進める</summary>
        public static void Frame()
        {
            frameCount++;
            unscaledTime += FRAME_TIME;
            time += Time.deltaTime;

            foreach (MonoBehaviour mb in lstBehaviours.Where(b => !b.isAwake).ToList())
            {
                if (!mb.isAwake && !mb.isDestroyed && mb.gameObject.activeInHierarchy) Activate(mb.gameObject, false, false);
            }
            foreach (MonoBehaviour mb in lstBehaviours.Where(b => !b.isStarted).ToList())
            {
                if (!mb.isStarted && mb.isAwake && mb.isActiveAndEnabled && !mb.isDestroyed)
                {
                    mb.isStarted = true;
                    mb.Send("Start");
                }
            }
            Call("Update");
            // FixedUpdate runs exactly once per frame, after Update. Unity runs it before Update,
            // zero or more times per frame, on its fixed timestep.
            Call("FixedUpdate");
            foreach (Coroutine co in lstCoroutines.ToList())
            {
                if (!co.isDone && co.lastStepFrame != frameCount) Step(co);
            }
            lstCoroutines.RemoveAll(c => c.isDone);
            foreach (var inv in lstInvokes.ToList())
            {
                if (inv.due > time || !lstInvokes.Remove(inv) || inv.owner.isDestroyed) continue;
                MonoBehaviour.FindMessage(inv.owner.GetType(), inv.method).Invoke(inv.owner, null);
            }
            Animator.Tick();
            Call("LateUpdate");
            foreach (Object o in lstDestroy.ToList()) DestroyNow(o);
            lstDestroy.Clear();
            Input.EndFrame();
            RunSceneOps();
        }

        /// <summary>n フレーム進める</summary>
        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>条件が成り立つまで進める（最大フレーム数まで）。成り立てば true</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 6000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in lstBehaviours.ToList())
            {
                if (mb.isStarted && !mb.isDestroyed && mb.isActiveAndEnabled) mb.Send(message);
            }
        }

        internal static void Register(GameObject obj) => lstObjects.Add(obj);
        internal static void Register(MonoBehaviour mb) => lstBehaviours.Add(mb);
        internal static IEnumerable<GameObject> AllObjects() => lstObjects.Where(o => !o.isDestroyed);

        internal static string SceneForNewObject => strBuildingScene ?? strActiveScene;
        internal static string ActiveScene => strActiveScene;

        /// <summary>
        /// まだ起きていないスクリプトに Awake と OnEnable を送る。becameActive（オブジェクトがアクティブになった）なら
        /// 起きているスクリプトにも OnEnable を送る
        /// </summary>
        internal static void Activate(GameObject root, bool subtree, bool becameActive)
        {
            foreach (GameObject obj in subtree ? root.Subtree().ToList() : new List<GameObject> { root })
            {
                foreach (MonoBehaviour mb in obj.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!obj.activeInHierarchy || mb.isDestroyed) break;
                    if (!mb.isAwake)
                    {
                        mb.isAwake = true;
                        mb.Send("Awake");
                    }
                    else if (!becameActive) continue;
                    if (mb.enabled && obj.activeInHierarchy) mb.Send("OnEnable");
                }
            }
        }

        internal static void DestroyLater(Object obj)
        {
            if (obj != null && !lstDestroy.Contains(obj)) lstDestroy.Add(obj);
        }

        static void DestroyNow(Object target)
        {
            if (target is Component c && !(target is Transform))
            {
                if (c.isDestroyed) return;
                if (c is MonoBehaviour mb) Retire(mb, c.gameObject.activeInHierarchy);
                c.isDestroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            // Destroying a Transform removes its whole GameObject here, whereas Unity refuses to
            // destroy a Transform and logs an error.
            GameObject root = target is Transform t ? t.gameObject : target as GameObject;
            if (root == null || root.isDestroyed) return;
            bool wasActive = root.activeInHierarchy;
            foreach (GameObject obj in root.Subtree().ToList())
            {
                foreach (Component comp in obj.components)
                {
                    if (comp is MonoBehaviour mb) Retire(mb, wasActive && obj.activeInHierarchy);
                }
            }
            root.transform.parentTransform?.children.Remove(root.transform);
            foreach (GameObject obj in root.Subtree().ToList())
            {
                obj.isDestroyed = true;
                foreach (Component comp in obj.components) comp.isDestroyed = true;
                lstObjects.Remove(obj);
            }
        }

        static void Retire(MonoBehaviour mb, bool isActive)
        {
            StopCoroutines(mb);
            lstInvokes.RemoveAll(i => i.owner == (object)mb);
            if (mb.isAwake && isActive && mb.enabled) mb.Send("OnDisable");
            if (mb.isAwake) mb.Send("OnDestroy");
            lstBehaviours.Remove(mb);
        }

        // ---- コルーチン ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            lstCoroutines.Add(co);
            Step(co);
            return co;
        }

        /// <summary>
        /// 次の yield まで進める。入れ子の IEnumerator はその場で中へ入り、終われば外へ戻る。
        /// ただし入れ子が一度も yield せずに終わったときは、外側は次のフレームから続ける（Unity と同じく 1 フレーム待つ）
        /// </summary>
        static void Step(Coroutine co)
        {
            co.lastStepFrame = frameCount;
            IEnumerator pushedNow = null;
            while (co.stack.Count > 0 && !co.isDone)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    if (top == pushedNow && co.stack.Count > 0) return;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(pushedNow = nested);
                    continue;
                }
                // Any other yielded value, including a Coroutine returned by StartCoroutine, only
                // pauses until the next frame. Unity would wait for that coroutine to finish.
                return;
            }
            co.isDone = true;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null) co.isDone = true;
        }

        /// <summary>その IEnumerator で始めたコルーチンを止める</summary>
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in lstCoroutines)
            {
                if (co.owner == (object)owner && co.stack.Last() == routine) co.isDone = true;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in lstCoroutines)
            {
                if (co.owner == (object)owner) co.isDone = true;
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay) => lstInvokes.Add((owner, method, time + delay));
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            lstInvokes.RemoveAll(i => i.owner == (object)owner && i.method == method);

        // ---- シーン ----
        internal static void QueueScene(string scene, LoadSceneMode mode, bool unload) => lstSceneOps.Add((scene, mode, unload));
        /// <summary>読み込まれているシーン（ホストが読む）</summary>
        public static IReadOnlyList<string> LoadedScenes => lstLoadedScenes;

        static void RunSceneOps()
        {
            var ops = lstSceneOps.ToList();
            lstSceneOps.Clear();
            foreach (var (scene, mode, unload) in ops)
            {
                if (unload || mode == LoadSceneMode.Single)
                {
                    foreach (GameObject obj in lstObjects.ToList())
                    {
                        if (obj.transform.parentTransform == null && obj.sceneOwner != null && (!unload || obj.sceneOwner == scene)) DestroyNow(obj);
                    }
                }
                if (unload)
                {
                    lstLoadedScenes.Remove(scene);
                    continue;
                }
                if (mode == LoadSceneMode.Single)
                {
                    lstLoadedScenes.Clear();
                    strActiveScene = scene;
                }
                lstLoadedScenes.Add(scene);
                strBuildingScene = scene;
                try { SceneManager.RaiseSceneLoaded(new Scene(scene), mode); }
                finally { strBuildingScene = null; }
            }
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => PlayerLoop.FRAME_TIME * timeScale;
        public static float unscaledDeltaTime => PlayerLoop.FRAME_TIME;
        public static float time => PlayerLoop.time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        internal static bool isQuit;

        /// <summary>
        /// The value is only stored, and every frame still advances by FRAME_TIME whatever it
        /// holds; Unity paces its frames to this setting.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>終了の要求。ホストは HasQuit で読む</summary>
        public static void Quit() => isQuit = true;
        public static bool HasQuit => isQuit;
    }
}
