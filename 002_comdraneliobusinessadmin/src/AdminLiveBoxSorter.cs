/*
 * Sortable localized admin entity that ranks items by a nullable Order, and also carries a
 * nullable Priority, an optional OrderDate and a parent fixed at construction. Order and Priority
 * raise PropertyChanged only on a real change. OrderDate and IsModified are plain fields with no
 * notification and are not DataMembers. Comparison places items without an Order first and the
 * rest by ascending Order, so sorting a list of these objects with the default comparer follows
 * that rule.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace com.dranelio.business.admin
{
        /// <summary>
        /// SortObject for Live
        /// </summary>
        [DataContractAttribute]
        public class AdminLiveBoxSorter : AdminEntityLocalized, IComparable<AdminLiveBoxSorter>, IComparable
        {
            /// <summary>
            /// The field itself carries DataMember, so the parent is serialized even though Parent
            /// has no setter. Only the constructor assigns it.
            /// </summary>
            [DataMember]
            private AdminEntityLocalized _parent = null;
            private Nullable<DateTime> _orderDate;

            private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Order");
            private Nullable<Int32> _order = null;

            private bool _isModified;

            private static readonly PropertyChangedEventArgs _priorityPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Priority");
            private Nullable<Int32> _priority = null;

            /// <summary>
            /// Type and language go to the AdminEntityLocalized base. The parent is stored exactly
            /// as passed, including null.
            /// </summary>
            public AdminLiveBoxSorter(AdminDataType type, AdminLanguage language, AdminEntityLocalized parent)
                : base(type, language)
            {
                this._parent = parent;
            }

            public Nullable<DateTime> OrderDate
            {
                get { return _orderDate; }
                set { _orderDate = value; }
            }
            /// <summary>
            /// Gets / Sets the Order for the AdminLiveBoxSorter
            /// </summary>
            [DataMember]
            public Nullable<Int32> Order
            {
                get { return _order; }
                set
                {
                    // The lifted != treats null and null as equal, so clearing an already empty
                    // Order raises nothing.
                    if (_order != value)
                    {
                        _order = value;
                        RaisePropertyChanged(_orderPropertyChangedEventArgs);
                    }
                }
            }
            /// <summary>
            /// Gets the parent of the AdminLiveBoxSorter
            /// </summary>
            public AdminEntityLocalized Parent
            {
                get { return this._parent; }
            }

            public bool IsModified
            {
                get { return _isModified; }
                set { _isModified = value; }
            }

            [DataMember]
            public Nullable<Int32> Priority
            {
                get { return _priority; }
                set
                {
                    if (_priority != value)
                    {
                        _priority = value;
                        RaisePropertyChanged(_priorityPropertyChangedEventArgs);
                    }
                }
            }

            #region IComparable Members

            /// <summary>
            /// Non-generic entry point: null throws ArgumentNullException and any other type throws
            /// ArgumentException. Otherwise it delegates to the typed overload.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj != null)
                {
                    AdminLiveBoxSorter other = obj as AdminLiveBoxSorter;
                    if (other != null)
                    {
                        return this.CompareTo(other);
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(
                            "Trying to Compare an {0} with an instance of type {1}. Which is not supported.",
                            typeof(AdminLiveBoxSorter).Name, obj.GetType()));
                    }
                }
                else
                {
                    throw new ArgumentNullException("obj");
                }
            }

            #endregion IComparable Members

            #region IComparable<AdminLiveBoxSorter> Members

            /// <summary>
            /// Only Order decides the result; Priority, OrderDate and Parent are ignored. The other
            /// item is dereferenced directly, so it must not be null. Example: Order 2 against
            /// Order 5 gives -1.
            /// </summary>
            public int CompareTo(AdminLiveBoxSorter other)
            {
                if (this.Order.HasValue)
                {
                    if (other.Order.HasValue)
                    {
                        return this.Order.Value.CompareTo(other.Order.Value);
                    }
                }

                // Reached when at least one Order is missing, and uses false sorting before true.
                // This 3 against other null gives true.CompareTo(false) = 1, so this goes after.
                // Null against 5 gives -1, and null against null gives 0.
                return this.Order.HasValue.CompareTo(other.Order.HasValue);
            }
            #endregion
        }
}
