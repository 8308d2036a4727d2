using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// A binding list over a list of items that can be sorted in their natural order; the list
    /// given is the one kept, so changes reach it.
    /// </summary>
    public class SortedBindingList<T> : BindingList<T>
        where T : IComparable<T>
    {
        private readonly List<T> items;

        public SortedBindingList(List<T> items)
            : base(items)
        {
            this.items = items;
        }

        /// <summary>
        /// Sorts the items and tells the bound controls.
        /// </summary>
        public void Sort()
        {
            items.Sort();
            ResetBindings();
        }
    }
}
