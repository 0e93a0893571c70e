/*
 * Holds one additional-information value as a serializable data contract, carrying the text plus
 * the IsModified and IsAllLanguages flags, alongside the Id inherited from
 * BaseAdminAdditionalInfo. Each setter compares before assigning and raises a change notification
 * only on a real change, reusing one static args instance per property.
 */
namespace com.dranelio.business.admin
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract]
    public class AdminAdditionalInfoValue : BaseAdminAdditionalInfo
    {
        #region Fields

        private string _value;
        private bool _isModified;
        private bool _isAllLanguages;
        #endregion

        #region Constructors

        public AdminAdditionalInfoValue()
        { }

        #endregion

        #region Properties

        [DataMember]
        public string Value
        {
            get { return this._value; }
            set
            {
                // String != compares contents, so reassigning equal text raises nothing; changing
                // Value does not touch IsModified, which changes only through its own setter.
                if (this._value != value)
                {
                    _value = value;
                    this.RaisePropertyChanged(_valuePropertyChangedEventArgs);
                }
            }
        }
        private static readonly PropertyChangedEventArgs _valuePropertyChangedEventArgs = new PropertyChangedEventArgs("Value");

        [DataMember]
        public bool IsModified
        {
            get { return this._isModified; }
            set
            {
                // Notifies only on a true/false flip, so repeated sets to the same value stay
                // silent.
                if (this._isModified != value)
                {
                    _isModified = value;
                    this.RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
                }
            }
        }
        private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");

        [DataMember]
        public bool IsAllLanguages
        {
            get { return this._isAllLanguages; }
            set
            {
                if (this._isAllLanguages != value)
                {
                    _isAllLanguages = value;
                    this.RaisePropertyChanged(_isAllLanguagesPropertyChangedEventArgs);
                }
            }
        }
        private static readonly PropertyChangedEventArgs _isAllLanguagesPropertyChangedEventArgs = new PropertyChangedEventArgs("IsAllLanguages");

        #endregion
    }
}
