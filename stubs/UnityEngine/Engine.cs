// Stand-in for Unity's player loop: lifecycle messages, frames, coroutines, Invoke, Destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float left; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>>();
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal static readonly List<GameObject> deferred = new List<GameObject>();
        internal static readonly List<string> errors = new List<string>();
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static bool buildingAsset, inFrame;
        internal static int building;
        internal static string activeScene = "", pendingScene;
        internal static System.Random random = new System.Random();

        internal static IEnumerable<GameObject> Live()
        {
            var stack = new Stack<GameObject>(roots.Where(g => !g.destroyed).Reverse());
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                if (go.destroyed) continue;
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var go in Live().ToList())
                if (go.awoken && go.activeInHierarchy)
                    foreach (var c in go.components.ToList())
                        if (c is MonoBehaviour mb && !mb.destroyed && mb.awake) yield return mb;
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        // Calls a message by name, as Unity's SendMessage does: with the argument where the method takes one.
        internal static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return true;
        }

        internal static void Report(Exception e)
        {
            errors.Add(e.ToString());
            Console.WriteLine("Exception: " + e);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awake) return;
            mb.awake = true;
            Send(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void WakeObject(GameObject go)
        {
            go.awoken = true;
            foreach (var c in go.components.ToList()) if (!go.destroyed && go.activeInHierarchy) Wake(c);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf && !child.gameObject.destroyed) WakeObject(child.gameObject);
        }

        internal static void Created(GameObject go)
        {
            if (building > 0) deferred.Add(go);
            else go.awoken = true;
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (!go.awoken && !active) return;
            if (active)
            {
                if (building > 0 && !go.awoken) return;
                if (!go.awoken) { WakeObject(go); return; }
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.enabled) { if (!mb.awake) Wake(mb); else Send(mb, "OnEnable"); }
            }
            else
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.awake)
                    {
                        if (mb.enabled) Send(mb, "OnDisable");
                        coroutines.RemoveAll(co => co.owner == (object)mb);
                    }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        internal static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            var list = deferred.ToList();
            deferred.Clear();
            foreach (var go in list)
                if (!go.destroyed && !go.awoken && go.transform.parent == null && go.activeSelf) WakeObject(go);
            foreach (var go in list)
                if (!go.destroyed && !go.awoken && go.activeInHierarchy) WakeObject(go);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            buildingAsset = true;
            GameObject copy;
            try { copy = CloneTree(srcGo, null, map); }
            finally { buildingAsset = false; }
            foreach (var c in map.Values.OfType<Component>().ToList()) Relink(c, map);
            foreach (var go in map.Values.OfType<GameObject>()) go.asset = false;
            copy.name = srcGo.name + "(Clone)";
            if (position.HasValue) { copy.transform.localPosition = position.Value; copy.transform.rotation = rotation.Value; }
            roots.Add(copy);
            if (building > 0) deferred.Add(copy);
            else if (copy.activeSelf) WakeObject(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
            map[src] = go;
            var t = go.transform;
            t.localPosition = src.transform.localPosition; t.localScale = src.transform.localScale; t.rotation = src.transform.rotation;
            map[src.transform] = t;
            if (parent != null) { t._parent = parent; parent.children.Add(t); }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone copies every field as it stands, private and unserialized ones
                // included, and Relink afterwards only clears delegates and remaps references,
                // whereas Unity's Instantiate copies only serialized fields and leaves the others
                // at their initial values.
                var k = (Component)memberwiseClone.Invoke(c, null);
                k.Attach(go);
                if (k is MonoBehaviour mb) { mb.started = false; mb.awake = false; }
                go.components.Add(k);
                map[c] = k;
            }
            foreach (var child in src.transform.children) if (!child.destroyed) CloneTree(child.gameObject, t, map);
            return go;
        }

        // Points the copied fields at the clone's own parts, as Unity does for references inside a prefab.
        static void Relink(Component c, Dictionary<Object, Object> map)
        {
            for (var type = c.GetType(); type != typeof(Behaviour) && type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v == null) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(c, null);
                    else if (v is Object o) { if (map.TryGetValue(o, out var m)) f.SetValue(c, m); }
                    else if (v is Array arr)
                    {
                        var a = (Array)arr.Clone();
                        for (int i = 0; a.Rank == 1 && i < a.Length; i++)
                            if (a.GetValue(i) is Object e && map.TryGetValue(e, out var me)) a.SetValue(me, i);
                        f.SetValue(c, a);
                    }
                    else if (v is IList list && f.FieldType.IsGenericType)
                    {
                        var l = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (var e in list) l.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : e);
                        f.SetValue(c, l);
                    }
                }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed) return;
            destroys.Add(new KeyValuePair<Object, float>(obj, delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component comp && !(obj is Transform))
            {
                if (comp is MonoBehaviour mb && mb.awake)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                return;
            }
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            bool active = go.awoken && go.activeInHierarchy;
            foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (var c in go.components.ToList())
            {
                if (c is MonoBehaviour mb && mb.awake)
                {
                    if (active && mb.enabled) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
            roots.Remove(go);
        }

        internal static void Advance(Coroutine co)
        {
            co.waitingOn = null;
            co.frame = Time.frameCount;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.stack.Clear(); break; }
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.waitLeft = w.seconds;
                // Any yielded value other than a nested enumerator, WaitForSeconds, a Coroutine or
                // a WWW makes the routine wait exactly one frame in Step, whereas in Unity a
                // WaitForEndOfFrame resumes at the end of the same frame.
                co.waitingOn = y;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void Step(float dt)
        {
            inFrame = true;
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Physics2D.Step();
            foreach (var mb in Behaviours().ToList())
                if (!mb.started && mb.enabled && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
            foreach (var mb in Behaviours().ToList())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "Update");
            foreach (var p in invokes.ToList())
            {
                if (p.owner.destroyed) { invokes.Remove(p); continue; }
                p.left -= Time.deltaTime;
                if (p.left > 0 || !invokes.Remove(p)) continue;
                Send(p.owner, p.method);
            }
            foreach (var co in coroutines.ToList())
            {
                if (co.owner.destroyed) { coroutines.Remove(co); continue; }
                if (co.frame == Time.frameCount || !coroutines.Contains(co)) continue;
                if (co.waitingOn is WaitForSeconds) { co.waitLeft -= Time.deltaTime; if (co.waitLeft > 0) continue; }
                if (co.waitingOn is Coroutine inner && !inner.done) continue;
                if (co.waitingOn is WWW www && !www.isDone) continue;
                Advance(co);
            }
            DG.Tweening.DOTween.Tick(Time.deltaTime, dt);
            for (int i = 0; i < destroys.Count; i++)
            {
                var d = destroys[i];
                if (d.Value > 0) { destroys[i] = new KeyValuePair<Object, float>(d.Key, d.Value - Time.deltaTime); continue; }
                destroys.RemoveAt(i--);
                DestroyNow(d.Key);
            }
            inFrame = false;
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        internal static void LoadScene(string name)
        {
            // Inside a frame the load is put off until Step ends, but called outside one it
            // happens at once, whereas a scene load in Unity always completes in the next frame.
            if (inFrame) { pendingScene = name; return; }
            foreach (var go in roots.ToList()) if (!go.persistent) DestroyNow(go);
            destroys.RemoveAll(d => d.Key.destroyed);
            touching.Clear();
            activeScene = name;
            if (scenes.TryGetValue(name, out var build)) Build(build);
            else Debug.Log("Scene '" + name + "' has no builder: it is empty.");
            // The level argument is always 0 in this stub, whereas Unity passes the build index of
            // the scene that was loaded.
            foreach (var mb in Behaviours().ToList()) if (mb.gameObject.persistent || mb.transform.root.gameObject.persistent) Send(mb, "OnLevelWasLoaded", 0);
        }

        internal static void Broadcast(string message, object arg = null)
        {
            foreach (var mb in Behaviours().ToList()) Send(mb, message, arg);
        }
    }
}
