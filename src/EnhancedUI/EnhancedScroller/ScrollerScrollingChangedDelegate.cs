using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// The delegate for broadcasting that the scroller has changed scrolling state
    /// </summary>
    /// <param name="scroller">The scroller that changed</param>
    /// <param name="scrolling">Whether or not it is scrolling</param>
    public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);
}
