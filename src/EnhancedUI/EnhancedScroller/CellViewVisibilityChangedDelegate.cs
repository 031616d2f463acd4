namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// Delegate for broadcasting that a cell view has changed its visibility state
    /// </summary>
    /// <param name="cellView">The cell view that was changed</param>
    public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);
}
