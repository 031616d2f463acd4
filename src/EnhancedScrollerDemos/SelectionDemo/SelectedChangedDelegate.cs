namespace EnhancedScrollerDemos.SelectionDemo
{
    /// <summary>
    /// Broadcasts to the scroller or scroller parent that the cell has received a change in
    /// selection state
    /// </summary>
    /// <param name="val">Whether this cell is selected or not</param>
    public delegate void SelectedChangedDelegate (bool val);
}
