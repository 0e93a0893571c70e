/*
 * Gives an entity reference a language and a localized name, and defines identity for such
 * entities. The language comes from the constructor and can later be changed only to a value other
 * than NotSet. Both setters raise a change event only when the value differs. Equals and
 * GetHashCode use the same three keys, DataType, NetsportId and Language, so instances can serve
 * as set or dictionary keys, and LocalizedName plays no part in identity.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminEntityLocalized : AdminEntityReference, IAdminLocalized
    {
        static private readonly PropertyChangedEventArgs _localizedNamePropertyChangedEventArgs = new PropertyChangedEventArgs("LocalizedName");
        protected string _localizedName;
        static private readonly PropertyChangedEventArgs _languagePropertyChangedEventArgs = new PropertyChangedEventArgs("Language");
        protected AdminLanguage _language;
       
        public AdminEntityLocalized( AdminDataType dataType, AdminLanguage language ) : base( dataType )
        {
            // Stored straight into the field, so the setter's NotSet rejection and change event
            // apply only to later assignments.
            _language = language;
        }

        #region IAdminLocalized Members
        [DataMember]
        public string LocalizedName
        {
          get { return _localizedName; }
          set
          {
            if (_localizedName != value) 
            {
              _localizedName = value;
              RaisePropertyChanged(_localizedNamePropertyChangedEventArgs);
            }
          }
        }

        [DataMember]
        public AdminLanguage Language
        {
          get { return _language; }
          set
          {
            // Checked before the equality test, so assigning NotSet throws even when the current
            // value is already NotSet.
            if (value == AdminLanguage.NotSet)
            {
              throw new ArgumentOutOfRangeException("Language", value, "Language must be set in a localized admin entity.");
            }

            if (_language != value) 
            {
              _language = value;
              RaisePropertyChanged(_languagePropertyChangedEventArgs);
            }
          }
        }

        #endregion

        #region Method override object
        public override string ToString()
        {
            return base.ToString() + " Language: " + _language + " LocalizedName: " + _localizedName;
        }

        public override bool Equals(object obj)
        {
            AdminEntityLocalized adminEntityLocalized = obj as AdminEntityLocalized;

            // Two unsaved entities of the same type and language, each still at NetsportId
            // INT_NOT_SET (-1), compare equal.
            return (adminEntityLocalized != null)
                && (this.DataType == adminEntityLocalized.DataType)
                && (this.NetsportId == adminEntityLocalized.NetsportId)
                && (this.Language == adminEntityLocalized.Language);
        }

        /// <summary>
        /// Built only from the Equals keys, so equal entities hash alike; NetsportId 2 contributes
        /// 2 * 3001 = 6002.
        /// </summary>
        public override int GetHashCode()
        {
            return this.DataType.GetHashCode() * 13
                + this.Language.GetHashCode() * 7
                + this.NetsportId.GetHashCode() * 3001;
        }
        #endregion

    }
}
