using System;

namespace LORRIRIA
{
    public static class ExceptionExtensions
    {
        /// <summary>The message of the exception at the root of the chain of inner exceptions.</summary>
        public static string GetInnerMessage(this Exception exception)
        {
            return exception.GetBaseException().Message;
        }

        /// <summary>Whether the exception leaves the process in a state nothing should go on in.</summary>
        public static bool IsCriticalException(this Exception exception)
        {
            return VelleNix.Utils.IsCriticalException(exception);
        }
    }
}
