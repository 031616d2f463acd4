// Stand-in for the Unity engine (headless): StandIn.Engine, the driver through which the host and the tests start and play the game.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>Builds scenes and prefabs, runs frames on one clock, and feeds input; everything the engine would do.</summary>
    public static class Engine
    {
        /// <summary>Full texts of the exceptions thrown by game code (messages, coroutines, callbacks) since Reset.</summary>
        public static IReadOnlyList<string> Errors => World.errors;

        /// <summary>True while a web request is in flight (its reply comes in real time, not on the frame clock).</summary>
        public static bool WebRequestsPending => World.webRequests.Count > 0;

        /// <summary>The mouse position in screen pixels, read through Input.mousePosition.</summary>
        public static Vector3 MousePosition { get; set; }

        /// <summary>A fresh world: destroys every object, clears scenes, resources, PlayerPrefs, time, tweens, input and pending loads.</summary>
        public static void Reset()
        {
            World.Reset();
            DOTween.Clear();
            PlayerPrefs.DeleteAll();
            InputState.Reset();
            MousePosition = Vector3.zero;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = Time.fixedTime = 0f;
            Time.frameCount = 0;
            Screen.SetResolution(1080, 1920, false);
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.targetFrameRate = -1;
            EventSystem.current = null;
            UnityEngine.Random.InitState(0);
            World.errors.Clear();
        }

        /// <summary>Registers a scene: build creates its root objects; Awake/OnEnable run only after build returns.</summary>
        public static void RegisterScene(string name, Action build)
        {
            World.scenes[name] = build;
        }

        /// <summary>Loads a registered scene now (at the end of the frame when called during one), like SceneManager.LoadScene.</summary>
        public static void LoadScene(string name)
        {
            if (World.inFrame)
            {
                World.RequestScene(name, null);
            }
            else
            {
                World.LoadSceneNow(name);
            }
        }

        /// <summary>Makes asset loadable by Resources.Load(path).</summary>
        public static void RegisterResource(string path, Object asset)
        {
            World.resources[path] = asset;
        }

        /// <summary>Builds a prefab: a GameObject tree outside every scene (no lifecycle, no Update, not found by Find), only a source
        /// for Instantiate; fill adds children, components and fields; ui gives the root a RectTransform. Registered as a resource
        /// under path unless path is null.</summary>
        public static GameObject Prefab(string path, Action<GameObject> fill, bool ui = false)
        {
            World.assetDepth++;
            GameObject root;
            try
            {
                string name = path == null ? "Prefab" : path.Substring(path.LastIndexOf('/') + 1);
                root = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
                fill?.Invoke(root);
            }
            finally
            {
                World.assetDepth--;
            }
            if (path != null)
            {
                RegisterResource(path, root);
            }
            return root;
        }

        /// <summary>Runs one frame: FixedUpdate steps, Update, coroutines, Invoke timers, tweens, Animators, LateUpdate,
        /// end-of-frame coroutines, due Destroys, then a pending scene switch.</summary>
        public static void Step(float dt = 1f / 60f)
        {
            World.Frame(dt);
        }

        /// <summary>Steps 1/60 s frames until that much unscaled time has passed (also when timeScale is 0).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60f - 1e-3f);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>Holds or releases a mouse button (0 left, 1 right, 2 middle); GetMouseButtonDown/Up are true for the next frame.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (InputState.held[button] != down)
            {
                InputState.held[button] = down;
                (down ? InputState.pendingDown : InputState.pendingUp)[button] = true;
            }
        }

        /// <summary>Presses a key: GetKeyDown and GetKey are true during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            InputState.pendingKeys.Add(key);
        }

        /// <summary>Sends OnPointerDown to target or its nearest ancestor with a handler; IsPointerOverGameObject is true until PointerUp.</summary>
        public static void PointerDown(GameObject target)
        {
            InputState.uiPressed = true;
            Execute<IPointerDownHandler>(target, Pointer(target), (h, d) => h.OnPointerDown(d));
        }

        /// <summary>Sends OnPointerUp to target or its nearest ancestor with a handler and ends the press.</summary>
        public static void PointerUp(GameObject target)
        {
            Execute<IPointerUpHandler>(target, Pointer(target), (h, d) => h.OnPointerUp(d));
            InputState.uiPressed = false;
        }

        /// <summary>Down, up, then OnPointerClick (Button: onClick if active and interactable); false if nothing took the click.</summary>
        public static bool Click(GameObject target)
        {
            PointerDown(target);
            PointerUp(target);
            bool clicked = Execute<IPointerClickHandler>(target, Pointer(target), (h, d) => h.OnPointerClick(d)) != null;
            if (!clicked)
            {
                Debug.LogWarning("Click: nothing on '" + target?.name + "' takes a click");
            }
            return clicked;
        }

        /// <summary>Drags a UI object to a screen point over a few frames: down, begin drag, drag steps (entering dropTarget
        /// halfway), end drag, up, then exit from dropTarget. enterEventCamera is the source canvas's camera, if any.</summary>
        public static void DragUI(GameObject source, Vector2 toScreenPoint, GameObject dropTarget)
        {
            const int steps = 4;
            PointerEventData data = Pointer(source);
            Vector2 start = data.position;
            InputState.uiPressed = true;
            Execute<IPointerDownHandler>(source, data, (h, d) => h.OnPointerDown(d));
            Execute<IBeginDragHandler>(source, data, (h, d) => h.OnBeginDrag(d));
            for (int i = 1; i <= steps; i++)
            {
                Vector2 next = Vector2.Lerp(start, toScreenPoint, (float)i / steps);
                data.delta = next - data.position;
                data.position = next;
                Execute<IDragHandler>(source, data, (h, d) => h.OnDrag(d));
                if (i == steps / 2 && dropTarget != null)
                {
                    data.pointerEnter = dropTarget;
                    Execute<IPointerEnterHandler>(dropTarget, data, (h, d) => h.OnPointerEnter(d));
                }
                Step();
            }
            Execute<IEndDragHandler>(source, data, (h, d) => h.OnEndDrag(d));
            Execute<IPointerUpHandler>(source, data, (h, d) => h.OnPointerUp(d));
            InputState.uiPressed = false;
            if (dropTarget != null)
            {
                Execute<IPointerExitHandler>(dropTarget, data, (h, d) => h.OnPointerExit(d));
            }
        }

        /// <summary>Wires call into ev as the editor does (a persistent call): Instantiate rebinds it to the clone's objects.</summary>
        public static void Wire(UnityEventBase ev, Delegate call)
        {
            ev.persistent.Add(call);
        }

        /// <summary>Sends OnApplicationQuit to every behaviour (call at host shutdown).</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in World.behaviours.ToArray())
            {
                if (mb.awoken && !mb.destroyed)
                {
                    Messages.Send(mb, "OnApplicationQuit");
                }
            }
        }

        internal static void Write(string line)
        {
            Console.WriteLine(line);
        }

        private static PointerEventData Pointer(GameObject target)
        {
            Vector2 at = target != null ? (Vector2)target.transform.position : (Vector2)MousePosition;
            Camera cam = target?.GetComponentInParent<Canvas>()?.worldCamera ?? target?.GetComponentInParent<Camera>();
            return new PointerEventData(EventSystem.current)
            {
                position = at,
                enterEventCamera = cam
            };
        }

        /// <summary>Like ExecuteEvents.ExecuteHierarchy: the first object from target upwards with an active handler gets the event.</summary>
        private static GameObject Execute<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call) where T : class
        {
            for (Transform t = target != null ? target.transform : null; t != null; t = t.parent)
            {
                var handlers = new List<T>();
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    {
                        handlers.Add(h);
                    }
                }
                if (handlers.Count == 0)
                {
                    continue;
                }
                foreach (T h in handlers)
                {
                    try
                    {
                        call(h, data);
                    }
                    catch (Exception e)
                    {
                        World.LogException(e);
                    }
                }
                return t.gameObject;
            }
            return null;
        }
    }
}
