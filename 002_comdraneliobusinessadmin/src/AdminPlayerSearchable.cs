/*
 * Search entry for a player: it adds no members and only hands the Player data type, language and
 * modification info to the base.
 */
using System.Runtime.Serialization;
namespace com.dranelio.business.admin 
{
	[DataContract]
	public class AdminPlayerSearchable : AdminEntitySearchable {
		public AdminPlayerSearchable(AdminLanguage language, AdminUserDate modificationInfo) : base(AdminDataType.Player, language, modificationInfo) {}
	}
}
