/*
 * Holds a country record with a numeric id, a name and an ISO code, exposed as data-contract
 * members for serialization. Each setter stores the new value and raises a property-changed
 * notification through the base class only when it differs, so reassigning an equal value notifies
 * nobody.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using com.dranelio.toolkit;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Business class for Admin entity Country
    /// </summary>
    [DataContract]
    public class AdminPlayerCountry : BaseAdminPropertyChanged
    {
        #region PropertyChangedEventArgs static members

        /// <summary>
        /// One shared event-args instance per property is reused for every notification; each
        /// string matches the property name listeners look for.
        /// </summary>
        private static readonly PropertyChangedEventArgs _idPropertyChangedEventArgs = new PropertyChangedEventArgs("Id");
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private static readonly PropertyChangedEventArgs _codeISOPropertyChangedEventArgs = new PropertyChangedEventArgs("CodeISO");

        #endregion

        #region Fields

        private int _id;

        /// <summary>
        /// Both strings start empty rather than null, so a fresh instance returns empty text until
        /// set; the setters still accept null.
        /// </summary>
        private string _name = String.Empty;
        private string _codeISO = String.Empty;

        #endregion

        #region Constructors

        public AdminPlayerCountry() { }

        #endregion

        #region Properties

        [DataMember]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    RaisePropertyChanged(_idPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // String != compares contents, not references, so an equal string from another
                // source raises no event.
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string CodeISO
        {
            get
            {
                return _codeISO;
            }
            set
            {
                if (_codeISO != value)
                {
                    _codeISO = value;
                    RaisePropertyChanged(_codeISOPropertyChangedEventArgs);
                }
            }
        }

        #endregion
    }
}
