/*
 * Search entry for a season: it adds no members and only hands the Season data type, language and
 * modification info to the base.
 */
using System.Runtime.Serialization;
namespace com.dranelio.business.admin 
{
	[DataContract]
	public class AdminSeasonSearchable : AdminEntitySearchable {
		public AdminSeasonSearchable(AdminLanguage language, AdminUserDate modificationInfo) : base(AdminDataType.Season, language, modificationInfo) {}
	}
}
