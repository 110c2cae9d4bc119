// Stand-in for the Unity engine's player loop. Not Unity API: the host program calls it to load the
// first scene, tick frames (Start, Update, Invokes, coroutines, OnGUI, end-of-frame destroys),
// pause, resume and quit. Scenes and prefabs are read from JSON (see Builder below).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Call
        {
            public MonoBehaviour target; public string method; public float due;
            public Call(MonoBehaviour t, string m, float d) { target = t; method = m; due = d; }
        }
        internal class Routine
        {
            public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float waitUntil; public AsyncOperation waitOp;
        }

        public static float TimeStep = 1 / 30f;
        /// <summary>Folder that holds Resources/ and Scenes/.</summary>
        public static string DataFolder = AppContext.BaseDirectory;
        public static readonly List<string> Errors = new List<string>();
        /// <summary>The labels of the last OnGUI pass.</summary>
        public static readonly List<string> GuiLabels = new List<string>();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Call> invokes = new List<Call>();
        internal static List<Routine> routines = new List<Routine>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static List<SceneManagement.SceneLoad> loads = new List<SceneManagement.SceneLoad>();
        static Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        public static IEnumerable<GameObject> Roots()
        {
            return objects.Where(g => g && g.transform.parent == null).ToList();
        }

        /// <summary>Forgets every object and starts anew from the given scene, PlayerPrefs read from disk.</summary>
        public static void Start(string scene)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear(); loads.Clear(); Errors.Clear();
            Time.time = 0;
            PlayerPrefs.Load();
            LoadScene(scene);
        }

        public static void Tick() { Tick(TimeStep); }
        public static void Tick(float dt)
        {
            // Time.time grows by exactly dt on each tick, unlike Unity, where it follows measured
            // real time, so every timer here depends only on the number and size of ticks.
            Time.deltaTime = dt;
            Time.time += dt;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
                if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in live)
                if (b.started && Alive(b)) Send(b, "Update");
            foreach (Call c in invokes.Where(c => c.due <= Time.time).ToList())
            {
                if (!invokes.Remove(c) || !c.target) continue;
                Send(c.target, c.method);
            }
            foreach (Routine r in routines.ToList())
            {
                // A web request is awaited within the frame, so that frames stay repeatable.
                (r.waitOp as Networking.UnityWebRequestAsyncOperation)?.task.Wait();
                if (r.waitUntil <= Time.time && (r.waitOp == null || r.waitOp.isDone)) Step(r);
            }
            foreach (SceneManagement.SceneLoad l in loads.ToList()) l.Advance();
            GuiLabels.Clear();
            // OnGUI is sent once per tick, while Unity calls it for each GUI event, at least a
            // layout and a repaint pass every frame.
            foreach (MonoBehaviour b in Behaviours()) Send(b, "OnGUI");
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }
        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, message, args);
        }

        static bool Alive(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject r in Roots()) Collect(r.transform, list);
            return list;
        }
        static void Collect(Transform t, List<MonoBehaviour> list)
        {
            if (!t || !t.gameObject.activeSelf) return;
            foreach (Component c in t.gameObject.components)
                if (c is MonoBehaviour b && b.enabled) list.Add(b);
            foreach (Transform child in t.children.ToList()) Collect(child, list);
        }

        /// <summary>Calls a message by name, as Unity does; an exception is printed and kept.</summary>
        public static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue(type, out var table)) messages[type] = table = new Dictionary<string, MethodInfo>();
            string key = message + "/" + args.Length;
            if (!table.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                table[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }
        internal static void Report(Exception e)
        {
            Errors.Add(e.ToString());
            Console.WriteLine("Exception: " + e);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }
        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToList()) Awaken(c);
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }
        /// <summary>Coroutines stop when their object goes inactive, as in Unity.</summary>
        internal static void Deactivate(GameObject g)
        {
            // Going inactive only drops coroutines here. Unity would also send OnDisable to each
            // enabled behaviour below, and no OnDisable is sent on destroy either.
            routines.RemoveAll(r => r.owner.gameObject == g);
            foreach (Transform child in g.transform.children) Deactivate(child.gameObject);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }
        static void Step(Routine r)
        {
            r.waitOp = null;
            while (r.stack.Count > 0)
            {
                if (!r.owner) { routines.Remove(r); return; }
                IEnumerator e = r.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); routines.Remove(r); return; }
                if (!more) { r.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator inner) { r.stack.Push(inner); continue; }
                if (y is WaitForSeconds w) r.waitUntil = Time.time + w.seconds - 0.0001f;
                else if (y is AsyncOperation op) r.waitOp = op;
                return;
            }
            routines.Remove(r);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            // A destroyed component gets OnDestroy here even if it never woke. Behaviours on a
            // destroyed object get it only if awoken, which matches Unity's rule that OnDestroy
            // follows an earlier activation.
            if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b) Send(b, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
            g.transform.SetParent(null, false);
            DestroyTree(g);
        }
        static void DestroyTree(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (Component c in g.components)
                if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
            invokes.RemoveAll(c => c.target.gameObject == g);
            routines.RemoveAll(r => r.owner.gameObject == g);
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static void FillSerializedDefaults(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Unity clones any object, but here only one built from a Resources prefab file can be
            // cloned. The copy is rebuilt from that file, so changes made to the original after it
            // was built are not carried over.
            if (source?.prefabPath == null) throw new NotSupportedException("Only prefabs from Resources can be instantiated");
            GameObject copy = Builder.BuildPrefab(source.prefabPath);
            return original is Component c ? copy.GetComponent(c.GetType()) : (Object)copy;
        }

        internal static void LoadScene(string name)
        {
            foreach (GameObject r in Roots())
                if (!r.dontDestroy) { r.transform.SetParent(null, false); DestroyTree(r); }
            Builder.BuildScene(Path.Combine(DataFolder, "Scenes", name + ".json"));
        }
        internal static void AddLoad(SceneManagement.SceneLoad l) { loads.Add(l); }
        internal static void EndLoad(SceneManagement.SceneLoad l) { loads.Remove(l); }
    }

    /// <summary>
    /// Builds scenes and prefabs from JSON: {"name","tag","active","components":[{"type":..., field: value}],
    /// "children":[...]}. A field is a literal, or for an object field a path ("" = the root), or a list of them;
    /// a Button's "onClick" / a Toggle's "onValueChanged" is "Type.Method" on the object or one above it,
    /// else on the first object in the scene that has that type.
    /// </summary>
    static class Builder
    {
        class Pending { public Component component; public JsonElement data; }

        internal static GameObject BuildPrefab(string path)
        {
            JsonElement node = JsonDocument.Parse(File.ReadAllText(path)).RootElement;
            List<Pending> pending = new List<Pending>();
            GameObject root = Create(node, null, pending);
            Wire(pending, p => p == "" ? root.transform : root.transform.Find(p));
            Finish(root);
            return root;
        }

        internal static void BuildScene(string path)
        {
            JsonElement doc = JsonDocument.Parse(File.ReadAllText(path)).RootElement;
            List<Pending> pending = new List<Pending>();
            List<GameObject> roots = doc.EnumerateArray().Select(n => Create(n, null, pending)).ToList();
            Wire(pending, p =>
            {
                string[] parts = p.Split(new[] { '/' }, 2);
                GameObject r = roots.Find(g => g.name == parts[0]);
                return r == null ? null : parts.Length == 1 ? r.transform : r.transform.Find(parts[1]);
            });
            foreach (GameObject r in roots) Finish(r);
        }

        static GameObject Create(JsonElement node, Transform parent, List<Pending> pending)
        {
            GameObject g = new GameObject(Str(node, "name") ?? "GameObject") { building = true };
            g.tag = Str(node, "tag") ?? "Untagged";
            if (node.TryGetProperty("active", out JsonElement a)) g.active = a.GetBoolean();
            if (parent != null) g.transform.SetParent(parent, false);
            if (node.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    string typeName = Str(c, "type");
                    Type t = FindType(typeName) ?? throw new Exception("Unknown component type " + typeName);
                    Component comp = g.GetComponent(t) is Transform tr && t.IsInstanceOfType(tr) ? tr : g.AddComponent(t);
                    pending.Add(new Pending { component = comp, data = c });
                }
            if (node.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Create(child, g.transform, pending);
            return g;
        }

        static void Finish(GameObject g)
        {
            foreach (Transform t in Tree(g.transform)) t.gameObject.building = false;
            if (g.activeInHierarchy) Engine.Activate(g);
        }
        static IEnumerable<Transform> Tree(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToList())
                foreach (Transform d in Tree(c)) yield return d;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            Assembly asm = typeof(Engine).Assembly;
            foreach (string ns in new[] { "", "UnityEngine.", "UnityEngine.UI.", "DragonBones." })
                if ((t = asm.GetType(ns + name)) != null) break;
            return types[name] = t;
        }

        static void Wire(List<Pending> pending, Func<string, Transform> resolve)
        {
            foreach (Pending p in pending)
                foreach (JsonProperty prop in p.data.EnumerateObject())
                {
                    if (prop.Name == "type") continue;
                    Component c = p.component;
                    if (prop.Name == "onClick" || prop.Name == "onValueChanged")
                    {
                        Listen(c, prop.Value.GetString());
                        continue;
                    }
                    Type type = c.GetType();
                    FieldInfo f = type.GetField(prop.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    PropertyInfo pi = f == null ? type.GetProperty(prop.Name) : null;
                    if (f == null && pi == null) throw new Exception(type.Name + " has no field " + prop.Name);
                    object value = Convert(f?.FieldType ?? pi.PropertyType, prop.Value, resolve);
                    if (f != null) f.SetValue(c, value); else pi.SetValue(c, value);
                }
        }

        static void Listen(Component c, string target)
        {
            string[] parts = target.Split('.');
            Type t = FindType(parts[0]);
            MethodInfo m = t.GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public);
            Func<Component> receiver = () =>
            {
                for (Transform tr = c.transform; tr != null; tr = tr.parent)
                    if (tr.GetComponent(t) is Component r) return r;
                // Else the first one in the scene, as a button wired to another object.
                return Engine.objects.Select(g => g.GetComponent(t)).FirstOrDefault(r => r != null);
            };
            Action call = () =>
            {
                try { m.Invoke(receiver(), null); }
                catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
            };
            if (c is UI.Button b) b.onClick.AddListener(() => call());
            else ((UI.Toggle)c).onValueChanged.AddListener(v => call());
        }

        static object Convert(Type t, JsonElement v, Func<string, Transform> resolve)
        {
            if (t == typeof(GameObject)) return resolve(v.GetString())?.gameObject;
            if (typeof(Component).IsAssignableFrom(t))
            {
                Transform tr = resolve(v.GetString()) ?? throw new Exception("No object at " + v.GetString());
                return tr.GetComponent(t);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement e in v.EnumerateArray()) list.Add(Convert(t.GetGenericArguments()[0], e, resolve));
                return list;
            }
            if (t == typeof(Vector3) || t == typeof(Vector2))
            {
                float[] n = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
                Vector3 vec = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
                return t == typeof(Vector3) ? vec : (object)(Vector2)vec;
            }
            if (t == typeof(string)) return v.GetString();
            return v.GetBoolean();
        }

        static string Str(JsonElement e, string name)
        {
            return e.TryGetProperty(name, out JsonElement v) ? v.GetString() : null;
        }
    }
}
