namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Where a line's label stands.
    /// </summary>
    public enum GraphLineLabelPosition
    {
        TopLeft,
        BottomRight
    }
}
