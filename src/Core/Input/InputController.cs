using System;
using Core.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Core.Input {
    /// <summary>
    /// Reads the engine's mouse each frame and raises pointer events. A press that moves more than
    /// dragThreshold pixels from where it started becomes a drag; a release that is not a drag and
    /// comes within tapTime is a tap. released is raised on every release, drag or not.
    /// </summary>
    public class InputController : Singleton<InputController> {
        const int k_MouseButtonCount = 3;

        public float dragThreshold = 10f;

        /// <summary>
        /// Unscaled seconds, so slow motion and pause do not change what counts as a tap.
        /// </summary>
        public float tapTime = 0.3f;

        public event Action<PointerActionInfo> pressed;
        public event Action<PointerActionInfo> released;
        public event Action<PointerActionInfo> tapped;
        public event Action<PointerActionInfo> startedDrag;
        public event Action<PointerActionInfo> dragged;
        public event Action<PointerInfo> mouseMoved;

        /// <summary>
        /// The cursor, kept up to date whether or not a button is held.
        /// </summary>
        public PointerInfo basicMouseInfo { get; private set; }

        /// <summary>
        /// Null while the button is up.
        /// </summary>
        readonly MouseButtonInfo[] m_MouseButtons = new MouseButtonInfo[k_MouseButtonCount];

        protected override void Awake() {
            base.Awake();
            Vector2 position = UnityEngine.Input.mousePosition;
            basicMouseInfo = new MouseCursorInfo { currentPosition = position, previousPosition = position };
        }

        void Update() {
            Vector2 position = UnityEngine.Input.mousePosition;
            MovePointer(basicMouseInfo, position);
            if (basicMouseInfo.delta != Vector2.zero && mouseMoved != null) {
                mouseMoved(basicMouseInfo);
            }

            for (int i = 0; i < k_MouseButtonCount; i++) {
                if (UnityEngine.Input.GetMouseButtonDown(i)) {
                    m_MouseButtons[i] = new MouseButtonInfo {
                        mouseButtonId = i,
                        currentPosition = position,
                        previousPosition = position,
                        startPosition = position,
                        startTime = Time.unscaledTime,
                        startedOverUI = EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(-i - 1)
                    };
                    Raise(pressed, m_MouseButtons[i]);
                }

                MouseButtonInfo info = m_MouseButtons[i];
                if (info == null) {
                    continue;
                }
                MovePointer(info, position);
                if (!info.isDrag && (position - info.startPosition).magnitude > dragThreshold) {
                    info.isDrag = true;
                    Raise(startedDrag, info);
                } else if (info.isDrag && info.delta != Vector2.zero) {
                    Raise(dragged, info);
                }

                if (UnityEngine.Input.GetMouseButtonUp(i)) {
                    m_MouseButtons[i] = null;
                    if (!info.isDrag && Time.unscaledTime - info.startTime <= tapTime) {
                        Raise(tapped, info);
                    }
                    Raise(released, info);
                }
            }
        }

        static void MovePointer(PointerInfo pointer, Vector2 position) {
            pointer.previousPosition = pointer.currentPosition;
            pointer.currentPosition = position;
            pointer.delta = position - pointer.previousPosition;
        }

        static void Raise(Action<PointerActionInfo> gesture, PointerActionInfo pointer) {
            if (gesture != null) {
                gesture(pointer);
            }
        }
    }
}
