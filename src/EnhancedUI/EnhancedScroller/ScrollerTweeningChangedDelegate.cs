using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// The delegate to use for broadcasting when the scroller changes tweening state
    /// </summary>
    /// <param name="scroller">The scroller that changed</param>
    /// <param name="tweening">Whether or not it is tweening</param>
    public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);
}
