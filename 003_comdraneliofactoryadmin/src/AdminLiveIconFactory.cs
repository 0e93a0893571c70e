#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

#endregion

namespace com.dranelio.factory.admin
{
	/// <summary>
	/// This factory lets one create/load/delete and update AdminLiveIconEntity Objects.
	/// </summary>
	public class AdminLiveIconFactory : BaseAdminEntityFactory<AdminLiveIconEntity>
	{
		/// <summary>
		/// V6PS_ADMIN_LIVE_ICON is the dedicated "SELECT" stored procedure on the DB
		/// </summary>
		private const string PS_ADMIN_LIVEICON = "V6PS_ADMIN_LIVE_ICON";

		/// <summary>
		/// V6PD_ADMIN_LIVE_ICON is the dedicated "DELETE" stored procedure on the DB
		/// </summary>
		private const string PD_ADMIN_LIVEICON = "V6PD_ADMIN_LIVE_ICON";

		private const string PI_ADMIN_LIVEICON = "V6PI_ADMIN_LIVE_ICON";
		private const string PU_ADMIN_LIVEICON_URL = "V6PU_ADMIN_LIVE_ICON_URL";

		private static readonly string FilePathFormat;

		/// <summary>
		/// Database length for live icon description
		/// </summary>
		private const int DB_LENGTH_ICO_DESCRIPTION_CH = 50;

		/// <summary>
		/// Init member variables
		/// </summary>
		static AdminLiveIconFactory()
		{
			// {0} is the icon id and {1} the lowercased extension. Id 42 and ".png" give the
			// settings prefix followed by "42.png".
			FilePathFormat = Properties.Settings.Default.LiveIconsFilePathPrefix + "{0}{1}";
		}

		#region Public

		/// <summary>
		/// SaveAdminObject invokes PI_ADMIN_LIVEICON to insert or update a AdminLiveIconEntity Object in the Admin Database.
		/// When an original file is given, the icon file is generated and its URL is updated.
		/// </summary>
		/// <param name="adminObject">Element to insert in database.</param>
		/// <param name="isUpdate">Is the saving an update?</param>
		/// <param name="addedAssociations"></param>
		/// <param name="removedAssociations"></param>
		/// <param name="user">Admin user</param>
		protected override AdminLiveIconEntity SaveAdminObject(AdminLiveIconEntity adminObject,
		                                                       ref List<IBaseAdminAssociationInfo> addedAssociations,
		                                                       ref List<IBaseAdminAssociationInfo> removedAssociations,
		                                                       bool isUpdate, AdminUserListable user)
		{
			// The description is cut at whole words to fit the 50-character column. The same text
			// is used as both localized and internal name.
			adminObject.LocalizedName = string.IsNullOrEmpty(adminObject.Description)
				? string.Empty
				: StringUtil.TrimCompleteWordsToLength(adminObject.Description, DB_LENGTH_ICO_DESCRIPTION_CH);
			adminObject.InternalName = adminObject.LocalizedName;

			Query query = new Query();
			query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
			query.CreateParameter("@ICO_DESCRIPTION_CH", adminObject.LocalizedName);
			query.CreateParameter("@ICO_CATEGORY_NU", adminObject.Category);
			query.CreateParameter("@ICO_HIGHLIGHT_BL", adminObject.IsHighlight);

			// Position and colour are passed only when they hold bytes. Otherwise the parameter is
			// omitted and the procedure's own default applies.
			if (adminObject.Position != null && adminObject.Position.Length > 0)
			{
				query.CreateParameter("@ICO_POSITION_BI", adminObject.Position);
			}

			if (adminObject.Color != null && adminObject.Color.Length > 0)
			{
				query.CreateParameter("@ICO_COLOR_BI", adminObject.Color);
			}

			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), Query.GetSqlValue(user.NetsportId));

