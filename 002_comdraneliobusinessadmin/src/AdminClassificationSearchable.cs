
/*
 * Searchable classification record: both constructors pass language and modification info to the
 * base, and the shorter one fixes the data type to Classification.
 */
namespace com.dranelio.business.admin
{
		public class AdminClassificationSearchable : AdminEntitySearchable
		{
				public AdminClassificationSearchable(AdminLanguage language, AdminUserDate modificationInfo)
						: this(AdminDataType.Classification, language, modificationInfo)
				{}

				public AdminClassificationSearchable(AdminDataType Classification, AdminLanguage language, AdminUserDate modificationInfo)
						: base(Classification, language, modificationInfo)
				{}
		}
}
