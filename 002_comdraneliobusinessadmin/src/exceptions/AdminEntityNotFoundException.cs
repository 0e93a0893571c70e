/*
 * Exception recording the id and data type of an entity that could not be found; Message formats
 * both on each read.
 */
#region Using directives

using System;
using com.dranelio.business.admin;

#endregion

namespace com.dranelio.business.admin.exceptions
{
    public class AdminEntityNotFoundException : Exception
    {
        #region Constructors

        public AdminEntityNotFoundException(int netsportId, Enum dataType)
            : base()
        {
            NetsportId = netsportId;
            DataType = dataType;
        }
        #endregion

        #region Properties

        public int NetsportId { get; set; }

        /// <summary>
        /// Typed as Enum, so any enumeration fits; ToString gives the member name, or the number
        /// when it has none, e.g. (AdminDataType)5 prints Venue and (AdminDataType)10 prints 10.
        /// </summary>
        public Enum DataType { get; set; }

        public override string Message
        {
            get { return string.Format("The entity was not found in the database (Data type {0}, Netsport id {1})", DataType.ToString(), NetsportId); }
        }
        #endregion
    }
}
