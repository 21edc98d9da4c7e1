using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace UcClient
{
    /// <summary>
    /// A BindingList that grids can sort by a column: sorting orders the items by the property's
    /// value (stable, so equal values keep their order) and raises a reset.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool m_isSorted;
        private ListSortDirection m_sortDirection;
        private PropertyDescriptor m_sortProperty;

        public SortableBindingList()
        {
        }

        public SortableBindingList(IList<T> list) : base(list)
        {
        }

        /// <summary>Adds the items with one list-changed reset at the end instead of one event per item.</summary>
        public void AddRange(IEnumerable<T> items)
        {
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                foreach (T item in items)
                    Add(item);
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }
            ResetBindings();
        }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => m_isSorted;
        protected override ListSortDirection SortDirectionCore => m_sortDirection;
        protected override PropertyDescriptor SortPropertyCore => m_sortProperty;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            var sorted = direction == ListSortDirection.Ascending
                ? Items.OrderBy(item => prop.GetValue(item), Comparer<object>.Default).ToList()
                : Items.OrderByDescending(item => prop.GetValue(item), Comparer<object>.Default).ToList();
            Items.Clear();
            foreach (T item in sorted)
                Items.Add(item);
            m_sortProperty = prop;
            m_sortDirection = direction;
            m_isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            m_isSorted = false;
            m_sortProperty = null;
        }
    }
}
