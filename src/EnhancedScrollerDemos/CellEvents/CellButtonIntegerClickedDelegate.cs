namespace EnhancedScrollerDemos.CellEvents
{
    /// <summary>
    /// Delegate to be hooked up to the button on the cell view to report an integer value back to the scroller
    /// </summary>
    /// <param name="value">Value sent back to the scroller</param>
    public delegate void CellButtonIntegerClickedDelegate(int value);
}
