namespace LORRIRIA.Reports.PrintTemplates
{
    /// <summary>
    /// What the printed pages of a grid report know of the grid: whether its alarms column shows.
    /// </summary>
    public class GridPrintInfo
    {
        public bool IsAlarmsColumnVisible { get; set; }
    }
}
