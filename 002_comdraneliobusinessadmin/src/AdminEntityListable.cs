/*
 * Adds an InternalName to an entity reference. The setter stores a new value and hands the
 * statically cached args to RaisePropertyChanged, and does neither when the strings are equal by
 * value. ToString extends the base text: type Team, id -1 and name "abc" give "DataType: Team
 * NetsportId: -1 InternalName: abc".
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminEntityListable : AdminEntityReference, IAdminListable
    {
        static private readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        protected string _internalName;
        
        public AdminEntityListable( AdminDataType dataType ) : base( dataType )
        {
        }
        #region IAdminListable Members
        [DataMember]
        public string InternalName
        {
          get { return _internalName; }
          set
          {
            if(_internalName != value )
            {
              _internalName = value;
              RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
            }
          }
        }
        #endregion

        #region Method override object
        public override string ToString()
        {
            return base.ToString() + " InternalName: " + _internalName;
        }
        #endregion

    }
}
