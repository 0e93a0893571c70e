/*
 * Search entry for a sport: it adds no members and only hands the Sport data type, language and
 * modification info to the base.
 */
using System.Runtime.Serialization;
namespace com.dranelio.business.admin 
{
	[DataContract]
	public class AdminSportSearchable : AdminEntitySearchable {
		public AdminSportSearchable(AdminLanguage language, AdminUserDate modificationInfo) : base(AdminDataType.Sport, language, modificationInfo) {}
	}
}
