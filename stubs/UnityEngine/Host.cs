// Stand-in for the Unity engine: the host's own side (level builders, the frame loop, input and
// screen settings) for example/ and tests/ only, and the engine internals behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static bool editMode;
        internal static bool quitting;
        internal static int loadedLevel;
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static Vector3 mousePosition;
        internal static Touch[] touches = new Touch[0];

        static Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysWanted = new HashSet<KeyCode>();
        static List<Object> toDestroy = new List<Object>();
        static int levelToLoad = -1;
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        /// <summary>True once Application.Quit has run: the loop has ended.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Forgets every level, object, input and setting.</summary>
        public static void Reset()
        {
            Clear();
            levels.Clear();
            editMode = quitting = HasQuit = false;
            loadedLevel = 0;
            levelToLoad = -1;
            axes.Clear();
            keysHeld.Clear();
            keysWanted.Clear();
            keysDown.Clear();
            keysUp.Clear();
            mousePosition = Vector3.zero;
            touches = new Touch[0];
            Time.Reset();
            Screen.width = 1024;
            Screen.height = 768;
        }

        public static void RegisterLevel(int index, Action build)
        {
            levels[index] = build;
        }

        /// <summary>
        /// Destroys every object and builds the level; Awake runs once the whole level exists.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Clear();
            loadedLevel = index;
            building = true;
            try
            {
                levels[index]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
            {
                if (root.activeInHierarchy)
                {
                    AwakeTree(root);
                }
            }
        }

        static void Clear()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            touching.Clear();
        }

        public static void SetEditMode(bool inEditMode)
        {
            editMode = inEditMode;
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>Holds a key down, or lets it go, from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                keysWanted.Add(key);
            }
            else
            {
                keysWanted.Remove(key);
            }
        }

        public static void SetMousePosition(Vector3 position)
        {
            mousePosition = position;
        }

        public static void SetTouches(params Touch[] current)
        {
            touches = current;
        }

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Round(seconds / 0.02);
            for (int i = 0; i < frames && !HasQuit; i++)
            {
                RunFrame();
            }
        }

        /// <summary>
        /// One frame: Start, FixedUpdate and physics (not while timeScale is 0), Update,
        /// coroutines, renderer visibility, then end-of-frame destroys and level loads.
        /// </summary>
        public static void RunFrame()
        {
            if (HasQuit)
            {
                return;
            }
            keysDown = new HashSet<KeyCode>(keysWanted.Except(keysHeld));
            keysUp = new HashSet<KeyCode>(keysHeld.Except(keysWanted));
            keysHeld = new HashSet<KeyCode>(keysWanted);
            Time.Advance();

            foreach (MonoBehaviour behaviour in Running(false))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null, true);
            }
            if (Time.timeScale != 0)
            {
                // FixedUpdate runs exactly once per frame here, whereas Unity runs it as many
                // times as fixed steps fit in the elapsed time, possibly none or several.
                foreach (MonoBehaviour behaviour in Running(true))
                {
                    Call(behaviour, "FixedUpdate", null, true);
                }
                Physics2D.Step(touching);
            }
            foreach (MonoBehaviour behaviour in Running(true))
            {
                Call(behaviour, "Update", null, true);
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                // Coroutines keep running while their object is inactive here; Unity stops them
                // when the object is deactivated.
                if (!coroutine.done && !coroutine.owner.destroyed && Time.scaledTime >= coroutine.resumeAt - 1e-6)
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            Renderer.CheckVisibility();

            foreach (Object obj in toDestroy.ToList())
            {
                DestroyNow(obj);
            }
            toDestroy.Clear();
            if (levelToLoad >= 0)
            {
                int index = levelToLoad;
                levelToLoad = -1;
                LoadLevel(index);
            }
        }

        static List<MonoBehaviour> Running(bool started)
        {
            return objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => !b.destroyed && b.enabled && b.awoken && b.started == started).ToList();
        }

        internal static void RequestLevel(int index)
        {
            levelToLoad = index;
        }

        internal static void Quit()
        {
            if (quitting)
            {
                return;
            }
            quitting = true;
            foreach (MonoBehaviour behaviour in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                Call(behaviour, "OnApplicationQuit", null, true);
            }
            HasQuit = true;
        }

        internal static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.done = true;
                Report(e);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Anything else resumes in the next frame.
            coroutine.resumeAt = Time.scaledTime + (wait != null ? wait.seconds : 1e-5);
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null, true);
            }
        }

        internal static void AwakeTree(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Awake(behaviour);
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                AwakeTree(child.gameObject);
            }
        }

        static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>
        /// Calls the named method (any access, declared or inherited) with the value where it
        /// takes one parameter, or without it where it takes none. An engine callback that throws
        /// is reported and the frame goes on, as in Unity.
        /// </summary>
        internal static void Call(MonoBehaviour target, string methodName, object value, bool engineCallback = false)
        {
            if (!methods.TryGetValue((target.GetType(), methodName), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type type = target.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    list.AddRange(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == methodName && m.GetParameters().Length <= 1 && list.All(known => known.GetBaseDefinition() != m)));
                }
                found = list.ToArray();
                methods[(target.GetType(), methodName)] = found;
            }
            MethodInfo withValue = found.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            MethodInfo without = found.FirstOrDefault(m => m.GetParameters().Length == 0);
            MethodInfo method = withValue ?? without;
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method == withValue ? new[] { value } : null, null);
            }
            catch (Exception e) when (engineCallback)
            {
                Report(e);
            }
        }

        static void Report(Exception e)
        {
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (!toDestroy.Contains(obj))
            {
                toDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                gameObject.transform.SetParentRaw(null);
                gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Clones a GameObject with its children and components; references that point inside
        /// the original's hierarchy are pointed at the clones. For a component, the clone's
        /// matching component is returned.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            clone.transform.localPosition = position ?? source.transform.position;
            clone.transform.rotation = rotation ?? source.transform.rotation;
            AwakeTree(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.active = source.active;
            map[source] = clone;
            foreach (Component component in source.components.Where(c => !c.destroyed))
            {
                Component copy = component is Transform && component.GetType() == typeof(Transform)
                    ? clone.transform
                    : (Component)Activator.CreateInstance(component.GetType(), true);
                if (copy is Transform && copy != clone.transform)
                {
                    copy.owner = clone;
                    ((Transform)copy).TakePlaceOf(clone.transform);
                    clone.components[0] = copy;
                }
                else if (copy != clone.transform)
                {
                    copy.owner = clone;
                    clone.components.Add(copy);
                }
                map[component] = copy;
            }
            clone.transform.SetParentRaw(parent);
            foreach (Transform child in source.transform.children.ToList())
            {
                CloneTree(child.gameObject, clone.transform, map);
            }
            return clone;
        }

        /// <summary>
        /// Copies what Unity would serialize: public and [SerializeField] fields of the game's
        /// types, and the state of the engine's own components.
        /// </summary>
        static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute)) || !(engineType || field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        continue;
                    }
                    field.SetValue(target, Remap(field.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out Object mapped))
            {
                return mapped;
            }
            // Only reference-type arrays get a fresh copy: a value-type array, a List or a
            // [Serializable] class held in a field is shared by original and clone, whereas
            // Unity's Instantiate gives the clone its own copy.
            if (value is Array array && !array.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }
    }
}
