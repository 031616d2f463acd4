// Stand-in for the Unity engine (headless): the world behind StandIn.Engine (objects, lifecycle, destroy queue, scenes, resources, frame order).
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Animator> animators = new List<Animator>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
        internal static readonly List<UnityWebRequest> webRequests = new List<UnityWebRequest>();
        internal static readonly List<string> errors = new List<string>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static int deferDepth;
        internal static int assetDepth;
        internal static bool inFrame;
        internal static bool inEndOfFrame;

        internal static void Register(GameObject go, Transform t)
        {
            t.m_GameObject = go;
            go.components.Add(t);
            go.SetTransform(t);
            go.isAsset = assetDepth > 0;
            if (!go.isAsset)
            {
                roots.Add(go);
            }
        }

        internal static void Attach(GameObject go, Component c, bool wake)
        {
            c.m_GameObject = go;
            go.components.Add(c);
            if (go.isAsset)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (wake && deferDepth == 0)
                {
                    Wake(mb);
                }
            }
            else if (c is Animator a)
            {
                animators.Add(a);
            }
            else if (c is Collider col)
            {
                colliders.Add(col);
            }
        }

        /// <summary>Moves t under parent (null: a root) at the sibling index (-1 or past the end: last).</summary>
        internal static void Reparent(Transform t, Transform parent, int index)
        {
            List<Transform> from = t.m_Parent?.children;
            if (from != null)
            {
                from.Remove(t);
            }
            else
            {
                roots.Remove(t.gameObject);
            }
            t.m_Parent = parent;
            if (parent != null)
            {
                parent.children.Insert(index < 0 || index > parent.children.Count ? parent.children.Count : index, t);
            }
            else if (!t.gameObject.isAsset && !t.gameObject.destroyed)
            {
                roots.Insert(index < 0 || index > roots.Count ? roots.Count : index, t.gameObject);
            }
        }

        internal static int RootIndex(Transform t) => roots.IndexOf(t.gameObject);

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (GameObject root in roots.ToArray())
            {
                foreach (GameObject go in ActiveTree(root))
                {
                    yield return go;
                }
            }
        }

        private static IEnumerable<GameObject> ActiveTree(GameObject go)
        {
            if (!go.activeSelf || go.destroyed)
            {
                yield break;
            }
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject g in ActiveTree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    yield return c;
                }
            }
        }

        internal static IEnumerable<Collider> Colliders()
        {
            foreach (Collider c in colliders.ToArray())
            {
                if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy)
                {
                    yield return c;
                }
            }
        }

        // ---- lifecycle ----

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.gameObject.isAsset || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Send(mb, "Awake");
            }
            if (!mb.onEnabled && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Messages.Send(mb, "OnEnable");
            }
        }

        internal static void WakeTree(GameObject go)
        {
            if (go.isAsset || deferDepth > 0 || go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Wake(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                WakeTree(child.gameObject);
            }
        }

        private static void SleepTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Coroutines.Stop(mb, co => true);
                    Disable(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    SleepTree(child.gameObject);
                }
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Messages.Send(mb, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset)
            {
                return;
            }
            if (nowActive)
            {
                WakeTree(go);
            }
            else
            {
                SleepTree(go);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.gameObject != null && !mb.gameObject.isAsset && deferDepth == 0)
            {
                if (mb.enabled)
                {
                    Wake(mb);
                }
                else
                {
                    Disable(mb);
                }
            }
        }

        internal static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (!mb.started && mb.onEnabled && !mb.destroyed)
                    {
                        mb.started = true;
                        any = true;
                        Messages.Send(mb, "Start");
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.onEnabled && !mb.destroyed)
                {
                    Messages.Send(mb, message);
                }
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && !c.gameObject.isAsset)
                {
                    Disable(mb);
                    Coroutines.Stop(mb, co => true);
                    Coroutines.CancelInvoke(mb, null);
                    if (mb.awoken)
                    {
                        Messages.Send(mb, "OnDestroy");
                    }
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            Collect(go, all);
            if (!go.isAsset)
            {
                if (go.activeInHierarchy)
                {
                    SleepTree(go);
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb)
                        {
                            Coroutines.Stop(mb, co => true);
                            Coroutines.CancelInvoke(mb, null);
                            if (mb.awoken && !mb.destroyed)
                            {
                                Messages.Send(mb, "OnDestroy");
                            }
                        }
                    }
                }
            }
            if (go.destroyed)
            {
                return;
            }
            Reparent(go.transform, null, -1);
            roots.Remove(go);
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, all);
            }
        }

        private static void ProcessDestroys()
        {
            for (int pass = 0; pass < 10 && destroyQueue.Count > 0; pass++)
            {
                var due = destroyQueue.FindAll(p => p.Value <= Time.time);
                if (due.Count == 0)
                {
                    return;
                }
                destroyQueue.RemoveAll(p => p.Value <= Time.time);
                foreach (var p in due)
                {
                    if (p.Key)
                    {
                        DestroyNow(p.Key);
                    }
                }
            }
        }

        // ---- scenes and resources ----

        internal static void RequestScene(string name, AsyncOperation op)
        {
            if (op == null)
            {
                pendingScene = name;
            }
            else
            {
                pendingOps.Add(op);
            }
        }

        internal static void LoadSceneNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.dontDestroyOnLoad)
                {
                    DestroyNow(root);
                }
            }
            activeScene = name;
            Deferred(build);
        }

        /// <summary>Runs build with lifecycle calls held back, then wakes (Awake, OnEnable) every active object.</summary>
        internal static void Deferred(Action build)
        {
            deferDepth++;
            try
            {
                build();
            }
            catch (Exception e)
            {
                LogException(e);
            }
            finally
            {
                deferDepth--;
            }
            if (deferDepth == 0)
            {
                foreach (GameObject root in roots.ToArray())
                {
                    WakeTree(root);
                }
            }
        }

        private static void SwitchScene()
        {
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadSceneNow(name);
                return;
            }
            AsyncOperation op = pendingOps.Find(o => o.allowSceneActivation);
            if (op != null)
            {
                pendingOps.Remove(op);
                LoadSceneNow(op.sceneName);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        internal static Object LoadResource(string path, Type type)
        {
            if (resources.TryGetValue(path, out Object asset))
            {
                if (type.IsInstanceOfType(asset))
                {
                    return asset;
                }
                return asset is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Object))
            {
                return null;
            }
            string key = type.FullName + ":" + path;
            if (!placeholders.TryGetValue(key, out Object placeholder))
            {
                // When nothing is registered at the path, this stub makes one blank instance per
                // type and path and returns that same instance on every later load, unlike Unity,
                // whose Resources.Load gives null when no asset is at the path.
                placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = path.Substring(path.LastIndexOf('/') + 1);
                placeholders[key] = placeholder;
            }
            return placeholder;
        }

        // ---- frame ----

        internal static void Frame(float dt)
        {
            inFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            float delta = dt * Time.timeScale;
            float now = Time.time + delta;
            InputState.BeginFrame();
            behaviours.RemoveAll(b => b.destroyed);
            animators.RemoveAll(a => a.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            Time.deltaTime = delta;
            Time.time = now;
            RunStarts();
            Time.deltaTime = Time.fixedDeltaTime;
            while (Time.fixedTime + Time.fixedDeltaTime <= now + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.time = Time.fixedTime;
                Broadcast("FixedUpdate");
            }
            Time.deltaTime = delta;
            Time.time = now;
            RunStarts();
            Broadcast("Update");
            webRequests.RemoveAll(r => r.Poll());
            Coroutines.Resume(false);
            Coroutines.RunInvokes();
            DOTween.Update(delta);
            foreach (Animator a in animators.ToArray())
            {
                if (!a.destroyed && a.isActiveAndEnabled)
                {
                    a.Update(delta);
                }
            }
            Broadcast("LateUpdate");
            inEndOfFrame = true;
            Coroutines.Resume(true);
            inEndOfFrame = false;
            ProcessDestroys();
            SwitchScene();
            InputState.EndFrame();
            inFrame = false;
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            string trace = e.StackTrace?.Split('\n')[0].Trim();
            errors.Add(e.ToString());
            Debug.LogError(e.GetType().Name + ": " + e.Message + (string.IsNullOrEmpty(trace) ? "" : " (" + trace + ")"));
        }

        internal static void Reset()
        {
            pendingScene = null;
            pendingOps.Clear();
            deferDepth = 0;
            assetDepth = 0;
            foreach (GameObject root in roots.ToArray())
            {
                DestroyNow(root);
            }
            roots.Clear();
            behaviours.Clear();
            animators.Clear();
            colliders.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            resources.Clear();
            placeholders.Clear();
            webRequests.Clear();
            Coroutines.Clear();
            activeScene = "";
            errors.Clear();
        }
    }

    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most derived instance method of that name and parameter count, any visibility.</summary>
        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            if (s_Cache.TryGetValue((type, name, paramCount), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Cache[(type, name, paramCount)] = found;
            return found;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = Find(mb.GetType(), message, 0);
            if (m == null)
            {
                return;
            }
            try
            {
                // The return value is dropped, so a Start written as an IEnumerator only builds
                // its iterator and none of its body runs, unlike Unity, which runs such a Start as
                // a coroutine.
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                World.LogException(e);
            }
        }
    }

    internal static class InputState
    {
        internal static readonly bool[] held = new bool[3];
        internal static readonly bool[] down = new bool[3];
        internal static readonly bool[] up = new bool[3];
        internal static readonly bool[] pendingDown = new bool[3];
        internal static readonly bool[] pendingUp = new bool[3];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static bool uiPressed;

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                down[i] = pendingDown[i];
                up[i] = pendingUp[i];
                pendingDown[i] = pendingUp[i] = false;
            }
            keys.Clear();
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void EndFrame()
        {
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keys.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            Array.Clear(held, 0, 3);
            Array.Clear(pendingDown, 0, 3);
            Array.Clear(pendingUp, 0, 3);
            pendingKeys.Clear();
            uiPressed = false;
        }
    }
}
