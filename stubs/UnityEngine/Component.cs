// Unity（ホスト）の代役: Component / Behaviour / MonoBehaviour / Transform / RectTransform。
// Transform は親子関係と位置・回転・拡大を実際に計算する。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectOwner;

        public GameObject gameObject => gameObjectOwner;
        public Transform transform => gameObjectOwner.transform;
        public override string name { get => gameObjectOwner.name; set => gameObjectOwner.name = value; }
        public string tag { get => gameObjectOwner.tag; set => gameObjectOwner.tag = value; }

        public T GetComponent<T>() => gameObjectOwner.GetComponent<T>();
        public T[] GetComponents<T>() => gameObjectOwner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObjectOwner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObjectOwner.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObjectOwner.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.isAwake && gameObject.activeInHierarchy) mb.Send(value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool isAwake, isStarted;
        readonly Dictionary<string, Action> dicMessages = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> dicMethods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>派生側から基底へ、名前のメソッドを探す（Unity のメッセージと同じく private も）</summary>
        internal static MethodInfo FindMessage(Type type, string methodName)
        {
            if (dicMethods.TryGetValue((type, methodName), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName && m.GetParameters().Length <= 1) { found = m; break; }
                }
                if (found != null) break;
            }
            return dicMethods[(type, methodName)] = found;
        }

        /// <summary>引数なしのメッセージ（Awake, Start, Update など）を送る。IEnumerator を返すものはコルーチンになる</summary>
        internal void Send(string methodName)
        {
            if (!dicMessages.TryGetValue(methodName, out Action act))
            {
                MethodInfo m = FindMessage(GetType(), methodName);
                if (m != null && m.GetParameters().Length == 0)
                {
                    if (m.ReturnType == typeof(IEnumerator)) act = () => StartCoroutine((IEnumerator)m.Invoke(this, null));
                    else act = (Action)m.CreateDelegate(typeof(Action), this);
                }
                dicMessages[methodName] = act;
            }
            act?.Invoke();
        }

        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => PlayerLoop.StopCoroutine(routine);
        public void StopCoroutine(IEnumerator routine) => PlayerLoop.StopCoroutine(this, routine);
        public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time);
        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvoke(this, methodName);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 vecLocalPosition = Vector3.zero;
        Quaternion quaLocalRotation = Quaternion.identity;
        Vector3 vecLocalScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 vecWorld = position;
            Quaternion quaWorld = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            if (parent == null && parentTransform != null) gameObject.sceneOwner = parentTransform.gameObject.sceneName;
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = vecWorld;
                rotation = quaWorld;
            }
            // Only the inactive-to-active case is handled; moving an active object under an
            // inactive parent sends no OnDisable here, whereas Unity disables its components.
            if (!wasActive && gameObject.activeInHierarchy) PlayerLoop.Activate(gameObject, true, true);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Mathf.Clamp(index, 0, parentTransform.children.Count), this);
        }

        public Vector3 localPosition { get => vecLocalPosition; set => vecLocalPosition = value; }
        public Quaternion localRotation { get => quaLocalRotation; set => quaLocalRotation = value; }
        public Vector3 localScale { get => vecLocalScale; set => vecLocalScale = value; }

        public Vector3 position
        {
            get => parentTransform == null ? vecLocalPosition : parentTransform.TransformPoint(vecLocalPosition);
            set => vecLocalPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? quaLocalRotation : parentTransform.rotation * quaLocalRotation;
            set => quaLocalRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 v = vecLocalPosition + quaLocalRotation * Vector3.Scale(vecLocalScale, point);
            return parentTransform == null ? v : parentTransform.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 v = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            v = Quaternion.Inverse(quaLocalRotation) * (v - vecLocalPosition);
            return new Vector3(Div(v.x, vecLocalScale.x), Div(v.y, vecLocalScale.y), Div(v.z, vecLocalScale.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void LookAt(Transform target)
        {
            Vector3 dir = target.position - position;
            if (dir.sqrMagnitude > 0) rotation = Quaternion.LookRotation(dir);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
