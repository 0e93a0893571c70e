/*
 * Holds a cached service with a code and a name read from one row; equality and hashing use only
 * Id, so services sharing an Id are equal even if code or name differ.
 */
using System.Collections.Generic;
using System.Data;
using com.dranelio.caching;

namespace com.dranelio.charon
{
    public class Service : Dictionarizable
    {
        public string Code { get; private set; }
        public string Name { get; private set; }

        public Service()
        { }

        public Service(Service source)
            : base(source)
        {
            Code = source.Code;
            Name = source.Name;
        }

        internal override void Fill(string key, DataRow row, StyxCache cache, List<DataRowCollection> linksCollection)
        {
            base.Fill(key, row, cache, linksCollection);
            // Both columns are cast directly to string, so a database null in either throws
            // InvalidCastException.
            Code = (string)row["SVC_CODE_CH"];
            Name = (string)row["SVC_NAME_CH"];
        }

        public override bool Equals(object obj)
        {
            Service target = obj as Service;
            if (target == null)
            {
                return false;
            }

            return Id == target.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
