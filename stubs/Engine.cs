// Stand-in de Unity : l'hôte. Il tient les scènes du build, les objets, le temps et le clavier, et mène chaque image
// comme Unity : Start, FixedUpdate, Update, coroutines, puis destructions et chargement de scène à la fin de l'image.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Ce que les scripts ont demandé à l'hôte
        public static bool QuitRequested { get; internal set; }
        public static string OpenedURL { get; internal set; }
        public static readonly List<AudioClip> ClipsPlayedAtPoint = new List<AudioClip>();

        internal static readonly List<(string name, Action builder)> s_Build = new List<(string, Action)>();
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static SceneData s_Active = new SceneData("");
        private static readonly List<GameObject> s_ToDestroy = new List<GameObject>();
        private static readonly List<Coroutine> s_Routines = new List<Coroutine>();
        private static readonly HashSet<KeyCode> s_PressNext = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_ReleaseNext = new HashSet<KeyCode>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<Type, int> s_Orders = new Dictionary<Type, int>();
        private static double s_Time;
        private static double s_Realtime;
        private static int s_Pending = -1;
        private static int s_Frame;
        private static bool s_Building;

        public static void AddScene(string name, Action builder)
        {
            s_Build.Add((name, builder));
        }

        // La touche est appuyée, ou lâchée, à partir de l'image suivante
        public static void Press(KeyCode key) { s_PressNext.Add(key); }
        public static void Release(KeyCode key) { s_ReleaseNext.Add(key); }

        // Vide tout entre deux essais
        public static void Reset()
        {
            s_Build.Clear();
            s_Objects.Clear();
            s_ToDestroy.Clear();
            s_Routines.Clear();
            s_PressNext.Clear();
            s_ReleaseNext.Clear();
            Input.s_Held.Clear();
            Input.s_Down.Clear();
            Input.s_Up.Clear();
            PlayerPrefs.s_Values.Clear();
            ClipsPlayedAtPoint.Clear();
            QuitRequested = false;
            OpenedURL = null;
            s_Active = new SceneData("");
            s_Pending = -1;
            s_Time = s_Realtime = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            AudioListener.volume = 1f;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        // Une image de tant de secondes
        public static void Frame(float seconds)
        {
            s_Frame++;
            Time.deltaTime = seconds * Time.timeScale;
            s_Time += Time.deltaTime;
            s_Realtime += seconds;
            Input.s_Down.Clear();
            Input.s_Up.Clear();
            foreach (KeyCode key in s_PressNext)
            {
                if (Input.s_Held.Add(key))
                {
                    Input.s_Down.Add(key);
                }
            }
            foreach (KeyCode key in s_ReleaseNext)
            {
                if (Input.s_Held.Remove(key))
                {
                    Input.s_Up.Add(key);
                }
            }
            s_PressNext.Clear();
            s_ReleaseNext.Clear();

            foreach (MonoBehaviour m in Running())
            {
                if (!m.m_Started && Runs(m))
                {
                    m.m_Started = true;
                    Call(m, "Start");
                }
            }
            // Pas de FixedUpdate quand le temps est arrêté
            if (Time.timeScale > 0f)
            {
                // Each frame in which time runs gets exactly one FixedUpdate, whatever its length;
                // Unity instead runs FixedUpdate as many times as whole fixed steps fit in the
                // elapsed game time, which can be zero or several.
                foreach (MonoBehaviour m in Running())
                {
                    if (m.m_Started && Runs(m))
                    {
                        Call(m, "FixedUpdate");
                    }
                }
                Resume(true);
            }
            foreach (MonoBehaviour m in Running())
            {
                if (m.m_Started && Runs(m))
                {
                    Call(m, "Update");
                }
            }
            Resume(false);

            foreach (GameObject go in s_ToDestroy.ToArray())
            {
                DestroyNow(go);
            }
            s_ToDestroy.Clear();
            if (s_Pending >= 0)
            {
                Load();
            }
        }

        internal static void RequestLoad(int buildIndex)
        {
            if (buildIndex >= 0 && buildIndex < s_Build.Count)
            {
                s_Pending = buildIndex;
            }
            else
            {
                Console.Error.WriteLine("Scène absente du build : " + buildIndex);
            }
        }

        // L'ancienne scène est détruite, puis le constructeur de la nouvelle la remplit ; ses objets
        // reçoivent Awake et OnEnable quand il a fini, comme ceux d'un fichier de scène
        private static void Load()
        {
            int index = s_Pending;
            s_Pending = -1;
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (ReferenceEquals(go.transform.m_Parent, null))
                {
                    DestroyNow(go);
                }
            }
            s_Active.loaded = false;
            s_Active = new SceneData(s_Build[index].name);
            s_Building = true;
            try
            {
                s_Build[index].builder();
            }
            finally
            {
                s_Building = false;
            }
            foreach (GameObject go in s_Objects.ToArray())
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    Refresh(c);
                }
            }
        }

        internal static void Register(GameObject go)
        {
            go.m_Scene = s_Active;
            s_Objects.Add(go);
        }

        // Awake une fois, puis OnEnable ou OnDisable à chaque changement ; un objet inactif perd ses coroutines
        internal static void Refresh(Component c)
        {
            if (s_Building)
            {
                return;
            }
            bool active = c.gameObject.activeInHierarchy;
            if (active && !c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake");
            }
            bool enabled = active && (!(c is Behaviour b) || b.enabled);
            if (enabled != c.m_Enabled)
            {
                c.m_Enabled = enabled;
                Call(c, enabled ? "OnEnable" : "OnDisable");
            }
            if (!active)
            {
                s_Routines.ForEach(r => r.m_Done |= r.m_Owner == c);
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Refresh(c);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                RefreshTree(child.gameObject);
            }
        }

        internal static void DestroyLater(GameObject go)
        {
            if (!s_ToDestroy.Contains(go))
            {
                s_ToDestroy.Add(go);
            }
        }

        // OnDisable puis OnDestroy ; l'objet vaut null ensuite
        private static void DestroyNow(GameObject go)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components.ToArray())
            {
                Refresh(c);
                if (c.m_Awoken)
                {
                    Call(c, "OnDestroy");
                }
                c.m_Destroyed = true;
            }
            go.transform.m_Parent?.m_Children.Remove(go.transform);
            s_Objects.Remove(go);
        }

        // Les champs publics de liste ou de tableau d'un nouveau script sont vides, pas null
        internal static void FillLists(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                if (f.FieldType.IsArray)
                {
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        // Une copie de l'objet, de ses enfants et des champs de leurs composants ; les liens vers
        // l'original et ses enfants pointent vers la copie
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            bool building = s_Building;
            s_Building = true;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            copy.name = original.name + " (Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(GameObject); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
                        {
                            // Every public field is copied whatever its type, and a reference that
                            // is neither a mapped object nor a list is shared with the original;
                            // Unity's Instantiate copies only serialized data and leaves other
                            // fields at the new instance's initial values.
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            s_Building = building;
            RefreshTree(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject go = original.transform is RectTransform ? new GameObject(original.name, typeof(RectTransform)) : new GameObject(original.name);
            go.tag = original.tag;
            go.m_Active = original.m_Active;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.m_Components)
            {
                if (!(c is Transform))
                {
                    Component added = (Component)Activator.CreateInstance(c.GetType());
                    go.Attach(added);
                    map[c] = added;
                }
            }
            foreach (Transform child in original.transform.m_Children)
            {
                Copy(child.gameObject, map).transform.parent = go.transform;
            }
            return go;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is IList list)
            {
                IList copy = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType(), list);
                for (int i = 0; i < copy.Count; i++)
                {
                    copy[i] = Remap(copy[i], map);
                }
                return copy;
            }
            return value;
        }

        // Les MonoBehaviours des objets actifs, par ordre d'exécution (DefaultExecutionOrder) puis de création
        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects)
            {
                if (go.activeInHierarchy)
                {
                    running.AddRange(go.m_Components.OfType<MonoBehaviour>());
                }
            }
            return running.OrderBy(m => Order(m.GetType())).ToList();
        }

        private static int Order(Type type)
        {
            if (!s_Orders.TryGetValue(type, out int order))
            {
                order = s_Orders[type] = type.GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0;
            }
            return order;
        }

        private static bool Runs(MonoBehaviour m)
        {
            return m.enabled && m.gameObject.activeInHierarchy;
        }

        // Comme Unity, une exception dans un script est écrite sur la sortie d'erreur et l'image continue
        internal static void Call(Component c, string method, object value = null)
        {
            MethodInfo found = FindMethod(c.GetType(), method);
            if (found == null)
            {
                return;
            }
            try
            {
                found.Invoke(c, found.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        private static MethodInfo FindMethod(Type type, string method)
        {
            if (!s_Methods.TryGetValue((type, method), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                }
                s_Methods[(type, method)] = found;
            }
            return found;
        }

        // La coroutine va jusqu'à son premier yield tout de suite
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine impossible : " + owner.name + " est inactif");
                return null;
            }
            Coroutine r = new Coroutine(owner, routine);
            s_Routines.Add(r);
            Step(r);
            return r;
        }

        private static void Step(Coroutine r)
        {
            r.m_Frame = s_Frame;
            try
            {
                r.m_Done |= !r.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                r.m_Done = true;
            }
            r.m_Wait = r.m_Done ? null : r.m_Routine.Current;
            if (r.m_Wait is WaitForSeconds w)
            {
                r.m_Until = s_Time + w.m_Seconds;
            }
            else if (r.m_Wait is WaitForSecondsRealtime real)
            {
                r.m_Until = s_Realtime + real.m_Seconds;
            }
        }

        // null attend une image, WaitForSeconds le temps du jeu, WaitForSecondsRealtime le temps réel,
        // WaitForFixedUpdate le prochain FixedUpdate
        private static void Resume(bool fixedStep)
        {
            const double epsilon = 1e-5;
            foreach (Coroutine r in s_Routines.ToArray())
            {
                bool ready;
                if (r.m_Wait is WaitForFixedUpdate)
                {
                    ready = fixedStep;
                }
                else if (fixedStep || r.m_Frame == s_Frame)
                {
                    ready = false;
                }
                else if (r.m_Wait is WaitForSeconds)
                {
                    ready = s_Time + epsilon >= r.m_Until;
                }
                else if (r.m_Wait is WaitForSecondsRealtime)
                {
                    ready = s_Realtime + epsilon >= r.m_Until;
                }
                else
                {
                    // Any other yielded value, such as another Coroutine or a WaitUntil, resumes
                    // on the next frame here; Unity would wait for that coroutine to finish or for
                    // that condition to hold.
                    ready = true;
                }
                if (ready && !r.m_Done)
                {
                    Step(r);
                }
            }
            s_Routines.RemoveAll(r => r.m_Done);
        }
    }

    internal sealed class SceneData
    {
        internal readonly string name;
        internal bool loaded = true;

        internal SceneData(string name)
        {
            this.name = name;
        }
    }
}
