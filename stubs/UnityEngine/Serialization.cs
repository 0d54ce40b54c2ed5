// Stand-in for Unity's serialization as far as scripts can see it: which fields Unity keeps, the values a
// freshly loaded component has in them (empty lists and arrays, new [Serializable] objects, "" for strings),
// and the copy that Instantiate makes (references inside the copied hierarchy lead to the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Assembly engine = typeof(Object).Assembly;

        /// <summary>The fields Unity would save for an object of this type, from its base classes down.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (serializedFields.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(Instance))
                    if (IsSerialized(f)) list.Add(f);
            return serializedFields[type] = list.ToArray();
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
            if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            // A property's backing field is skipped here even when it carries [field:
            // SerializeField], which Unity saves.
            if (f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) return false;
            // the engine's own types keep all their state, as Unity's native side does
            if (f.DeclaringType.Assembly == engine) return IsSerializableType(f.FieldType);
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableElement(t);
        }

        private static bool IsSerializableElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsGenericType) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null
                || t.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
        }

        /// <summary>Gives the empty serialized fields the values Unity's loading gives them.</summary>
        internal static void FillDefaults(object target) { FillDefaults(target, 0); }

        private static void FillDefaults(object target, int depth)
        {
            // Nesting stops once depth passes 7, so at most eight levels get filled; Unity's
            // serialization depth limit is ten levels.
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) { if (depth > 0 && IsPlainClass(f.FieldType)) FillDefaults(f.GetValue(target), depth + 1); continue; }
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsPlainClass(t))
                {
                    object value = Activator.CreateInstance(t, true);
                    f.SetValue(target, value);
                    FillDefaults(value, depth + 1);
                }
            }
        }

        private static bool IsPlainClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray
                && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableElement(t);
        }

        /// <summary>Copies the serialized fields of one object onto another, re-pointing references through map.</summary>
        internal static void CopyFields(object from, object to, IDictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
        }

        private static object CopyValue(object value, Type declared, IDictionary<Object, Object> map, int depth)
        {
            // A null stays null in the copy; after Unity's Instantiate a serialized string or
            // [Serializable] class field is never null, coming back empty or as a new object.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return value;
            if (depth > 7) return null;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, t.GetGenericArguments()[0], map, depth + 1));
                return copy;
            }
            if (!IsSerializableElement(t)) return value;
            // The copy is built as the value's own runtime type; Unity copies a plain class by the
            // field's declared type, so an instance of a subclass comes back as the base class in
            // Unity but keeps its type here.
            object result = t.IsValueType ? value : Activator.CreateInstance(t, true);
            foreach (FieldInfo f in SerializedFields(t))
                f.SetValue(result, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
            return result;
        }
    }

    /// <summary>Instantiate: a copy of a GameObject with its children and components, or of a lone component's object.</summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // a plain asset (ScriptableObject and the like): a shallow copy of its serialized state
                var asset = (Object)Activator.CreateInstance(original.GetType(), true);
                Serialization.CopyFields(original, asset, new Dictionary<Object, Object>());
                asset.name = original.name + "(Clone)";
                return asset;
            }

            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyHierarchy(source, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach (var pair in pairs) Serialization.CopyFields(pair.Key, pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            EngineLoop.Instantiated(copy);
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(source.name, false);
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            pairs.Add(new KeyValuePair<Component, Component>(source.transform, copy.transform));
            foreach (Component c in source.components)
            {
                if (c is Transform || !c) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)cc).SetEnabledSilently(b.enabled);
                copy.AttachClone(cc);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            EngineLoop.Register(copy);
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map, pairs);
                childCopy.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }
    }
}
