// Stand-in for VelleNix.Utils (the VelleNix device SDK, not available): helpers shared by its users.
using System;
using System.Threading;

namespace VelleNix
{
    public static class Utils
    {
        /// <summary>Whether the exception leaves the process in a state nothing should go on in.</summary>
        public static bool IsCriticalException(this Exception ex)
        {
            return ex is OutOfMemoryException || ex is StackOverflowException || ex is ThreadAbortException || ex is AccessViolationException;
        }
    }
}
