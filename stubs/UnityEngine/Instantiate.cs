// Stand-in for the Unity engine (UnityEngine): Object.Instantiate, copying a whole object tree into the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies per component, like Unity's serializer: public fields and [SerializeField] fields whose type is an
    /// engine Object (remapped to the copy when inside the copied tree), a primitive, enum, string or struct, an
    /// array or List&lt;T&gt; of those (new containers), or a [Serializable] class (deep copied by the same rules).
    /// Every other field keeps the value the copy's constructor gave it.
    /// </summary>
    static class Cloner
    {
        const BindingFlags AnyField = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original)
        {
            if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if ((object)src == null)
            {
                Component comp = original as Component;
                // Unity also clones other Object types, such as ScriptableObjects and materials.
                // This stub throws for anything that is neither a GameObject nor a component.
                if ((object)comp == null) throw new ArgumentException("Only GameObjects and components can be instantiated here.");
                src = comp.m_GameObject;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(src, null, map, pairs);
            root.m_Name = src.m_Name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
                CopyFields(p.Key, p.Value, map, 0);
            root.SetActiveRaw(src.activeSelf);
            if (root.Live) Engine.Activate(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.m_Name);
            dst.SetActiveRaw((object)parent != null && src.activeSelf); // the root stays inactive until all is copied
            dst.tag = src.tag;
            map[src] = dst;
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            if ((object)parent != null)
            {
                dt.m_Parent = parent;
                parent.children.Add(dt);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.children)
                CopyTree(child.m_GameObject, dt, map, pairs);
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyField))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!CanCopy(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(Object).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static bool CanCopy(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested containers pass this test here, for example an int[][] or a List of int
            // arrays, although Unity's serializer skips arrays of arrays and lists of lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && CanCopy(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanCopy(t.GetGenericArguments()[0]);
            return IsSerializableClass(t);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A struct comes back as the same value. Its fields are not filtered or deep copied,
            // and engine Object references inside it still point at the original tree, whereas
            // Unity serializes a [Serializable] struct field by field.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            Object o = v as Object;
            if ((object)o != null)
            {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : o;
            }
            Array a = v as Array;
            if (a != null)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return na;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) list.Add(CopyValue(item, map, depth));
                return list;
            }
            if (!IsSerializableClass(type) || depth >= 10) return null;
            object inst;
            try
            {
                inst = Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                inst = RuntimeHelpers.GetUninitializedObject(type);
            }
            CopyFields(v, inst, map, depth + 1);
            return inst;
        }
    }
}
