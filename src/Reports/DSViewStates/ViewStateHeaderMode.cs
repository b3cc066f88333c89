namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// What a view's column or legend header shows.
    /// </summary>
    public enum ViewStateHeaderMode
    {
        Name,
        Description
    }
}
