/*
 * Describes a kind of additional admin information by name, with a flag, as a serializable data
 * contract whose setters notify listeners only when a value actually changes. The Id that
 * identifies it comes from BaseAdminAdditionalInfo.
 */
namespace com.dranelio.business.admin
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract]
    public class AdminAdditionalInfoType : BaseAdminAdditionalInfo
    {
        #region Fields

        private string _name;
        private bool _disabledIfNotDranelioEntity;

        #endregion

        #region Constructors

        public AdminAdditionalInfoType()
        { }

        #endregion

        #region Properties

        [DataMember]
        public string Name
        {
            get { return this._name; }
            set
            {
                // String != compares contents, so setting an equal string, or null over null,
                // raises no notification.
                if (this._name != value)
                {
                    this._name = value;
                    this.RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Created once for the type and reused on every Name change instead of allocating new
        /// event args each time.
        /// </summary>
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");

        [DataMember]
        public bool DisabledIfNotDranelioEntity
        {
            get { return this._disabledIfNotDranelioEntity; }
            set
            {
                if (this._disabledIfNotDranelioEntity != value)
                {
                    this._disabledIfNotDranelioEntity = value;
                    this.RaisePropertyChanged(_disabledIfNotDranelioEntityPropertyChangedEventArgs);
                }
            }
        }
        private static readonly PropertyChangedEventArgs _disabledIfNotDranelioEntityPropertyChangedEventArgs = new PropertyChangedEventArgs("DisabledIfNotDranelioEntity");
        #endregion
    }
}
