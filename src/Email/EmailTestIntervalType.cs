namespace LORRIRIA.Email
{
    /// <summary>
    /// The unit in which the interval of the e-mail test is given.
    /// </summary>
    public enum EmailTestIntervalType
    {
        Minutes,
        Hours,
        Days
    }
}
