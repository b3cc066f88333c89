// Stand-in for VelleNix.Communications.CP2102_USB and CP2110 (the VelleNix device SDK, not
// available): the versions of the Silicon Labs USB bridge drivers and their API libraries. The
// simulated logger needs neither, so none is installed and each version is empty.
namespace VelleNix.Communications
{
    public static class CP2102_USB
    {
        public static string DriverVersionString
        {
            get { return string.Empty; }
        }

        public static string DLLVersionString
        {
            get { return string.Empty; }
        }
    }

    public static class CP2110
    {
        public static string DriverVersionString
        {
            get { return string.Empty; }
        }

        public static string DLLVersionString
        {
            get { return string.Empty; }
        }
    }
}
