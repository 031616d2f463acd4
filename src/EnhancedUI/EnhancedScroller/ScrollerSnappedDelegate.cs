using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// The delegate to use for checking for when the scroller snapped and which cell is active
    /// </summary>
    /// <param name="scroller">The scroller itself</param>
    /// <param name="cellIndex">The cell view index that is active</param>
    /// <param name="dataIndex">The data index that is active</param>
    public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);

}
