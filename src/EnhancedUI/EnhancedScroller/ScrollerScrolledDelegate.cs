using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// Used to plug into the scroller to be notified when the scroller has scrolled
    /// </summary>
    /// <param name="scroller">The scroller itself</param>
    /// <param name="val">The normalized position of the scroller</param>
    /// <param name="scrollPosition">The scroll position of the scroller</param>
    public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);
}
