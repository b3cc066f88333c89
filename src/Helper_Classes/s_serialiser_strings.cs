namespace LORRIRIA.Helper_Classes
{
    /// <summary>The keys value lines are stored under.</summary>
    internal static class s_serialiser_strings
    {
        public const string AggregateChannels = "AggregateChannels";
    }
}
