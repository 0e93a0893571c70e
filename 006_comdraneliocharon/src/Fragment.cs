using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.enums;

namespace com.dranelio.charon
{
    /// <summary>
    /// Represents a row in the CH_FRAGMENT table.
    /// </summary>
    public class Fragment : Dictionarizable
    {
        /// <summary>
        /// The fragment name as read from FRG_NAME_CH.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Parameterless constructor for JSON deserialization.
        /// </summary>
        public Fragment()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public Fragment(Fragment source)
            : base(source)
        {
            // Id is copied by the base copy constructor; only the name is copied here.
            this.Name = source.Name;
        }

        /// <summary>
        /// Fills a newly instantiated object with the information found in the given row.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="row"></param>
        /// <param name="cache"></param>
        /// <param name="linksCollection"></param>
        internal override void Fill(String key, DataRow row, StyxCache cache, List<DataRowCollection> linksCollection)
        {
            base.Fill(key, row, cache, linksCollection);

            // FRG_NAME_CH must be non-null; a DBNull value throws an InvalidCastException.
            this.Name = (String)row["FRG_NAME_CH"];
        }
    }
}
