/*
 * Defines the searchable admin entity for events, fixed to AdminDataType.Event. It adds an
 * associated entity value that raises a property change notification whenever it is replaced.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminEventSearchable : AdminEntityCommentsDeactivable
    {
        /// <summary>
        /// Built once and reused by every setter call; its name matches the property, so listeners
        /// see AssociatedEntityValue.
        /// </summary>
        private static readonly PropertyChangedEventArgs _associatedEntityPropertyChangedEventArgs = new PropertyChangedEventArgs("AssociatedEntityValue");

        #region Constructor

        public AdminEventSearchable(AdminLanguage language, AdminUserDate modificationInfo) 
            : base(AdminDataType.Event, language, modificationInfo)
        {

        }

        protected IBaseAdminAssociationInfo _associatedEntityValue;

        [DataMember]
        public IBaseAdminAssociationInfo AssociatedEntityValue
        {
            get
            {
                return _associatedEntityValue;
            }
            set
            {
                // The type is an interface, so this compares references: only a different
                // instance, or null versus non-null, raises the event.
                if (this._associatedEntityValue != value)
                {
                    this._associatedEntityValue = value;
                    this.RaisePropertyChanged(_associatedEntityPropertyChangedEventArgs);
                }
            }
        }


        #endregion
    }
}
