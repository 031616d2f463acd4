using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SelectionDemo
{
    /// <summary>
    /// Delegate used by the selection demo to be notified when a cell has been selected
    /// </summary>
    /// <param name="cellView">The cell view that has been selected</param>
    public delegate void SelectedDelegate(EnhancedScrollerCellView cellView);
}
