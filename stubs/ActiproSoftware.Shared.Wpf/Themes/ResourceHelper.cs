// Stand-in for ActiproSoftware.Windows.ResourceHelper (the Actipro WPF controls, not available).
using System.Reflection;

namespace ActiproSoftware.Windows
{
    public static class ResourceHelper
    {
        /// <summary>The base of pack URIs into the assembly's resources, e.g. "/LORRIRIA;component/".</summary>
        public static string GetLocationUriStringBase(Assembly assembly)
        {
            return "/" + assembly.GetName().Name + ";component/";
        }
    }
}
