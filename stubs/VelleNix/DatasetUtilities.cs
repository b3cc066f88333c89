// Stand-in for the dataset helpers of VelleNix.Utilities (the VelleNix device SDK, not available).
namespace VelleNix.Utilities
{
    public static class DatasetUtilities
    {
        /// <summary>
        /// The dataset as reports show it. The stand-in's loggers give their readings in the
        /// channels' display units already, so it is the dataset itself.
        /// </summary>
        public static Dataset PrepareForDisplay(this Dataset dataset)
        {
            return dataset;
        }
    }
}
