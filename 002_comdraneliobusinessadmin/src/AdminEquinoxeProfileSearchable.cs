/*
 * A searchable profile entity whose constructor sets the data type to Profile and passes the
 * language and modification info on to AdminEntitySearchable.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminEquinoxeProfileSearchable : AdminEntitySearchable
	{
        public AdminEquinoxeProfileSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Profile, language, modificationInfo)
        {
        }
	}
}
