// Stand-in de Unity : objets, composants, transforms et coroutines, menés par l'hôte (Engine.cs) comme Unity les mène.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name;
        // Un objet détruit vaut null, comme dans Unity
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Clone(original, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, position, rotation);
        }

        // La destruction a lieu à la fin de l'image
        public static void Destroy(Object obj)
        {
            // Only a GameObject is destroyed in this stub; a component passed here is ignored.
            // Unity instead removes that component from its GameObject.
            if (obj is GameObject go && go)
            {
                Engine.DestroyLater(go);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])FindObjectsOfType(typeof(T));
        }

        // Le tableau rendu a le type demandé pour éléments
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.s_Objects)
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.m_Components.FindAll(type.IsInstanceOfType));
                }
            }
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal SceneData m_Scene;
        private readonly Transform m_Transform;

        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // The listed types only choose between RectTransform and Transform; every other type
            // is ignored. Unity instead adds each listed component.
            m_Transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(m_Transform);
            Engine.Register(this);
        }

        public Transform transform { get { return m_Transform; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return !m_Destroyed && m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public Scene scene { get { return new Scene(m_Destroyed ? null : m_Scene); } }

        public void SetActive(bool value)
        {
            m_Active = value;
            Engine.RefreshTree(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in m_Components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        // L'objet puis ses enfants, actifs seulement
        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            T found = GetComponent<T>();
            foreach (Transform child in m_Transform.m_Children)
            {
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Engine.Refresh(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour)
            {
                Engine.FillLists(c);
            }
        }

        // Les objets actifs seulement
        public static GameObject Find(string name)
        {
            return Engine.s_Objects.Find(go => go.activeInHierarchy && go.name == name);
        }

        // Appelle la méthode sur chaque MonoBehaviour de l'objet, quel que soit son accès
        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
            {
                foreach (Component c in m_Components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        Engine.Call(c, methodName, value);
                    }
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_Enabled;
        internal bool m_Started;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        private bool m_IsEnabled = true;

        public bool enabled
        {
            get { return m_IsEnabled; }
            set
            {
                m_IsEnabled = value;
                Engine.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        // Rotation et angles sont tenus à part : rien ici ne tourne les objets
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localEulerAngles;

        // L'enfant suit la position de son parent
        public Vector3 position
        {
            // World position here is the parent's position plus the local one, ignoring the
            // parent's rotation and scale, which Unity applies to the local position.
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        // Changer de parent garde la position dans le monde
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 world = position;
                if (m_Parent != null)
                {
                    m_Parent.m_Children.Remove(this);
                }
                m_Parent = value;
                if (value != null)
                {
                    value.m_Children.Add(this);
                }
                position = world;
            }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        // Les enfants directs, inactifs compris
        public Transform Find(string n)
        {
            // The name is compared whole against direct children only, so a path such as "a/b"
            // finds nothing. Unity's Transform.Find walks such a path down the hierarchy.
            return m_Children.Find(child => child.name == n);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal object m_Wait;
        internal double m_Until;
        internal int m_Frame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float m_Seconds;
        public WaitForSecondsRealtime(float time) { m_Seconds = time; }
    }

    public sealed class WaitForFixedUpdate
    {
    }
}
