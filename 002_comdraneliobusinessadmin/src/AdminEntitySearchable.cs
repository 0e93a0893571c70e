/*
 * Abstract data-contract base for localized admin entities that must carry modification info, a
 * user and date pair that is never null. The constructor passes data type and language to the base
 * and then sets ModificationInfo through its setter, so a null argument throws during
 * construction.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// The KnownType list lets the data contract serializer accept these subclasses wherever this
    /// base type is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AdminSportSearchable))]
    [KnownType(typeof(AdminCompetitionSearchable))]
    [KnownType(typeof(AdminEventSearchable))]
    [KnownType(typeof(AdminPlayerProductGroupSearchable))]
    [KnownType(typeof(AdminPlayerProductGroupChildSearchable))]
    public abstract class AdminEntitySearchable : AdminEntityLocalized, IAdminSearchable
    {
        #region Fields

        protected AdminUserDate _modificationInfo;

        private static readonly PropertyChangedEventArgs _modificationInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("ModificationInfo");

        #endregion

        #region Constructor

        public AdminEntitySearchable(AdminDataType dataType, AdminLanguage language, AdminUserDate modificationInfo)
            : base(dataType, language)
        {
            ModificationInfo = modificationInfo;
        }

        #endregion

        #region Public Properties

        [DataMember]
        public AdminUserDate ModificationInfo
        {
            get { return _modificationInfo; }
            set
            {
                // Null is rejected rather than stored, and assigning the instance already held
                // raises no notification.
                if (value == null)
                {
                    throw new ArgumentNullException("ModificationInfo");
                }
                else if (_modificationInfo != value)
                {
                    _modificationInfo = value;
                    RaisePropertyChanged(_modificationInfoPropertyChangedEventArgs);
                }
            }
        }

        #endregion
    }
}