			// Only sport associations are forwarded. Other association types in the lists are
			// ignored here.
			List<IBaseAdminAssociationInfo> addedAssociationsForDataType = new List<IBaseAdminAssociationInfo>(
				AssociationHelper.ExtractAssociations(addedAssociations, new AdminDataType[] {AdminDataType.Sport}));
			List<IBaseAdminAssociationInfo> removedAssociationsForDataType = new List<IBaseAdminAssociationInfo>(
				AssociationHelper.ExtractAssociations(removedAssociations, new AdminDataType[] {AdminDataType.Sport}));

			if (addedAssociationsForDataType.Count > 0)
			{
				List<object[]> args = new List<object[]>(addedAssociationsForDataType.Count);
				for (int i = 0; i < addedAssociationsForDataType.Count; ++i)
				{
					args.Add(new object[] {addedAssociationsForDataType[i].Entity.NetsportId});
				}
				// Each sport id becomes one row of an integer table-valued parameter. The
				// parameter is omitted when the list is empty.
				DataTable parameterDataTable = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, args.ToArray());
				query.CreateParameter(@"@TVP_SPORTS_ADDED", parameterDataTable);
			}

			if (removedAssociationsForDataType.Count > 0)
			{
				List<object[]> args = new List<object[]>(removedAssociationsForDataType.Count);
				for (int i = 0; i < removedAssociationsForDataType.Count; ++i)
				{
					args.Add(new object[] {removedAssociationsForDataType[i].Entity.NetsportId});
				}
				DataTable parameterDataTable = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, args.ToArray());
				query.CreateParameter(@"@TVP_SPORTS_REMOVED", parameterDataTable);
			}

			// A non-empty value must be an absolute URI, or the Uri constructor throws. For hosts
			// starting with these prefixes only the path is kept, under "/img". For example, a URL
			// on host "i.dranelio..." with path "/live/42.png" is stored as "/img/live/42.png".
			// Other hosts are stored unchanged.
			if (adminObject.UrlFilePath != string.Empty)
			{
				var uri = new Uri(adminObject.UrlFilePath);
				if (uri.Host.StartsWith("i.dranelio") || uri.Host.StartsWith("i.equinoxe.dranelio"))
					adminObject.UrlFilePath = @"/img" + uri.AbsolutePath;
			}

			query.CreateParameter("@ICO_URLNAME_CH", adminObject.UrlFilePath);

			// The output parameter receives the icon id that the procedure assigned.
			query.CreateOutputParameter(@"@OUTPUT_" + QueryHelper.GetTypeString(AdminDataType.LiveIcon), DbType.Int32);
			query.ExecuteProcedure(Database.PRONOSTADMIN, PI_ADMIN_LIVEICON);

			// -1 marks a new icon. The id comes back from the output parameter, and it must be set
			// before GenerateLiveIcon, because the file name is built from it.
			if (adminObject.NetsportId == -1)
			{
				adminObject.NetsportId = (int) query.OutputParams[@"@OUTPUT_" + QueryHelper.GetTypeString(AdminDataType.LiveIcon)].Value;
			}

			// The image is written only after the insert has returned the id. The URL therefore
			// needs a second procedure call to record the final path.
			if (!string.IsNullOrEmpty(adminObject.OriginalFilePath))
			{
				GenerateLiveIcon(adminObject);
				query = new Query();
				query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.LiveIcon), Query.GetSqlValue(adminObject.NetsportId));
				query.CreateParameter("@ICO_URLNAME_CH", Query.GetSqlValue(adminObject.UrlFilePath));
				query.ExecuteProcedure(Database.PRONOSTADMIN, PU_ADMIN_LIVEICON_URL);
			}

			// The thumbnail always mirrors the final URL, whether or not a file was generated.
			adminObject.Thumbnail = adminObject.UrlFilePath;

			return adminObject;
		}

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // A live icon holds no association of its own: its generic associations are saved by the base class.
        }

		/// <summary>
		/// Deletes AdminLiveIconEntity Object from the Admin Database with PD_ADMIN_LIVEICON
		/// </summary>
		/// <param name="netsportId">Object id to delete.</param>
		/// <param name="user">Admin user</param>
		protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
		{
			Query query = new Query();
			// Only the id and the acting user are sent. Removing sport links is left to the
			// procedure.
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.LiveIcon), netsportId);
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
			query.ExecuteProcedure(Database.PRONOSTADMIN, PD_ADMIN_LIVEICON);
		}

		/// <summary>
		/// Fills a live icon with its data from the Admin DB.
		/// </summary>
		/// <param name="adminObject">Live icon to fill</param>
		protected override void FillAdminObject(AdminLiveIconEntity adminObject)
		{
			Query query = new Query();
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.LiveIcon), adminObject.NetsportId);
			DataRowCollection res = query.GetRowsFromSP(Database.PRONOSTADMIN, PS_ADMIN_LIVEICON);

			// When no row is found, the entity is left as it was.
			if (res != null && res.Count > 0)
			{
				DataRow icon = res[0];
				adminObject.Description = (string) icon["ICO_DESCRIPTION_CH"];
				// The stored value may be a partial path, so it is expanded to an internet image
				// path for display.
				adminObject.UrlFilePath = AdminPictureFactory.GetInternetImagePathFromPartialImageUrl((string) icon["ICO_URLNAME_CH"]);
				adminObject.Category = (AdminLiveIconCategory) icon["ICO_CATEGORY_NU"];
				adminObject.IsHighlight = (bool) icon["ICO_HIGHLIGHT_BL"];

				// Null columns leave any position or colour already on the entity untouched.
				if (icon["ICO_POSITION_BI"] != DBNull.Value)
				{
					adminObject.Position = (byte[])icon["ICO_POSITION_BI"];
				}
				if (icon["ICO_COLOR_BI"] != DBNull.Value)
				{
					adminObject.Color = (byte[])icon["ICO_COLOR_BI"];
				}
			}
		}

		public override AdminDataType DataType
		{
			get { return AdminDataType.LiveIcon; }
		}

		protected override AdminLiveIconEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
		{
			return new AdminLiveIconEntity(language, modificationInfo, dataProvider, wasTranslated);
		}

		protected override List<AdminLocalizedName> GetLocalizedNameList(AdminLiveIconEntity entity, bool isUpdate)
		{
			return GetCompleteNameListAsTranslated(entity);
		}


		public void GenerateLiveIcon(AdminLiveIconEntity liveIcon)
		{
			FileInfo selectedPath = null;
			string fileExtension = null;

			byte[] fileToSave = liveIcon.CreationFile;
			fileExtension = GetFileExtension(liveIcon.OriginalFilePath);

			// The file name depends only on id and extension. Saving a new image with the same
			// extension reuses the path.
			liveIcon.UrlFilePath = string.Format(FilePathFormat, liveIcon.NetsportId, fileExtension);
			selectedPath = new FileInfo(AdminFactoryHelper.AdminPictureF.GetLocalFilerImagePathFromInternetImagePath(liveIcon.UrlFilePath));

			// The target folder is created on first use so the write does not fail.
			if (!selectedPath.Directory.Exists)
			{
				selectedPath.Directory.Create();
			}

			// Any existing file at this path is overwritten.
			File.WriteAllBytes(selectedPath.FullName, fileToSave);
		}

		public string GetFileExtension(string filename)
		{
			string extens = Path.GetExtension(filename);

			// A name without an extension cannot produce a valid icon path, so it is rejected.
			if (string.IsNullOrEmpty(extens))
			{
				throw new Exception("Invalid file name");
			}
			
			// The extension is lowercased so the same image always maps to the same path, e.g.
			// ".PNG" becomes ".png".
			extens = extens.ToLowerInvariant();
			return extens;
		}
		#endregion
	}
}
