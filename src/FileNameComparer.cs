using System.Collections.Generic;
using System.IO;

/// <summary>
/// Compares files by directory first, then by full path, in natural sort order.
/// </summary>
internal sealed class FileNameComparer : IComparer<FileInfo>
{
    private static readonly FileNameComparer instance = new FileNameComparer();

    public static FileNameComparer Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Files in different directories are ordered by directory alone; only files in the same
    /// directory are compared by full path.
    /// </summary>
    public int Compare(FileInfo x, FileInfo y)
    {
        if (x.DirectoryName != y.DirectoryName)
            return NativeMethods.StrCmpLogicalW(x.DirectoryName, y.DirectoryName);

        // StrCmpLogicalW compares digit runs as numbers, so "file2" sorts before "file10".
        return NativeMethods.StrCmpLogicalW(x.FullName, y.FullName);
    }
}
