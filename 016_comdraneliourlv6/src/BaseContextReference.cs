using System;
using System.Collections.Generic;
using com.dranelio.enums;
using System.Runtime.Serialization;

namespace com.dranelio.url.v6
{
    /// <summary>
    /// Base for context references. Equality and hashing use only Id and Type, so IdString,
    /// neighbours and IsOldFragment never affect matching.
    /// </summary>
    [DataContract]
    public abstract class BaseContextReference : IContextReference, IComparable, IComparable<IContextReference>
    {
        #region IContextReference Members

        #region Property Importance

        public abstract Importance Importance { get; }

        #endregion

        #region Method IsIncludedIn

        public abstract bool IsIncludedIn(IContextReference item);

        #endregion

        #region Property Id

        [DataMember]
        public virtual int Id { get; set; }

        #endregion

        #region Property Type

        [DataMember]
        public TypeNu Type { get; set; }

        /// <summary>
        /// Display name of the referenced entity, where the reference carries one.
        /// </summary>
        public string Name { get; set; }

        #endregion

        #region NeededContextNeighbours

        [DataMember]
        public List<IContextReference> NeededContextNeighbours { get; set; }

        #endregion

        #endregion

        [DataMember]
        public virtual string IdString { get; set; }

        /// <summary>
        /// This has no DataMember, so it is not carried through DataContract serialization.
        /// </summary>
        public bool IsOldFragment { get; set; }

        protected BaseContextReference()
        {
            NeededContextNeighbours = new List<IContextReference>();
        }

        /// <summary>
        /// Filters the caller's list in place, so every holder of that list sees the result. Null
        /// entries are dropped, and a null list is left as it is.
        /// </summary>
        internal static void KeepValidContextReference(List<IContextReference> candidates,
            List<IContextReference> Neighbours)
        {
            var newCandidates = new List<IContextReference>();

            if (candidates != null)
            {
                foreach (var candidate in candidates)
                {
                    if (candidate != null && candidate.IsValid(Neighbours))
                    {
                        newCandidates.Add(candidate);
                    }
                }

                candidates.Clear();
                candidates.AddRange(newCandidates);
            }
        }

        /// <summary>
        /// Same in-place filtering as above, but only the SPO neighbours must be present.
        /// </summary>
        internal static void KeepOnlySportsValidContextReference(List<IContextReference> candidates,
            List<IContextReference> Neighbours)
        {
            var newCandidates = new List<IContextReference>();

            if (candidates != null)
            {
                foreach (var candidate in candidates)
                {
                    if (candidate.IsSportsValid(Neighbours))
                    {
                        newCandidates.Add(candidate);
                    }
                }

                candidates.Clear();
                candidates.AddRange(newCandidates);
            }
        }

        /// <summary>
        /// Valid when every required neighbour has an equal entry (same Id and Type) in Neighbours.
        /// With no requirements it is always valid.
        /// </summary>
        public bool IsValid(List<IContextReference> Neighbours)
        {
            if (NeededContextNeighbours.Count == 0)
            {
                return true;
            }

            foreach (IContextReference item in NeededContextNeighbours)
            {
                if (!Neighbours.Contains(item))
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsSportsValid(List<IContextReference> Neighbours)
        {
            if (NeededContextNeighbours.Count == 0)
            {
                return true;
            }

            foreach (IContextReference item in NeededContextNeighbours)
            {
                if (item.Type == TypeNu.Sport && !Neighbours.Contains(item))
                {
                    return false;
                }
            }

            return true;
        }


        #region Overrides of Object

        public override bool Equals(object obj)
        {
            var o = obj as IContextReference;

            return
                o != null
                && Id == o.Id
                && Type == o.Type;
        }

        public override int GetHashCode()
        {
            // Example: Id 10 with a type hash of 3 gives 7 * (130 + 3) = 931.
            return 7 * (13 * Id.GetHashCode() + Type.GetHashCode());
        }

        #endregion

        #region Implementation of IComparable

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param><exception cref="T:System.ArgumentException"><paramref name="obj"/> is not the same type as this instance. </exception><filterpriority>2</filterpriority>
        public virtual int CompareTo(object obj)
        {
            var o = obj as IContextReference;

            if (o != null)
            {
                return CompareTo(o);
            }
            else
            {
                throw new ArgumentException("object is not an IContextReference");
            }
        }

        #endregion

        #region Implementation of IComparable<IContextReference>

        /// <summary>
        ///  Compares the current object with another object of the same type.
        /// </summary>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This object is less than the <paramref name="other"/> parameter.Zero This object is equal to <paramref name="other"/>. Greater than zero This object is greater than <paramref name="other"/>. 
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public int CompareTo(IContextReference other)
        {
            // COM references sort before every non-COM reference regardless of Importance. Two COM
            // references fall through to Importance.
            if (Type == TypeNu.Competition && other.Type != TypeNu.Competition)
                return -1;

            if (Type != TypeNu.Competition && other.Type == TypeNu.Competition)
                return 1;

            if (Importance != null && other != null && other.Importance != null)
                return Importance.CompareTo(other.Importance);

            // Reached when either side's Importance is null.
            throw new ArgumentException("object is not an IContextReference or its Importance is null!");
        }

        #endregion
    }
}
