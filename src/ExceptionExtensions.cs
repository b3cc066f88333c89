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
    }
}
