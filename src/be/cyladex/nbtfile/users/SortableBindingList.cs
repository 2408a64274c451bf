/*
 * Keeps the user and group models shown in a bound list, adds sorting and lookups, and re-raises
 * list changes with the removed item attached. Both constructors hook the base ListChanged event.
 * RemoveItem stores the item about to go, and the handler puts it into the args of the ItemDeleted
 * notification and then clears it. ApplySortCore sorts the backing list in place with a
 * UserComparer, reverses it for descending order, and raises a Reset so bound views reload.
 * GetGroupById and GetGroupByName scan the items in order and return the model object of the first
 * match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// Items are UserGroupModelBase models; the lookups below return their ModelObject, not the
    /// model itself.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T> where T : UserGroupModelBase
    {
        /// <summary>
        /// Declared on this class, this event hides the inherited ListChanged. Handlers attached
        /// through a SortableBindingList reference get SortableListChangedEventArgs, while those
        /// attached through BindingList or IBindingList still get the plain base event.
        /// </summary>
        public event SortableListChangedEventHandler ListChanged;
        /// <summary>
        /// Item captured by RemoveItem just before base removal; read and reset by
        /// list_listChanged.
        /// </summary>
        private Object deletedObject;

        // Constructors
        public SortableBindingList()
        {
            this.Initialize();
        }

        public SortableBindingList(IList<T> list)
            : base(list)
        {
            this.Initialize();
        }

        private void Initialize()
        {
            // Must run in every constructor, otherwise the hiding ListChanged event is never
            // raised.
            base.ListChanged += new ListChangedEventHandler(list_listChanged);
        }

        // Handler method for the base class' ListChanged event
        void list_listChanged(object sender, ListChangedEventArgs e)
        {
            if (ListChanged != null)
            {
                // Only a deletion carries the captured item; every other change type gets null.
                if (e.ListChangedType == ListChangedType.ItemDeleted)
                {
                    ListChanged(sender, new SortableListChangedEventArgs(e, deletedObject));
                }
                else
                {
                    ListChanged(sender, new SortableListChangedEventArgs(e, null));
                }
            }
            // Cleared after every base notification, even with no subscribers, so an item captured
            // for one removal cannot ride along on a later event.
            deletedObject = null;
        }

        /// <summary>
        /// Returns the user or group of the first item with this id, or null when none matches.
        /// </summary>
        internal TGroup GetGroupById<TGroup>(int id) where TGroup : UserGroupBase
        {
            // Linear scan in list order; with duplicate ids the first one wins.
            foreach (UserGroupModelBase item in this.Items)
            {
                if (item.GetId() == id)
                {
                    // The double cast lets the generic type compile; if ModelObject is not a
                    // TGroup it throws InvalidCastException instead of returning null.
                    return (TGroup)(object)item.ModelObject;
                }
            }
            return null;
        }

        internal TGroup GetGroupByName<TGroup>(string name) where TGroup : UserGroupBase
        {
            // A null name returns null; otherwise the match is exact and case-sensitive on
            // item.Name.
            if (name != null)
            {
                foreach (UserGroupModelBase item in this.Items)
                {
                    if (name.Equals(item.Name))
                    {
                        return (TGroup)(object)item.ModelObject;
                    }
                }
            }
            return null;
        }


        // private members to hold sort state information
        private bool isSortedValue;
        private ListSortDirection sortDirectionValue;
        private PropertyDescriptor sortPropertyValue;

        // Overrides
        protected override bool SupportsSortingCore
        {
            get
            {
                // Tells binding consumers that ApplySort may be called on this list.
                return true;
            }
        }

        protected override bool IsSortedCore
        {
            get
            {
                return isSortedValue;
            }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return sortDirectionValue;
            }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return sortPropertyValue;
            }
        }

        protected override void RemoveSortCore()
        {
            // Only the recorded sort state is reset; the items stay in their current order.
            sortDirectionValue = ListSortDirection.Ascending;
            sortPropertyValue = null;
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {

            // Property and direction are stored before the type check, so they change even when
            // the sort below is skipped.
            sortPropertyValue = prop;
            sortDirectionValue = direction;

            // Only a backing List<UserModel> is sorted. When T is another model type, or the list
            // given to the constructor is not a List<UserModel>, the method returns without
            // sorting or raising an event.
            List<UserModel> items = this.Items as List<UserModel>;
            if (items == null)
            {
                return;
            }

            UserComparer userComparer = null;

            // The two proximity columns get comparers that read the nullable numbers from the
            // underlying User; any other property is compared through its descriptor, with ties
            // broken by name.
            switch (prop.Name)
            {
                case "ProximityCard":
                    userComparer = new UserComparer(UserPropertyColumnIndex.ProximityCard);
                    break;

                case "ProximityTag":
                    userComparer = new UserComparer(UserPropertyColumnIndex.ProximityTag);
                    break;

                default:
                    userComparer = new UserComparer(prop);
                    break;
            }
            // List.Sort is not stable, so items that compare equal may change their relative
            // order.
            items.Sort(userComparer);
            // Descending is the ascending result reversed: names B, A, C sort to A, B, C and then
            // become C, B, A, with null entries moving to the end.
            if (direction == ListSortDirection.Descending)
            {
                items.Reverse();
            }

            isSortedValue = true;
            // A Reset with index -1 tells bound controls to reread the whole list rather than one
            // row.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        private int Compare(T p1, T p2)
        {
            int result = CompareLow(p1, p2);
            if (sortDirectionValue == ListSortDirection.Descending)
            {
                result = -result;
            }
            return result;
        }

        private int CompareLow(T lhs, T rhs)
        {

            Object lhsValue = lhs == null ? null : this.sortPropertyValue.GetValue(lhs);
            Object rhsValue = rhs == null ? null : this.sortPropertyValue.GetValue(rhs);

            if (lhsValue == null)
            {
                if (rhsValue != null)
                {
                    // nulls go first
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            if (rhsValue == null)
            {
                // rhs goes first
                return 1;
            }

            if (lhsValue is System.IComparable)
            {
                return ((System.IComparable)lhsValue).CompareTo(rhsValue);
            }

            if (lhsValue.Equals(rhsValue))
            {
                return 0;
            }

            return lhsValue.ToString().CompareTo(rhsValue.ToString());
        }

        /// <summary>
        /// A new item is kept as added: Mono's DataGridView cancels the new item of its new row
        /// while its current cell stands on that row (as it commits the row, or leaves it), and a
        /// row taken away there fails it. VerifyDataValid drops the items left without a name.
        /// </summary>
        public override void CancelNew(int itemIndex)
        {
            EndNew(itemIndex);
        }

        protected override void RemoveItem(int index)
        {
            try
            {
                // If reading the item throws, the exception is swallowed and base.RemoveItem still
                // runs with whatever deletedObject already held.
                deletedObject = this[index];
            }
            catch (Exception)
            {
            }
            // When change events are enabled, base removal raises ItemDeleted right away, so the
            // handler sees the item stored just above.
            base.RemoveItem(index);
        }
    }

    /// <summary>
    /// Carries the base ListChangedEventArgs plus the removed item; it does not derive from
    /// EventArgs, and every property but DeletedObject reads through to the wrapped args.
    /// </summary>
    public class SortableListChangedEventArgs
    {
        private object deletedObjectValue;
        private ListChangedEventArgs args;

        public object DeletedObject
        {
            get
            {
                return deletedObjectValue;
            }
            private set
            {
                deletedObjectValue = value;
            }
        }

        // Constructor
        public SortableListChangedEventArgs(ListChangedEventArgs e, object deletedObject)
        {
            this.DeletedObject = deletedObject;
            // A null e is stored as given, and each forwarding property would then throw
            // NullReferenceException.
            this.args = e;
        }

        // Properties
        public ListChangedType ListChangedType
        {
            get
            {
                return this.args.ListChangedType;
            }
        }

        public int NewIndex
        {
            get
            {
                return this.args.NewIndex;
            }
        }

        public int OldIndex
        {
            get
            {
                return this.args.OldIndex;
            }
        }

        public PropertyDescriptor PropertyDescriptor
        {
            get
            {
                return this.args.PropertyDescriptor;
            }
        }

    }
}
