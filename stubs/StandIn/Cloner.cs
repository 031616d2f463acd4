// Stand-in for the Unity engine (headless): Instantiate's deep copy of an object tree with Unity's serialization rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// Clones are built with constructors (field initializers run), then the serialized fields are copied: for game types
    /// public or [SerializeField] fields of serializable types, for engine types every field not [NonSerialized].
    /// References into the copied tree are remapped to the copies; others are shared.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Assembly s_Engine = typeof(Cloner).Assembly;

        internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion rotation) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (source == null)
            {
                Object copy = (Object)New(original.GetType());
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            GameObject root = CreateTree(source, map);
            foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map, 0);
                }
            }
            root.name = source.name + "(Clone)";
            Transform rt = root.transform, st = source.transform;
            if (parent != null)
            {
                World.Reparent(rt, parent, -1);
            }
            if (position.HasValue)
            {
                rt.position = position.Value;
                rt.rotation = rotation;
            }
            else if (parent == null || worldPositionStays)
            {
                rt.position = st.position;
                rt.rotation = st.rotation;
            }
            World.WakeTree(root);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        private static GameObject CreateTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            go.activeSelfFlag = source.activeSelfFlag;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    var copy = (Component)New(c.GetType());
                    World.Attach(go, copy, false);
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                World.Reparent(CreateTree(child.gameObject, map).transform, go.transform, -1);
            }
            return go;
        }

        private static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                bool engine = t.Assembly == s_Engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(engine || IsSerialized(f)))
                    {
                        continue;
                    }
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }

        private static bool IsSerialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && IsSerializable(f.FieldType, true);
        }

        private static bool IsSerializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || (t.Namespace ?? "").StartsWith("System"))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null value stays null whatever the field's type, whereas Unity's serializer
                // fills a null field of a plain serializable class with a new default instance;
                // null object references stay null in both.
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Delegate d:
                    return d.Target is Object target && map.TryGetValue(target, out Object bound)
                        ? Delegate.CreateDelegate(d.GetType(), bound, d.Method) : d;
                case Array a:
                {
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    }
                    return copy;
                }
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Assembly == s_Engine))
            {
                return value;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (depth > 7 || !IsSerializable(t, false))
            {
                return t.IsValueType ? value : null;
            }
            // The copy keeps the value's runtime class, whereas Unity serializes such values by
            // the field's declared type, so a subclass instance held in a base-class field comes
            // back as the base class.
            object result = t.IsValueType ? value : New(t);
            CopyFields(value, result, map, depth + 1);
            return result;
        }
    }
}
