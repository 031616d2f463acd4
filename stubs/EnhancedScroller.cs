// Stand-in for EnhancedUI / EnhancedScroller (headless): SmallList, the scroller (visible window of cells under "Container"), cell views.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        private T[] data = new T[0];
        public int Count;

        public T this[int i]
        {
            get { return data[i]; }
        }

        public void Add(T item)
        {
            if (Count == data.Length)
            {
                System.Array.Resize(ref data, Count == 0 ? 4 : Count * 2);
            }
            data[Count++] = item;
        }

        public void Clear()
        {
            Count = 0;
        }
    }
}

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        [System.NonSerialized] internal EnhancedScrollerCellView prefab;
    }

    /// <summary>Vertical scroller at position 0: ReloadData asks the delegate for the cells that fit in its RectTransform height.</summary>
    public class EnhancedScroller : MonoBehaviour
    {
        [System.NonSerialized] private readonly List<EnhancedScrollerCellView> m_Active = new List<EnhancedScrollerCellView>();
        [System.NonSerialized] private readonly List<EnhancedScrollerCellView> m_Recycled = new List<EnhancedScrollerCellView>();

        [field: System.NonSerialized]
        public IEnhancedScrollerDelegate Delegate { get; set; }

        /// <summary>A plain value: the cells are always laid out from position 0.</summary>
        public float ScrollPosition { get; set; }

        private Transform Container
        {
            get
            {
                Transform c = transform.Find("Container");
                if (c == null)
                {
                    c = new GameObject("Container", typeof(RectTransform)).transform;
                    c.SetParent(transform, false);
                }
                return c;
            }
        }

        /// <summary>
        /// scrollPositionFactor is ignored and only the cells from index 0 that fit the height are
        /// built; EnhancedScroller itself restores the scroll position from the factor and adds
        /// cells as the view scrolls.
        /// </summary>
        public void ReloadData(float scrollPositionFactor = 0f)
        {
            foreach (EnhancedScrollerCellView view in m_Active)
            {
                if (view != null)
                {
                    view.gameObject.SetActive(false);
                    m_Recycled.Add(view);
                }
            }
            m_Active.Clear();
            if (Delegate == null)
            {
                return;
            }
            float viewport = transform is RectTransform rt ? rt.rect.height : 0f;
            int count = Delegate.GetNumberOfCells(this);
            float offset = 0f;
            for (int i = 0; i < count && (i == 0 || offset < viewport); i++)
            {
                float size = Delegate.GetCellViewSize(this, i);
                EnhancedScrollerCellView view = Delegate.GetCellView(this, i, i);
                view.transform.SetParent(Container, false);
                if (view.transform is RectTransform vrt)
                {
                    vrt.anchoredPosition = new Vector2(0f, -offset);
                }
                view.gameObject.SetActive(true);
                m_Active.Add(view);
                offset += size;
            }
        }

        /// <summary>Reuses a recycled view made from the same prefab, or instantiates one under Container.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            // Recycled views are matched by prefab reference here; EnhancedScroller matches them
            // by the prefab's cellIdentifier string.
            EnhancedScrollerCellView view = m_Recycled.Find(v => v != null && v.prefab == cellPrefab);
            if (view != null)
            {
                m_Recycled.Remove(view);
                view.gameObject.SetActive(true);
                return view;
            }
            view = Instantiate(cellPrefab, Container);
            view.prefab = cellPrefab;
            return view;
        }
    }
}
