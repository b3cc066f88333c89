namespace LORRIRIA.DirectoryClasses
{
    /// <summary>
    /// When a dataset started, as the dataset list groups it: a day of this week (the values 0 to
    /// 6 equal DayOfWeek's), today, yesterday, last week or older.
    /// </summary>
    public enum DatasetRelativeDate
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Today,
        Yesterday,
        LastWeek,
        Older
    }
}
