// Stand-in for the Unity engine (UnityEngine): GameObject, a named node holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool m_Active = true;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_Name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws a UnityException when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; (object)t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_Active) return false;
                return true;
            }
        }

        /// <summary>False for objects under an asset root made by Engine.CreatePrefab.</summary>
        internal bool InScene
        {
            get
            {
                Transform t = transform;
                while ((object)t.m_Parent != null) t = t.m_Parent;
                return !t.m_GameObject.isAsset;
            }
        }

        /// <summary>In the scene, active in the hierarchy and not destroyed: scripts get messages.</summary>
        internal bool Live { get { return !destroyed && InScene && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = Live;
            m_Active = value;
            Engine.LiveChanged(this, was);
        }

        internal void SetActiveRaw(bool value) { m_Active = value; }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
            if (c is Transform) transform = (Transform)c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) throw new ArgumentException("A GameObject has exactly one Transform.");
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null && Live) Engine.Wake(mb);
            return c;
        }

        /// <summary>Found by assignability: GetComponent&lt;Renderer&gt;() finds a SkinnedMeshRenderer.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>Depth first, this object first; inactive objects are skipped unless includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T) list.Add((T)(object)c);
            foreach (Transform child in go.transform.children)
                Collect(child.m_GameObject, includeInactive, list);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Engine.Send(this, methodName, value, options, false);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, options, false); }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Engine.Send(this, methodName, value, options, true);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            Engine.Send(this, methodName, null, options, true);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Active scene objects with that tag.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag just gives an empty array here, and null from
            // FindGameObjectWithTag. Unity's FindGameObjectsWithTag and FindGameObjectWithTag
            // throw a UnityException for it.
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
                if (go.m_Tag == tag && go.InScene && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }
}
