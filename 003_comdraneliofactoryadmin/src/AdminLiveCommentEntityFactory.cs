/*
 * Maps a live-comment element that points at another admin entity. Saving writes the referenced
 * entity's id and type, plus a picture format for pictures. Loading rebuilds the element from
 * those columns and attaches a thumbnail and picture format when the row provides them.
 */
using System;
using System.Data;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.factory.admin
{
	public class AdminLiveCommentEntityFactory : AdminLiveCommentElementFactoryT<AdminLiveCommentEntity>
	{
		#region CONSTANTS
		
		private const string GET_COMMENT_ENTITY = "V6PS_ADMIN_LIVE_COMMENT_ENTITY";
		private const string SAVE_COMMENT_ENTITY = "V6PI_ADMIN_LIVE_COMMENT_ENTITY";

		#endregion CONSTANTS

		#region PROPERTIES

		protected override string GetProcedure
		{
			get
			{
				return GET_COMMENT_ENTITY;
			}
		}

		protected override string SaveProcedure
		{
			get { return SAVE_COMMENT_ENTITY; }
		}

		#endregion PROPERTIES

		#region METHODS

		protected override void BuildLiveCommentElementParameters(Query query, AdminLiveCommentEntity entity, int commentId)
		{
			query.CreateParameter("@REF_ID", entity.NetsportId);
			query.CreateParameter("@TYPE_NU", (short) entity.DataType);

			if (entity.DataType == AdminDataType.Picture)
			{
				// When no PictureFormat is chosen, the fixed format id 51 is sent.
				query.CreateParameter("@FOR_ID", entity.PictureFormat == null ? 51 : entity.PictureFormat.FormatId);
			}
		}

		protected override AdminLiveCommentEntity BuildLiveCommentElementFromDataRow(DataRow row, AdminLanguage language, int commentId)
		{
			// TYPE_NU is read back as an AdminDataType and REF_ID as the entity id; if no
			// localized entity is found, the whole element comes back null.
			var adminEntity = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized((AdminDataType) row["TYPE_NU"], (int) row["REF_ID"], language);

			if (adminEntity != null)
			{
				var liveCommentEntity = new AdminLiveCommentEntity(adminEntity);

				// An explicit PIC_ID wins; only when it is null does a picture entity use its own
				// id as the thumbnail source.
				if (row["PIC_ID"] != DBNull.Value)
				{
					liveCommentEntity.Picture = (AdminEntityThumbnail)AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>((int)row["PIC_ID"]);
				}
				else if (liveCommentEntity.DataType == AdminDataType.Picture)
				{
					liveCommentEntity.Picture = (AdminEntityThumbnail) AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(liveCommentEntity.NetsportId);
				}

				if (row["FOR_ID"] != DBNull.Value)
				{
					// First throws InvalidOperationException if FOR_ID matches no entry in
					// AdminPictureFactory.PictureFormats.
					liveCommentEntity.PictureFormat = AdminPictureFactory.PictureFormats.First(pf => pf.FormatId == (int) row["FOR_ID"]);
				}
                 

				return liveCommentEntity;
			}

			return null;
		}

		#endregion METHODS
	}
}
