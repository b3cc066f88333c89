/*
 * Declares Windows API calls for natural string comparison, path shortening, GDI object deletion
 * and reading the cursor position, plus a two-int struct for the cursor point.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

[SuppressUnmanagedCodeSecurity]
internal static class NativeMethods
{
    /// <summary>
    /// Compares digits numerically, so "file2" sorts before "file10"; returns negative, zero or
    /// positive.
    /// </summary>
    [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern int StrCmpLogicalW(string psz1, string psz2);

    [DllImport("shlwapi.dll")]
    public static extern bool PathCompactPathEx(StringBuilder pszOut, string pszSrc, int cchMax, int dwFlags);

    [DllImport("gdi32")]
    public static extern int DeleteObject(IntPtr hObject);

    [DllImport("user32")]
    public static extern int GetCursorPos(ref CursorPoint point);

    public struct CursorPoint
    {
        private int x;
        private int y;

        public int X
        {
            get { return x; }
            set { x = value; }
        }

        public int Y
        {
            get { return y; }
            set { y = value; }
        }
    }
}
