using System;
using System.Runtime.Serialization;

namespace com.dranelio.url.v6
{
    /// <summary>
    /// Summed weight of a context. Value adds up, Level keeps the numerically smallest level, and
    /// the largest High-level part is kept as a tie-breaker.
    /// </summary>
    [DataContract]
    public class Importance : IComparable, IComparable<Importance>
    {
        #region Properties

        [DataMember]
        public long Value { get; private set; }

        [DataMember]
        public ImportanceLevel Level
        {
            get; private set;
        }

        #endregion

        #region Test properties

        /// <summary>
        /// Largest Value among the High-level parts added so far. It starts at the constructor's
        /// value only when that value is High.
        /// </summary>
        [DataMember]
        long MostImportantSignificativeBit;

        #endregion
        
        #region Constructors

        public Importance():this(0,ImportanceLevel.High)
        {
        }

        public Importance(long value, ImportanceLevel level)
        {
            Value = value;
            Level = level;

            if(Level == ImportanceLevel.High)
                MostImportantSignificativeBit = value;
        }
        #endregion
        
        #region Methodes

        public void Add(Importance other)
        {
            if (other.Value > MostImportantSignificativeBit &&
                other.Level == ImportanceLevel.High)
                MostImportantSignificativeBit = other.Value;

            Value += other.Value;
            // The numerically smaller ImportanceLevel wins, so one lower-level part lowers the
            // whole sum's level.
            Level = (ImportanceLevel) Math.Min((int) Level, (int) other.Level);
        }

        /// <summary>Check if the current Importance contains all the importance of an Importance Global context (ex
        /// <returns></returns>
        protected internal bool IsTypeSubContextOf(Importance globalImportance)
        {
            // Bitwise subset test: true when every bit set in Value is also set in the global
            // Value. Example: 5 & 7 == 5 gives true, while 6 & 5 == 4 gives false.
            return ((Value & globalImportance.Value) == Value);
        }

        protected internal bool IsSameTypeOf(Importance globalImportance)
        {
            return (Value == globalImportance.Value);
        }
        #endregion

        #region Implementation of IComparable

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param><exception cref="T:System.ArgumentException"><paramref name="obj"/> is not the same type as this instance. </exception><filterpriority>2</filterpriority>
        public int CompareTo(Importance other)
        {
            // Ordered by Value, then Level, then the largest High part. Example: parts 4 and 1 tie
            // a single 5 on Value 5, and 4 < 5 ranks the pair lower.
            int result = Value.CompareTo(other.Value);

            if (result == 0)
            {
                result = Level.CompareTo(other.Level);
                if(result == 0) result = MostImportantSignificativeBit.CompareTo(other.MostImportantSignificativeBit);
            }

            return result;
        }

        public int CompareTo(Object obj)
        {
            var o = obj as Importance;

            if (o != null)
                return CompareTo(o);
            
            throw new ArgumentException("object is not an Importance");
        }
        #endregion

        public override bool Equals(object obj)
        {
            var o = obj as Importance;
            return o != null && CompareTo(o) == 0;
        }

        /// <summary>
        /// The tie-breaker is left out of the hash. Equal instances still share Value and Level, so
        /// they still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return 7*(Value.GetHashCode()) + Level.GetHashCode();
        }
    }

    [DataContract]
    public class HighLevelImportance : Importance
    {
        public HighLevelImportance(long value):base(value, ImportanceLevel.High)
        {
        }
    }

    [DataContract]
    public class LowLevelImportance : Importance
    {
        public LowLevelImportance(long value):base(value, ImportanceLevel.Low)
        {
        }
    }
}
