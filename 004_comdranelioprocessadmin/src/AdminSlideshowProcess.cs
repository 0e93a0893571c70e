using System.Collections.Generic;

using com.dranelio.business.admin;
using com.dranelio.process.admin.utils;

namespace com.dranelio.process.admin
{
	/// <summary>
	/// Keeps the sitemap in step with slideshows by updating it after each save and removing the
	/// entry after each delete.
	/// </summary>
	public class AdminSlideshowProcess : BaseAdminEntityProcess<AdminSlideshowEntity>
	{
		#region Protected Methods



		/// <summary>
		/// AfterSaveAdminEntity
		/// </summary>
		/// <param name="adminEntity">AdminSlideshowEntity</param>
		/// <param name="addedAssociations">List of IBaseAdminAssociationInfo added to the entity</param>
		/// <param name="removedAssociations">List of IBaseAdminAssociationInfo removed from the entity</param>
		/// <param name="modifiedAddInfos">List of AdminAdditionalInfoValue added / modified to entity</param>
		/// <param name="user">AdminUserListable</param>
		/// <param name="checkModificationInfo">bool</param>
		/// <param name="resetTranslations">bool</param>
		/// <param name="isUpdate">bool</param>
		/// <param name="before">AdminSlideshowEntity version before the modifications</param>
		protected override void AfterSaveAdminEntity(
			AdminSlideshowEntity adminEntity,
			List<IBaseAdminAssociationInfo> addedAssociations,
			List<IBaseAdminAssociationInfo> removedAssociations,
			List<AdminAdditionalInfoValue> modifiedAddInfos,
			AdminUserListable user,
			bool checkModificationInfo,
			bool resetTranslations,
			bool isUpdate,
			object before)
		{
			// A null entity skips the sitemap update; this override does not call the base hook.
			if (adminEntity != null)
			{
				// The first Sport association is passed to the sitemap entry; the other arguments
				// are fixed at -1, null and false.
				var firstAssoId = AssociationHelper.GetFirstAssociationId<BaseAdminAssociationInfo>(adminEntity, AdminDataType.Sport);
				//SITEMAP
				AdminProcessHelper.AdminSitemapP.SaveSitemapSlideshow(adminEntity, firstAssoId, -1, null, null, null, false);
			}
		}

		/// <summary>
		/// AfterDeleteAdminEntity
		/// </summary>
		/// <param name="netsportId">int</param>
		/// <param name="language">AdminLanguage</param>
		/// <param name="user">AdminUserListable</param>
		/// <param name="before">AdminSlideshowEntity version before the deletion</param>
		protected override void AfterDeleteAdminEntity(
			int netsportId,
			AdminLanguage language,
			AdminUserListable user,
			object before)
		{
			//SITEMAP
			AdminProcessHelper.AdminSitemapP.RemoveSitemapSlideshow(netsportId);
		}

		#endregion
	}
}
