/*
 * Gives each program-guide reference a name and an integer id, both data-contract members that
 * raise a property change only when the value really differs. Derived types pass both values
 * through the protected constructor. That constructor writes the fields directly, so construction
 * raises no notification and only later edits through the setters do.
 */
#region Using directives

using System.ComponentModel;
using System.Runtime.Serialization;

#endregion

namespace com.dranelio.business.admin.epg
{
    /// <summary>
    /// Base of the program-guide references (category, competition, event): a display name with its id.
    /// </summary>
    [DataContract]
    public abstract class AdminEpgReference : BaseAdminPropertyChanged, IAdminEpgReference
    {
        #region Constructor

        protected AdminEpgReference(string name, int id)
        {
            _name = name;
            _id = id;
        }
        #endregion

        #region Properties

        private string _name;

        /// <summary>
        /// A single cached event-args instance is shared by every Name change on every instance, so
        /// notifying allocates nothing.
        /// </summary>
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }

        private int _id;

        private static readonly PropertyChangedEventArgs _idPropertyChangedEventArgs = new PropertyChangedEventArgs("Id");
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // Setting an id to the value it already holds, such as 5 over 5, raises no
                // notification.
                if (_id != value)
                {
                    _id = value;
                    RaisePropertyChanged(_idPropertyChangedEventArgs);
                }
            }
        }
        #endregion
    }
}
