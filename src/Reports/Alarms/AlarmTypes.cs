namespace LORRIRIA.Reports.Alarms
{
    /// <summary>
    /// The alarm a reading is in.
    /// </summary>
    public enum AlarmTypes
    {
        None
    }
}
