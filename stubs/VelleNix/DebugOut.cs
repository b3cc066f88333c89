// Stand-in for VelleNix.DebugOut (the VelleNix device SDK, not available): debugging messages,
// written to the debug output.
using System.Diagnostics;

namespace VelleNix
{
    public enum DebugLevel
    {
        Debug
    }

    public static class DebugOut
    {
        public static void WriteLine(string category, string message)
        {
            Debug.WriteLine(message, category);
        }

        public static void WriteLine(DebugLevel level, string message)
        {
            Debug.WriteLine(message, level.ToString());
        }
    }
}
