using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.enums;

namespace com.dranelio.charon
{
    /// <summary>
    /// Represents a row in the CH_PARTNER table.
    /// </summary>
    public class Partner : Dictionarizable
    {
        public string Code { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// Parameterless constructor for JSON deserialization.
        /// </summary>
        public Partner()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public Partner(Partner source)
            : base(source)
        {
            this.Code = source.Code;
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

            // PAR_CODE_CH must be non-null; a DBNull value throws an InvalidCastException.
            this.Code = (String)row["PAR_CODE_CH"];
            
            // Some result sets have no name column; the code is then used as the name, so Name is
            // never left unset after a fill.
            if (row.Table.Columns.Contains("PAR_NAME_CH"))
            {
                this.Name = (String)row["PAR_NAME_CH"];
            }
            else
            {
                this.Name = (String)row["PAR_CODE_CH"];
            }
        }

        /// <summary>
        /// Equality is by Id only, matching GetHashCode, so partners from different loads with the
        /// same Id compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            Partner partner = obj as Partner;
            if (partner == null)
            {
                return false;
            }

            return this.Id == partner.Id;
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }
    }
}
