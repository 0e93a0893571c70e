using System.Collections;
using System.Collections.Generic;
using System;
using com.dranelio.enums;
using com.dranelio.toolkit;
using System.Runtime.Serialization;

namespace com.dranelio.url.v6
{
    /// <summary>
    /// Ordered list of context references that holds at most one reference per TypeNu. Add and
    /// Insert throw ApplicationException on a second reference of the same type.
    /// </summary>
    [DataContract]
    public class Context : IList<IContextReference>, IList ,IComparable<Context>, IComparable, IComparable<Importance>
    {
        #region Importance

        /// <summary>
        /// Recomputed on every read by adding each reference's Importance onto a High importance
        /// with Value 0. An empty context yields that starting value.
        /// </summary>
        public Importance Importance
        {
            get
            {
                var result = new Importance();

                foreach (IContextReference contextReference in this)
                    result.Add(contextReference.Importance);

                return result;
            }
        }

        #endregion
        

        #region Properties

        /// <summary>
        /// Only this list is a DataMember. DataContract deserialization runs no constructor, so
        /// AdditionnalInfos is null on a deserialized instance.
        /// </summary>
        [DataMember]
        private List<IContextReference> innerList;

        /// <summary>
        /// Extra references that ESUri.Match also consults. They take no part in Importance, in the
        /// one-per-type rule or in enumeration.
        /// </summary>
        public List<IContextReference> AdditionnalInfos { get; internal set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each incoming reference replaces any existing one of the same type, so the incoming
        /// reference wins and the result still holds one per type. Types found only in this context
        /// are kept.
        /// </summary>
        public void Merge(Context overloadContext)
        {
            foreach (IContextReference iUrlContext in overloadContext)
            {
                IContextReference overloadedIUrlContext =
                    Find(existing => existing.Type == iUrlContext.Type);

                if (overloadedIUrlContext != null)
                    Remove(overloadedIUrlContext);

                Add(iUrlContext);
            }
        }

        /// <summary>Check if the context is exaclty incluse to a Global context (ex
        /// <returns></returns>
        public bool IsSubContextOf(Context globalContext)
        {
            // True only when the summed Value passes the bitwise subset test and every reference
            // here is included in some reference of globalContext.
            bool isSubContextOf = false;

            if (IsTypeSubContextOf(globalContext))
            {
                isSubContextOf = true;

                foreach (IContextReference iUrlContext in this)
                {
                    if (
                        !globalContext.Exists(
                            context => iUrlContext.IsIncludedIn(context)))
                    {
                        isSubContextOf = false;
                        break;
                    }
                }
            }

            return isSubContextOf;
        }

        /// <summary>
        /// Like IsSubContextOf, except the summed Values must be equal rather than a bit subset.
        /// </summary>
        public bool IsSameContext(Context globalContext)
        {
            bool isSameContext = false;

            if (IsSameTypeOf(globalContext))
            {
                isSameContext = true;

                foreach (IContextReference iUrlContext in this)
                {
                    if (
                        !globalContext.Exists(
                            context => iUrlContext.IsIncludedIn(context)))
                    {
                        isSameContext = false;
                        break;
                    }
                }
            }

            return isSameContext;
        }

        /// <summary>Check if the context is exactly include in a Global context (ex
        /// <returns></returns>
        protected internal bool IsTypeSubContextOf(Context globalContext)
        {
            return Importance.IsTypeSubContextOf(globalContext.Importance);
        }

        protected internal bool IsSameTypeOf(Context globalContext)
        {
            return Importance.IsSameTypeOf(globalContext.Importance);
        }
        #endregion

        #region TypeNuManagementMethods

        /// <summary>
        /// These helpers compare the summed Importance against the limit, following
        /// Importance.CompareTo.
        /// </summary>
        public bool IsMoreImportantThan(Importance limit)
        {
            return CompareTo(limit) > 0;
        }

        public bool IsAsImportantThan(Importance limit)
        {
            return CompareTo(limit) == 0;
        }

        public bool IsLessImportantThan(Importance limit)
        {
            return CompareTo(limit) < 0;
        }

        public bool IsLessOrAsImportantThan(Importance limit)
        {
            return CompareTo(limit) <=0;
        }

        public bool IsMoreOrAsImportantThan(Importance limit)
        {
            return CompareTo(limit) >= 0;
        }

        #endregion

        #region Constructors

        public Context()
        {
            innerList = new List<IContextReference>();
            AdditionnalInfos = new List<IContextReference>();
        }

        public Context(IEnumerable<IContextReference> collection)
        {
            innerList = new List<IContextReference>(collection);
            AdditionnalInfos = new List<IContextReference>();
        }

        public Context(int capacity)
        {
            innerList = new List<IContextReference>(capacity);
            AdditionnalInfos = new List<IContextReference>();
        }

        /// <summary>
        /// Turns integer-valued query parameters whose name is a known query key for the language
        /// into references. Those keys are then removed from the query.
        /// </summary>
        public Context(QueryStringCollection query, Language language)
            : this()
        {
            var validQueryStringParams = new List<string>();

            foreach (string key in query)
            {
                string paramValue = query[key];
                int id = -1;
                // Non-integer values are skipped, and their keys stay in the query.
                if (int.TryParse(paramValue, out id))
                {
                    var lanQueryName = StringLan.Create(key, language);
                    EntitySymbol matchingsymbol;
                    if (EntitySymbolFactory.QueryKeys.TryGetValue(
                        lanQueryName
                        , out matchingsymbol))
                    {
                        // A negative id adds no reference, but its key is still removed. Two keys
                        // that map to the same DataType make Add throw.
                        if(id > -1) Add(new EntityContextReference(matchingsymbol.DataType, id));
                        validQueryStringParams.Add(key);
                    }
                }
            }

            // Removal is deferred so the query is not changed while it is being enumerated.
            foreach (string queryStringKey in validQueryStringParams)
            {
                query.Remove(queryStringKey);
            }
        }
        #endregion

        #region IList<IContextReference> Members

        public int IndexOf(IContextReference item)
        {
            return innerList.IndexOf(item);
        }

        public void Insert(int index, IContextReference item)
        {
            if (Exists(i => i.Type == item.Type))
                throw new ApplicationException("Cannot add item. Context already contains an item of type " + item.Type);
            innerList.Insert(index, item);
        }

        public void Add(IContextReference item)
        {
            if (Exists(i => i.Type == item.Type))
                throw new ApplicationException("Cannot add item. Context already contains an item of type " + item.Type);
            innerList.Add(item);
        }

        /// <summary>
        /// Stops at the first duplicate type, and the references added before it stay.
        /// </summary>
        public void AddRange(IEnumerable<IContextReference> range)
        {
            foreach (IContextReference c in range)
            {
                Add(c);
            }
        }


        public void RemoveAt(int index)
        {
            innerList.RemoveAt(index);
        }

        public IContextReference this[int index]
        {
            get { return innerList[index]; }
            set { innerList[index] = value; }
        }

        #endregion

        #region ICollection<IContextReference> Members

        public void Clear()
        {
            innerList.Clear();
        }

        public bool Contains(IContextReference item)
        {
            return innerList.Contains(item);
        }

        public void CopyTo(IContextReference[] array, int arrayIndex)
        {
            innerList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return innerList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(IContextReference item)
        {
            return innerList.Remove(item);
        }

        #endregion

        #region IEnumerable<IContextReference> Members

        public IEnumerator<IContextReference> GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        #endregion

        public bool Exists(Predicate<IContextReference> p)
        {
            return innerList.Exists(p);
        }

        public IContextReference Find(Predicate<IContextReference> p)
        {
            return innerList.Find(p);
        }

        /// <summary>
        /// Uses each reference's CompareTo, so COM references come first and the rest follow in
        /// ascending Importance.
        /// </summary>
        public void Sort()
        {
            innerList.Sort();
        }

        public IContextReference[] ToArray()
        {
            return innerList.ToArray();
        }

        #region IList Members

        /// <summary>
        /// Values that are not an IContextReference are ignored and return -1. Otherwise the return
        /// value is the new Count.
        /// </summary>
        public int Add(object value)
        {
            var iContext = value as IContextReference;
            if (iContext != null)
            {
                Add(iContext);
                return innerList.Count;
            }
            return -1;
        }

        public bool Contains(object value)
        {
            var iContext = value as IContextReference;
            return iContext != null && Contains(iContext);
        }

        public int IndexOf(object value)
        {
            return IndexOf((IContextReference)value);
        }

        public void Insert(int index, object value)
        {
            Insert(index, (IContextReference)value);
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            Remove((IContextReference)value);
        }

        object System.Collections.IList.this[int index]
        {
            get
            {
                return innerList[index];
            }
            set
            {
                innerList[index] = (IContextReference)value;
            }
        }

        #endregion

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            ((ICollection)innerList).CopyTo(array, index);
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return ((ICollection)innerList).SyncRoot; }
        }

