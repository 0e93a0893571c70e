using System.Collections.Generic;

namespace com.dranelio.oxygen.tools.comparer
{
    /// <summary>
    /// Two entity references are equal when they have the same data type and the same id, whatever
    /// object holds them.
    /// </summary>
    public class OxygenEntityEqualityComparer : IEqualityComparer<IOxygenEntity>
    {
        public bool Equals(IOxygenEntity x, IOxygenEntity y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }
            return x.DataType == y.DataType && x.Id == y.Id;
        }

        public int GetHashCode(IOxygenEntity obj)
        {
            return obj == null ? 0 : (((int)obj.DataType) * 397) ^ obj.Id;
        }
    }
}
