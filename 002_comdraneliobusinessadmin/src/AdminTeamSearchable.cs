/*
 * Fixes the searchable entity type to Team and adds one association value whose setter raises a
 * change event only when the reference differs.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.toolkit;
using com.dranelio.enums;
using com.dranelio.business;


namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminTeamSearchable : AdminEntitySearchable
    {
        /// <summary>
        /// The args carry the name AssociatedEntityValue to match the property, so bound listeners
        /// refresh the right property even though the field's name differs.
        /// </summary>
        static private readonly PropertyChangedEventArgs _associatedEntityPropertyChangedEventArgs = new PropertyChangedEventArgs("AssociatedEntityValue");
        protected IBaseAdminAssociationInfo _associatedEntityValue;
  
        #region Contructor
        public AdminTeamSearchable( AdminLanguage language, AdminUserDate modificationInfo): base( AdminDataType.Team, language, modificationInfo)
        {
        }
        #endregion
        #region IBaseAdminAssociable Base
		
		[DataMember]
        public IBaseAdminAssociationInfo AssociatedEntityValue
        {
            get { return _associatedEntityValue; }
            set
            {
                if (_associatedEntityValue != value)
                {
                    _associatedEntityValue = value;
                    RaisePropertyChanged(_associatedEntityPropertyChangedEventArgs);
                }
            }
        }


	#endregion

    }
}
