// Unity（ホスト）の代役: UnityEngine.Object と属性。
// 破棄後は null と等しくなる（Unity の「偽 null」）。Instantiate はツリーごと複製し、内側への参照を複製側へ付け替える。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string strName = "";
        internal bool isDestroyed;

        public virtual string name { get => strName; set => strName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.isDestroyed;
        public static bool operator ==(Object x, Object y) => IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static void Destroy(Object obj) => PlayerLoop.DestroyLater(obj);

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            // Only GameObjects and Components can be cloned here, since any other Object leaves
            // objSource null and Clone then fails on it. Unity's Instantiate also copies other
            // Object types such as ScriptableObjects.
            GameObject objSource = original is Component c ? c.gameObject : original as GameObject;
            GameObject objClone = Clone(objSource, out Dictionary<object, object> map);
            if (parent != null) objClone.transform.SetParent(parent, instantiateInWorldSpace);
            PlayerLoop.Activate(objClone, true, false);
            return (T)map[original];
        }

        /// <summary>ツリーを複製する。map は元 → 複製（GameObject と Component）</summary>
        static GameObject Clone(GameObject objSource, out Dictionary<object, object> map)
        {
            var dicMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var lstPairs = new List<(Component from, Component to)>();
            GameObject objRoot = CloneTree(objSource, null, dicMap, lstPairs);
            objRoot.name = objSource.name + "(Clone)";
            foreach (var (from, to) in lstPairs)
            {
                CopyFields(from, to, dicMap);
            }
            map = dicMap;
            return objRoot;
        }

        static GameObject CloneTree(GameObject objSource, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var objNew = new GameObject(objSource.name, parent == null ? PlayerLoop.SceneForNewObject : parent.gameObject.sceneName, objSource.activeSelf);
            objNew.tag = objSource.tag;
            objNew.layer = objSource.layer;
            map[objSource] = objNew;
            foreach (Component from in objSource.components)
            {
                Component to = from.GetType() == typeof(Transform) ? objNew.transform : objNew.AttachNew(from.GetType());
                map[from] = to;
                pairs.Add((from, to));
            }
            Transform tranNew = objNew.transform;
            Transform tranOld = objSource.transform;
            tranNew.parentTransform = parent;
            if (parent != null) parent.children.Add(tranNew);
            foreach (Transform child in tranOld.children)
            {
                CloneTree(child.gameObject, tranNew, map, pairs);
            }
            return objNew;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    bool isCopy;
                    if (t == typeof(Behaviour)) isCopy = f.Name == nameof(Behaviour.isEnabled);
                    else if (f.FieldType.IsSubclassOf(typeof(Delegate))) isCopy = false;
                    else if (t.Assembly == typeof(Object).Assembly) isCopy = f.Name != nameof(Component.gameObjectOwner) && f.Name != nameof(Transform.parentTransform);
                    else isCopy = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (isCopy) f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object v) ? v : o;
            if (value is Array arr && arr.GetType().GetElementType().IsAssignableTo(typeof(Object)))
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Array plain) return plain.Clone();
            // A copied field holding any other reference, such as a dictionary or a custom class
            // instance, ends up shared by original and clone. Unity deep-copies serializable
            // classes and does not copy dictionaries at all.
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
