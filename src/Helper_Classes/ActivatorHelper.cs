using System;
using System.Collections.Generic;
using System.Linq;

namespace LORRIRIA.Helper_Classes
{
    public static class ActivatorHelper
    {
        /// <summary>
        /// A new instance of each class of the program that is a <typeparamref name="T"/> and can be
        /// made without arguments.
        /// </summary>
        public static IEnumerable<T> Activate<T>()
        {
            return typeof(T).Assembly.GetTypes()
                .Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (T)Activator.CreateInstance(t));
        }
    }
}
