namespace NorneFen.UI
{
    /// <summary>
    /// One data row of a UIGrid: its place in the grid and the item showing it.
    /// </summary>
    public class UIGridItemData
    {
        public int index;
        public UIGridItem gridItem;
    }
}
