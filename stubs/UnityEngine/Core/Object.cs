// Stand-in for UnityEngine.Object: identity, the engine's "destroyed equals null" rule, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { HideInHierarchy = 1, HideAndDontSave = 61 }

    public class Object
    {
        static int s_nextId = 1;
        readonly int m_id = s_nextId++;
        internal bool m_destroyed;
        string m_name;

        public virtual string name { get { return m_name; } set { m_name = value; } }
        public HideFlags hideFlags { get; set; }
        public override int GetHashCode() { return m_id; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !IsAlive(this)); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
        public static implicit operator bool(Object o) { return IsAlive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool aa = IsAlive(a), ba = IsAlive(b);
            if (!aa || !ba) return !aa && !ba;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            if (t > 0) { Engine.Schedule(Time.time + t, () => Engine.QueueDestroy(obj)); return; }
            Engine.QueueDestroy(obj);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (IsAlive(obj)) Engine.DestroyNow(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return (T)Instantiate((Object)original, parent, instantiateInWorldSpace); }
        public static Object Instantiate(Object original) { return Instantiate(original, null, false); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object clone = (Object)original.MemberwiseClone();
                clone.ResetIdentity();
                clone.name = original.name + "(Clone)";
                return clone;
            }
            GameObject copyGo = Cloner.CloneHierarchy(srcGo, parent, instantiateInWorldSpace);
            if (original is GameObject) return copyGo;
            int index = srcGo.m_components.IndexOf((Component)original);
            return copyGo.m_components[index];
        }
        internal void ResetIdentity() { typeof(Object).GetField("m_id", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, s_nextId++); m_destroyed = false; }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.m_components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
            }
            return list.ToArray();
        }
    }

    /// <summary>Serialized data that Instantiate copies instead of sharing (UnityEvent and the like).</summary>
    internal interface ISerializedCopy { object CopyForClone(); }

    /// <summary>Copies a GameObject hierarchy as Instantiate does: components are copied field by field, and
    /// references to objects inside the copied hierarchy are pointed at their copies.</summary>
    static class Cloner
    {
        public static GameObject CloneHierarchy(GameObject src, Transform parent, bool worldStays)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyObjects(src, map);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) RemapFields(c, map);
            if (parent != null) root.transform.SetParent(parent, worldStays);
            root.name = src.name + "(Clone)";
            Engine.Register(root);
            if (root.activeInHierarchy) Engine.Activate(root);
            return root;
        }
        static GameObject CopyObjects(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            map[src] = go;
            go.m_activeSelf = src.m_activeSelf; go.tag = src.tag; go.layer = src.layer; go.hideFlags = src.hideFlags;
            if (src.transform is RectTransform srt) ((RectTransform)go.AddComponent(typeof(RectTransform))).CopyRectFrom(srt);
            Transform t = go.transform;
            t.CopyLocalFrom(src.transform);
            map[src.transform] = t;
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                Component copy = c.CloneComponent();
                copy.ResetIdentity();
                copy.m_gameObject = go;
                if (copy is MonoBehaviour mb) mb.ResetLifecycle();
                go.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_children.ToArray())
            {
                GameObject childCopy = CopyObjects(child.gameObject, map);
                childCopy.transform.SetParentRaw(t);
            }
            return go;
        }
        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != null && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is ISerializedCopy sc) f.SetValue(c, sc.CopyForClone());
                    else if (v is System.Collections.IList list && !(v is Array) && f.FieldType.IsGenericType)
                    {
                        var copy = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                    else if (v is Delegate) f.SetValue(c, null);
                }
        }
    }
}
