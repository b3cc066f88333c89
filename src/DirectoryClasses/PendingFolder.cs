using System;
using LORRIRIA.Database;

namespace LORRIRIA.DirectoryClasses
{
    /// <summary>
    /// The special folders' view models (recycle bins, search results, hidden roots) are made
    /// without arguments; <see cref="Create"/> hands their constructors the folder and its parent
    /// through here.
    /// </summary>
    internal static class PendingFolder
    {
        [ThreadStatic] internal static Directory Directory;
        [ThreadStatic] internal static DirectoryViewModel Parent;

        internal static T Create<T>(Directory directory, DirectoryViewModel parent) where T : DBDirectoryViewModel, new()
        {
            Directory = directory;
            Parent = parent;
            try
            {
                return new T();
            }
            finally
            {
                Directory = null;
                Parent = null;
            }
        }
    }
}
