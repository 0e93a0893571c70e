using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Represent the minimum amount of information
	/// we to display tags in a WPF DataGrid.
	/// </summary>
	[DataContract]
	public class AdminTagSearchable : AdminEntitySearchable
	{
		/// <summary>
		/// Ties the searchable entity to the Tag data type so callers only supply the language and
		/// modification details.
		/// </summary>
		public AdminTagSearchable(AdminLanguage language, AdminUserDate modificationInfo)
			: base(AdminDataType.Tag, language, modificationInfo)
		{
		}
	}
}
