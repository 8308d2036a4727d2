using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALNERO.Common.Logic.Tools
{
    /// <summary>
    /// Keeps objects that must be disposed when the program ends; Cleanup disposes those still registered,
    /// the last registered first.
    /// </summary>
    public static class AutoDispose
    {
        private static readonly object lockObject = new object();
        private static readonly SortedDictionary<int, object> registered = new SortedDictionary<int, object>();
        private static int nextId = 1;

        /// <summary>
        /// Registers the object and returns the id that Remove takes.
        /// </summary>
        public static int Add(object item)
        {
            lock (lockObject)
            {
                int id = nextId++;
                registered.Add(id, item);
                return id;
            }
        }

        /// <summary>
        /// Forgets the object registered under the id, without disposing it.
        /// </summary>
        public static void Remove(int id)
        {
            lock (lockObject)
            {
                registered.Remove(id);
            }
        }

        /// <summary>
        /// Disposes every registered object, the last registered first, and empties the register.
        /// </summary>
        public static void Cleanup()
        {
            List<object> items;
            lock (lockObject)
            {
                items = registered.Values.Reverse().ToList();
                registered.Clear();
            }

            foreach (object item in items)
            {
                (item as IDisposable)?.Dispose();
            }
        }
    }
}
