/*
 * Carries one packshot's name, path, default flag and language id as a serializable object. Unlike
 * the other property-changed types here, its properties are auto-implemented and raise no change
 * events. All four values are assigned by its only constructor and can be reassigned later through
 * the public setters.
 */
#region

using System.Runtime.Serialization;
using com.dranelio.logging;

#endregion

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPackshot : BaseAdminPropertyChanged
    {
        #region Constructors
        public AdminPackshot(string name, string path, bool isDefault, int languageId)
        {
            Name = name;
            Path = path;
            IsDefault = isDefault;
            LanguageId = languageId;
        }
        #endregion

        #region Properties
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public string Path
        {
            get;
            set;
        }

        [DataMember]
        public bool IsDefault
        {
            get;
            set;
        }

        [DataMember]
        public int LanguageId
        {
            get;
            set;
        }
        #endregion
    }
}
