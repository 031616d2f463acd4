namespace EnhancedScrollerDemos.CellEvents
{
    /// <summary>
    /// Delegate to be hooked up to the button on the cell view to report a text value back to the scroller
    /// </summary>
    /// <param name="value">Value sent back to the scroller</param>
    public delegate void CellButtonTextClickedDelegate(string value);
}