        #endregion

        #region Implementation of IComparable<Contexte>
        
        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This instance precedes <paramref name="other"/> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other"/>. Greater than zero This instance follows <paramref name="other"/> in the sort order. 
        /// </returns>
        /// <param name="other">An object to compare with this instance.</param>
        public int CompareTo(Context other)
        {
            return Importance.CompareTo(other.Importance);
        }

        #region Implementation of IComparable<Importance>

        /// <summary>
        ///  Compares the current object with another object of the same type.
        /// </summary>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This object is less than the <paramref name="other"/> parameter.Zero This object is equal to <paramref name="other"/>. Greater than zero This object is greater than <paramref name="other"/>. 
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public int CompareTo(Importance other)
        {
            return Importance.CompareTo(other);
        }

        #region IComparable Members

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param><exception cref="T:System.ArgumentException"><paramref name="obj"/> is not the same type as this instance. </exception><filterpriority>2</filterpriority>
        public int CompareTo(object obj)
        {
            // Accepts either a Context or an Importance. Anything else throws.
            var ourContext = obj as Context;
            if(ourContext != null)
            {
                return CompareTo(ourContext);
            }

            var ourImportance = obj as Importance;
            if (ourImportance != null)
            {
                return CompareTo(ourImportance);
            }

            throw new ArgumentException("object is not a Context");
        }

        #endregion

        #endregion

        #endregion
    }
}
