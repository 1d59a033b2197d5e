/*
 * Lets a grid bound to the list sort it: ApplySortCore reorders the underlying Items by the chosen
 * property's value, stores the state that BindingList reports through the Core properties, and
 * raises one Reset so the bound control redraws all rows. RemoveSortCore only clears the flags and
 * keeps the current order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common
{
    /// <summary>
    /// BindingList that a bound grid can sort through IBindingList.ApplySort, ordering the items
    /// by the value of the chosen property.
    /// </summary>
    public class UacsSortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;

        public UacsSortableBindingList() { }

        public UacsSortableBindingList(IList<T> list) : base(list) { }

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return isSorted; } }
        protected override PropertyDescriptor SortPropertyCore { get { return sortProperty; } }
        protected override ListSortDirection SortDirectionCore { get { return sortDirection; } }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // The property values are compared as objects with the default comparer, so they must
            // be comparable with each other; equal values keep their previous order.
            List<T> sorted = (direction == ListSortDirection.Ascending)
                ? Items.OrderBy(x => prop.GetValue(x)).ToList()
                : Items.OrderByDescending(x => prop.GetValue(x)).ToList();
            // Working on Items bypasses the per-item ListChanged events; with the IList
            // constructor, Items is the list that was passed in, so that list is the one
            // reordered.
            Items.Clear();
            sorted.ForEach(Items.Add);

            isSorted = true;
            sortProperty = prop;
            sortDirection = direction;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // sortDirection is left as it was; only the flag and the property are cleared.
            isSorted = false;
            sortProperty = null;
        }
    }
}
