/*
 * Keeps a canvas hidden from Awake onward and moves its transform to a screen point plus an
 * offset. The point is pushed back when the content rect would sit too close to a screen edge.
 */
#region Namespaces

using UnityEngine;

#endregion

namespace TowerDefense.UI
{
    /// <summary>
    /// A canvas that moves into the screen
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class MovingCanvas : MonoBehaviour
    {
        #region Private fields

        private Canvas m_Canvas;

        #endregion

        #region Public fields

        public RectTransform content;
        public Vector2 offset;

        #endregion

        #region Public properties

        /// <summary>
        /// Looks up the Canvas lazily, so this works even when called before Awake;
        /// RequireComponent ensures a Canvas is present.
        /// </summary>
        public bool canvasEnabled
        {
            get
            {
                if (m_Canvas == null) m_Canvas = GetComponent<Canvas>();

                return m_Canvas.enabled;
            }
            set
            {
                if (m_Canvas == null) m_Canvas = GetComponent<Canvas>();

                m_Canvas.enabled = value;
            }
        }

        #endregion

        #region Public methods

        public void TryMove(Vector3 position)
        {
            var rect = content.rect;
            position += (Vector3) offset;
            rect.position = position;

            // Example: content width 200 and a shifted x of 50 give xMin 50, which is below 100,
            // so x becomes 100. The checks use the unclamped rect, so if both x tests fire, the
            // second assignment wins.
            if (rect.xMin < rect.width * 0.5f) position.x = rect.width * 0.5f;

            if (rect.xMax > Screen.width - rect.width * 0.5f) position.x = Screen.width - rect.width * 0.5f;

            if (rect.yMin < rect.height * 0.5f) position.y = rect.height * 0.5f;

            if (rect.yMax > Screen.height - rect.height * 0.5f) position.y = Screen.height - rect.height * 0.5f;

            transform.position = position;
        }

        #endregion

        #region Protected methods

        protected virtual void Awake()
        {
            canvasEnabled = false;
        }

        #endregion
    }
}
