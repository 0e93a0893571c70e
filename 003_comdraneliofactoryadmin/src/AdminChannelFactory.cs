/*
 * Loads, saves and deletes video channels in the news database through stored procedures, and
 * keeps each channel's URL fragments unique. SaveAdminObject derives the internal and localized
 * names and resolves the sport association. It then builds URL fragments and passes names,
 * descriptions and fragments as one translations table, with the picture and sponsorship values,
 * to the insert procedure. The resulting id is read back from an output parameter.
 * GenerateUniqueChannelUrlFragment calls GetEntityByUrlFragment repeatedly until a fragment is
 * free or already owned by the same channel, while FillAdminObject reads a single row back into
 * the entity for its language.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
	public class AdminChannelFactory : BaseAdminEntityFactory<AdminChannelEntity>
	{
		#region CONSTS

		// PROCEDURES
		private const String PS_ADMIN_VIDEO_CHANNEL = "V6PS_ADMIN_VIDEO_CHANNEL";
		private const string PD_ADMIN_VIDEO_CHANNEL = "V6PD_ADMIN_VIDEO_CHANNEL";
		private const string PI_ADMIN_VIDEO_CHANNEL = "V6PI_ADMIN_VIDEO_CHANNEL";
		private const String PS_ADMIN_CHANNEL_URL = "V6PS_ADMIN_CHANNEL_URL";

		// DATABASE FIELD LENGTHS
		private const int DB_LENGTH_VIC_NAME_CH = 100;
		private const int DB_LENGTH_VIC_DESCRIPTION_CH = 400;

		#endregion CONSTS

		#region PUBLIC_METHODS

		/// <summary>
		/// Saves the admin dranelio channel.
		/// </summary>
		/// <param name="adminObject">The admin object.</param>
		/// <param name="addedAssociations">The added associations.</param>
		/// <param name="removedAssociations">The removed associations.</param>
		/// <param name="isUpdate">if set to <c>true</c> channel is being updated.</param>
		/// <param name="user">The user.</param> 
		/// <returns>AdminChannelEntity.</returns>
		protected override AdminChannelEntity SaveAdminObject(AdminChannelEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
		{
			// The localized name comes from the translated name, trimmed by
			// TrimCompleteWordsToLength to DB_LENGTH_ENTITY_NAME, and must be set before
			// InternalName because the English branch copies it.
			adminObject.LocalizedName = adminObject.TranslatedNetsportName.TrimCompleteWordsToLength(DB_LENGTH_ENTITY_NAME);

			// For English the internal name equals the localized name; every other language takes
			// its internal name from the original name instead.
			if (adminObject.Language == AdminLanguage.English)
            {   // set the internal name  
				adminObject.InternalName = adminObject.LocalizedName;
			}
			else
			{   // Japanese or Chinese 
				adminObject.InternalName = adminObject.OriginalNetsportName.TrimCompleteWordsToLength( DB_LENGTH_ENTITY_NAME);
			}

			Query query = new Query();
			// Parameter names are built with QueryHelper.GetTypeString: "@" plus the type string
			// for the id sent in, and "@OUTPUT_" plus the same string for the id read back after
			// execution.
			query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
			query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
			// The sport id returned here scopes every URL-fragment uniqueness lookup below.
			int sportId = QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Sport, adminObject, addedAssociations, removedAssociations, isUpdate);

			// Both names are trimmed to DB_LENGTH_VIC_NAME_CH (100) separately from the
			// DB_LENGTH_ENTITY_NAME trim above, and these copies feed both the URL fragments and
			// the translations table.
			var originalName = adminObject.OriginalNetsportName.TrimCompleteWordsToLength(DB_LENGTH_VIC_NAME_CH);
			var translatedName = adminObject.TranslatedNetsportName.TrimCompleteWordsToLength(DB_LENGTH_VIC_NAME_CH);

			//
			// set url fragments
			//
			if (!isUpdate)
			{   // new channel (insert): generate both url fragments
				// On insert the translated fragment is built from the translated name in the
				// channel's own language, with the original name also passed to BuildUrlFragment.
				adminObject.TranslatedUrlName = GenerateUniqueChannelUrlFragment(adminObject.NetsportId, translatedName, originalName, sportId, adminObject.Language);
				// The original fragment passes the original name twice and forces
				// AdminLanguage.English, so it does not depend on the channel's language.
				adminObject.OriginalUrlFragment = GenerateUniqueChannelUrlFragment(adminObject.NetsportId, originalName, originalName, sportId, AdminLanguage.English);
			}
			else
			{   // existing channel (update)
				// The translated fragment is rebuilt only while the channel has not been
				// translated; OriginalUrlFragment keeps its loaded value on every update.
				if (!adminObject.WasTranslated)
				{   // channel wasn't translated => update translated url fragment
					adminObject.TranslatedUrlName = GenerateUniqueChannelUrlFragment(adminObject.NetsportId, translatedName, originalName, sportId, adminObject.Language);
					// original url fragment doesn't change
				}
				else
				{   // channel was translated => translation mode is finished (refuse or save)
					adminObject.TranslatedUrlName = null; // this sets the url name to the original 
				}
			}

			// translationList carries the original-language values and originalList the translated
			// ones, each as name, description and URL fragment in that order, for the three char
			// columns of TVP_INT_CHAR_CHAR_CHAR.
			var translationList = new object[]
			{
				originalName,
				adminObject.OriginalDescription.TrimCompleteWordsToLength(DB_LENGTH_VIC_DESCRIPTION_CH),
				adminObject.OriginalUrlFragment,
			};

			var originalList = new object[]
			{
				translatedName,
				adminObject.TranslatedDescription.TrimCompleteWordsToLength(DB_LENGTH_VIC_DESCRIPTION_CH),
				adminObject.TranslatedUrlName,
			};

			DataTable translationsDataTable = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, translationList, originalList, DataTableHelper.TVP_INT_CHAR_CHAR_CHAR);
			// Names, descriptions and fragments for both languages travel in this single
			// table-valued parameter, so they reach the insert procedure in the same call as the
			// channel itself.
			query.CreateParameter("@TVP_LOCALIZED_NAMES", translationsDataTable);

			// A channel without a picture sends -1 as its picture id.
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Picture), Query.GetSqlValue(adminObject.Picture == null ? -1 : adminObject.Picture.NetsportId));
			query.CreateParameter("@VIC_SPONSORED_BL", adminObject.IsSponsored);

			// The same procedure runs for inserts and updates; isUpdate only changes the fragments
			// and the translations table built above.
			query.ExecuteProcedure(Database.NewsDb, PI_ADMIN_VIDEO_CHANNEL);

			// The id from the output parameter overwrites NetsportId, so a newly inserted channel
			// comes back carrying the id the procedure returned.
			adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;
			return adminObject;
		}

		/// <summary> 
		/// Generates the unique channel URL fragment .
		/// </summary>
		/// <param name="channelId">The channel id.</param>
		/// <param name="name">The name.</param>
		/// <param name="originalName">The original name.</param>
		/// <param name="sportId">The sport id.</param>
		/// <param name="language">The language.</param>
		/// <returns>Unique URL fragment</returns>
		private string GenerateUniqueChannelUrlFragment(int channelId, string name,string originalName, int sportId, AdminLanguage language)
		{
			// Example: the base fragment is "tennis-tv", channel 7 owns it within the same sport
			// and language, and channel 12 is being saved. The loop then tries "tennis-tv-1", then
			// "tennis-tv-2", and returns the first candidate that is unowned (-1) or owned by
			// channel 12.
			var urlFragment = AdminKeywordHelper.BuildUrlFragment(name, originalName, language); //original language fragment;
			var temp = urlFragment;
			// The suffix counter starts at 1, so the unsuffixed fragment is always tried first and
			// the first retry appends "-1".
			var i = 1;

			var idForFragment = GetEntityByUrlFragment(temp, sportId, language);
			// Stopping on the channel's own id means re-saving a channel keeps its current
			// fragment instead of moving to a suffixed one.
			while (idForFragment != channelId && idForFragment != -1)
			{
				//channel path match, check next one
				temp = urlFragment + "-" + i;
				i++;
				idForFragment = GetEntityByUrlFragment(temp, sportId, language);
			}

			return temp;
		}


		/// <summary>
		/// Finds which channel owns a URL fragment within one sport and language, returning that
		/// channel's id from the first row or -1 when the procedure returns no rows.
		/// </summary>
		internal int GetEntityByUrlFragment(string eventFragment, int sportId, AdminLanguage language)
		{
			Query query = new Query();
			query.CreateParameter("@VIC_URLNAME_CH", eventFragment);
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
			query.CreateParameter("@LAN_ID", (int) language);

			var rowCol = query.GetRowsFromSP(Database.NewsDb, PS_ADMIN_CHANNEL_URL);
			if (rowCol != null && rowCol.Count > 0)
			{
				// When several rows match, only the first one decides the result.
				return (int)rowCol[0][QueryHelper.GetTypeString(AdminDataType.Channel)];

			}
			else return -1;

		}


		protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Deletes the admin dranelio channel.
		/// </summary>
		/// <param name="netsportId">The netsport id.</param>
		/// <param name="user">The user.</param>
		protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
		{
			// The channel id and the acting user's id are the only inputs to the delete procedure;
			// no result is read back.
			Query query = new Query();
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Channel), netsportId);
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

			query.ExecuteProcedure(Database.NewsDb, PD_ADMIN_VIDEO_CHANNEL);
		}
		#endregion PUBLIC_METHODS

		#region PROTECTED_METHODS

		/// <summary>
		/// Fills the admin dranelio channel.
		/// </summary>
		/// <param name="adminObject">The admin object.</param>
		protected override void FillAdminObject(AdminChannelEntity adminObject)
		{
			Query query = new Query();
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Channel), adminObject.NetsportId);
			query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));

			// Only the first returned row is used; when none comes back the entity is left
			// unchanged.
			var rowCol = query.GetRowsFromSP(Database.NewsDb, PS_ADMIN_VIDEO_CHANNEL);
			if (rowCol != null && rowCol.Count > 0)
			{
				var row = rowCol[0];
				// ORIGINAL_ columns fill the Original* properties and the unprefixed ones fill the
				// Translated* properties; the direct casts require non-null values in these
				// columns.
				adminObject.OriginalNetsportName = (string)row["ORIGINAL_VIC_NAME_CH"];
				adminObject.TranslatedNetsportName = (string)row["VIC_NAME_CH"];
				adminObject.OriginalDescription = (string)row["ORIGINAL_VIC_DESCRIPTION_CH"];
				adminObject.TranslatedDescription = (string)row["VIC_DESCRIPTION_CH"];
				adminObject.OriginalUrlFragment = (string)row["ORIGINAL_VIC_URL_CH"];
				adminObject.TranslatedUrlName = (string)row["VIC_URL_CH"];
				adminObject.IsSponsored = (bool)row["VIC_SPONSORED_BL"];

				// A picture is attached only when the column is non-null and greater than zero, so
				// 0 or a negative id leaves Picture unset.
				if (row[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
				{
					if ((int)row[QueryHelper.GetTypeString(AdminDataType.Picture)] > 0)
					{
						adminObject.Picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>((int)row[QueryHelper.GetTypeString(AdminDataType.Picture)]);
					}
				}
			}
		}

		#endregion PROTECTED_METHODS

		#region PROPERTIES

		public override AdminDataType DataType
		{
			get { return AdminDataType.Channel; }
		}

		protected override AdminChannelEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
		{
			return new AdminChannelEntity(language, modificationInfo, dataProvider, wasTranslated);
		}
		#endregion
	}
}
