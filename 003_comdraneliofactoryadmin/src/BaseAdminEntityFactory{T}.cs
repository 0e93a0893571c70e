/*
 * Loads, saves and deletes admin entities of type T through stored procedures on the reporting
 * admin database, with derived factories adding the type-specific parts through the abstract
 * hooks. Every public Save funnels into DoSave. On an update it first checks the lock and, if
 * asked, the modification date. It then runs the derived SaveAdminObject, then SaveEntity, which
 * writes names, keywords, the thumbnail and the remaining associations in one call. Last it writes
 * any external mapping and reloads the entity. Loading goes through FillEntity (main row, then
 * associations, then keywords) before the derived FillAdminObject runs. Association lists are
 * passed by ref to the hooks, so what a hook leaves in them is what the generic step receives.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.business.admin.exceptions;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.factory.admin
{
	/// <summary>
	/// Represents a base Admin EntityFactory for the specified IAdminEntity type
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public abstract class BaseAdminEntityFactory<T>:BaseAdminEntityFactory where T:IAdminEntity
	{
		#region Constants

		protected const int DB_LENGTH_ENTITY_NAME = 150;

		/// <summary>
		/// Procedure names: PS_ ones read, PI_ ones insert or update, and PD_ deletes; every call
		/// in this class runs against DRANELIO_REPORTING_ADMIN_DB.
		/// </summary>
		private const string PS_ADMIN_ENTITY_GET = "V6PS_ADMIN_ENTITY_GET";
		private const string PS_ADMIN_ASSOCIATIONS_GET = "V6PS_ADMIN_ASSOCIATIONS_GET";
		private const string PS_ADMIN_KEYWORDS_GET = "V6PS_ADMIN_KEYWORDS_GET";
		private const string PS_ADMIN_NETSPORT_ID = "V6PS_ADMIN_NETSPORT_ID";

		private const string PI_ADMIN_ENTITY = "V6PI_ADMIN_ENTITY";
		private const string PI_ADMIN_ENTITY_KEYWORD = "V6PI_ADMIN_ENTITY_KEYWORD";
		private const string PI_ADMIN_ENTITY_ASSOCIATIONS = "V6PI_ADMIN_ENTITY_ASSOCIATIONS";

		private const string PD_ADMIN_ENTITY = "V6PD_ADMIN_ENTITY";

		#endregion Constants

		#region Abstract Methods

		/// <summary>
		/// Called by the private Get overloads only when FillEntity found a row, so the generic
		/// fields, lock, associations and keywords are already set when type-specific data is
		/// loaded.
		/// </summary>
		protected abstract void FillAdminObject(T adminObject);

		/// <summary>
		/// First step of DoSave, run before SaveEntity. DoSave later writes the external mapping
		/// and reloads using the NetsportId on the returned entity, and SaveEntity does not change
		/// that id, so for a new entity the id this returns is the one used.
		/// </summary>
		protected abstract T SaveAdminObject(T adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations,
			ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user);

		/// <summary>
		/// Runs before the generic association save in SaveAssociations; only what is left in the
		/// ref lists afterwards is sent to PI_ADMIN_ENTITY_ASSOCIATIONS.
		/// </summary>
		protected abstract void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations,
			ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user);

		/// <summary>
		/// Called by Delete after the lock check and before DeleteEntity removes the generic entity
		/// data.
		/// </summary>
		protected abstract void DeleteAdminObject(int netsportId, AdminUserListable user);

		/// <summary>
		/// Adds the tables of the added and removed associations of the given types; false when there is none.
		/// </summary>
		protected static bool AddAssociationTables(Query query, List<IBaseAdminAssociationInfo> addedAssociations,
			List<IBaseAdminAssociationInfo> removedAssociations, List<AdminDataType> associationTypes)
		{
			// With no types there is nothing to send, and the query is left untouched.
			if (associationTypes.Count == 0)
				return false;
			// A null table adds no parameter; the result is true as soon as either the added or
			// the removed table was attached.
			DataTable added = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, associationTypes);
			if (added != null)
				query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", added);
			DataTable removed = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations, associationTypes);
			if (removed != null)
				query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", removed);
			return added != null || removed != null;
		}

		/// <summary>
		/// Sends the added and removed associations of the given types to the entity's association procedure
		/// (entity id, added and removed association tables, user); nothing is sent when there are none.
		/// </summary>
		protected void SaveAssociationsThroughProcedure(int netsportId, ref List<IBaseAdminAssociationInfo> addedAssociations,
			ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user, Database database, string procedure,
			params AdminDataType[] associationTypes)
		{
			// The caller's lists are replaced through ref by new lists holding only associations
			// of the given types, so anything of other types is gone from them after this call,
			// even on the early return below.
			addedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(addedAssociations, associationTypes));
			removedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(removedAssociations, associationTypes));
			if (addedAssociations.Count == 0 && removedAssociations.Count == 0)
				return;

			var query = new Query();
			// The id parameter is named from this factory's DataType via QueryHelper, and the user
			// parameter below from the User type, so the procedure has to use those parameter
			// names.
			query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), netsportId);
			DataTable added = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations);
			if (added != null)
				query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", added);
			DataTable removed = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations);
			if (removed != null)
				query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", removed);
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
			query.ExecuteProcedure(database, procedure);

			// FilterAssociations works on the same ref lists after the procedure ran, so the
			// caller continues with whatever it leaves in them.
			AssociationHelper.FilterAssociations(ref addedAssociations, ref removedAssociations);
		}

		#endregion Abstract Methods

		#region Abstract Properties

		/// <summary>
		/// Supplies the type id used by Delete's lock lookup, the load queries,
		/// SaveEntityAssociations, DeleteEntity and the external id lookups.
		/// </summary>
		public abstract AdminDataType DataType { get; }

		#endregion Abstract Properties

		#region Abstract DataAccess methods

		/// <summary>
		/// FillEntity calls this with the requested language plus the modifier, provider and
		/// translated flag read from the entity row. It then sets the names, lock, thumbnail and
		/// NetsportId on the returned instance.
		/// </summary>
		protected abstract T GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated);

		#endregion Abstract DataAccess methods

		#region Persistance Methods

		/// <summary>
		/// Create a new or update an existing entity (if the entity.NetsportId is filled)
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="addedAssociations"></param>
		/// <param name="removedAssociations"></param>
		/// <param name="user"></param>
		/// <param name="checkModificationInfo"></param>
		/// <param name="resetTranslations"></param>
		/// <returns></returns>
		public T Save(T entity, List<IBaseAdminAssociationInfo> addedAssociations,
				List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
		{
			// Passes no external id or provider, so DoSave writes no external mapping for this
			// path.
			return Save(entity, null, null, addedAssociations, removedAssociations, false, user, checkModificationInfo, resetTranslations);
		}

		/// <summary>
		/// Create a new or update an existing entity, without the modification check nor a reset of
		/// the translations.
		/// </summary>
		public T Save(T entity, List<IBaseAdminAssociationInfo> addedAssociations,
				List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
		{
			// Same as the overload above with checkModificationInfo and resetTranslations both
			// false.
			return Save(entity, addedAssociations, removedAssociations, user, false, false);
		}

		/// <summary>
		/// Create a new or update an existing entity, without a reset of the translations.
		/// </summary>
		public T Save(T entity, List<IBaseAdminAssociationInfo> addedAssociations,
				List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user, bool checkModificationInfo)
		{
			return Save(entity, addedAssociations, removedAssociations, user, checkModificationInfo, false);
		}

		/// <summary>
		/// Create a new or update an existing entity (if the entity.NetsportId is filled)
		/// </summary>
		/// <param name="externalEntity"></param>
		/// <param name="addedAssociations"></param>
		/// <param name="removedAssociations"></param>
		/// <param name="isTranslation"></param>
		/// <param name="user"></param>
		/// <returns></returns>
		public AdminExternalEntity<T> Save(AdminExternalEntity<T> externalEntity, List<IBaseAdminAssociationInfo> addedAssociations,
			List<IBaseAdminAssociationInfo> removedAssociations, bool isTranslation, AdminUserListable user)
		{
			// get Admin entity
			var entity = externalEntity.Entity;

			// set external provider
			entity.DataProvider = externalEntity.ExternalProvider;

			// store entity
			externalEntity.Entity = Save(externalEntity.Entity, externalEntity.ExternalId, externalEntity.ExternalProvider, addedAssociations,
				removedAssociations, isTranslation, user, false, false);

			// The same wrapper is returned; its Entity now holds the reloaded copy from DoSave.
			// The entity's DataProvider was overwritten with the external provider before saving,
			// so SaveEntity sends that provider as @PVD_ID.
			return externalEntity;
		}

		/// <summary>
		/// Save only the Entity associations.
		/// </summary>
		/// <param name="netsportId"></param>
		/// <param name="language"></param>
		/// <param name="addedAssociations"></param>
		/// <param name="removedAssociations"></param>
		/// <param name="user"></param>
		public void SaveAssociations(int netsportId, AdminLanguage language, List<IBaseAdminAssociationInfo> addedAssociations,
			List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
		{
			// save object associations
			SaveAdminObjectAssociations(netsportId, language, ref addedAssociations, ref removedAssociations, user);

			// save generic associations
			if ((addedAssociations != null && addedAssociations.Count > 0) || (removedAssociations != null && removedAssociations.Count > 0))
			{
				// The generic procedure runs only if at least one non-null list still holds items
				// after the derived step.
				SaveEntityAssociations(netsportId, addedAssociations, removedAssociations, user);
			}
		}

		/// <summary>
		/// When no mapping exists, GetNetsportId returns -1 and that value is passed on to Delete
		/// unchanged.
		/// </summary>
		public void Delete(string externalId, AdminLanguage language, AdminDataProvider externalProvider, AdminUserListable user)
		{
			// get external provider id
			var netsportId = GetNetsportId(externalId, externalProvider);

			// delete
			Delete(netsportId, language, user);
		}

		/// <summary>
		/// Delete an entity and all its translations
		/// </summary>
		/// <param name="netsportId"></param>
		/// <param name="language"></param>
		/// <param name="user"></param>
		public void Delete(int netsportId, AdminLanguage language, AdminUserListable user)
		{
			// you need a lock to delete something
			var lockInfo = AdminFactoryHelper.AdminEntityF.GetCurrentLock(DataType, netsportId);
			// Deletion is refused only when a lock exists and belongs to another user; an unlocked
			// entity or one locked by the caller goes ahead. Both the lock's user and the caller
			// are cast to AdminEntityReference to compare ids.
			if (lockInfo.Type != AdminLockType.NotLocked && ((AdminEntityReference)lockInfo.UserDate.User).NetsportId != ((AdminEntityReference)user).NetsportId)
				throw new AdminEntityLockedException(lockInfo);

			// delete the object
			DeleteAdminObject(netsportId, user);

			// delete the entity
			DeleteEntity(netsportId, user);
		}

		/// <summary>
		/// Load an instance of T from database
		/// </summary>
		/// <param name="netsportId"></param>
		/// <param name="language"></param>
		/// <returns></returns>
		public T Get(int netsportId, AdminLanguage language)
		{
			// The null external id resolves to the string overload, so FillEntity runs with useNum
			// false and a null external id. Neither @EXT_NUM nor @EXT_CHAR is added, and the
			// lookup is by @NETSPORT_ID alone.
			return Get(netsportId, null, null, language);
		}

		/// <summary>
		/// Looks the external id up for this factory's DataType; the result is -1 when no mapping
		/// row comes back.
		/// </summary>
		public int GetNetsportId(int externalId, AdminDataProvider externalProvider)
		{
			return GetNetsportId(externalId, externalProvider, DataType);
		}

		public int GetNetsportId(string externalId, AdminDataProvider externalProvider)
		{
			return GetNetsportId(externalId, externalProvider, DataType);
		}

		public AdminExternalEntity<T> Get(int externalId, AdminDataProvider externalProvider, AdminLanguage language)
		{
			var entity = Get(-1, externalId, externalProvider, language);

			return new AdminExternalEntity<T>
			{
				Entity = entity,
				ExternalId = externalId.ToString(),
				ExternalProvider = externalProvider
			};
		}

		public AdminExternalEntity<T> Get(string externalId, AdminDataProvider externalProvider, AdminLanguage language)
		{
			var entity = Get(-1, externalId, externalProvider, language);

			return new AdminExternalEntity<T>
			{
				Entity = entity,
				ExternalId = externalId,
				ExternalProvider = externalProvider
			};
		}

		#endregion Persistance Methods

		#region Private Persistance Helpers

		/// <summary>
		/// Common target of every public Save overload; everything is delegated to DoSave.
		/// </summary>
		private T Save(T entity, string externalId, AdminDataProvider? externalProvider,
			List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations,
			bool isTranslation, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
		{
			return DoSave(entity, externalId, externalProvider, addedAssociations, removedAssociations, user, checkModificationInfo, resetTranslations);
		}

		protected T DoSave(T entity, string externalId, AdminDataProvider? externalProvider,
			List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user,
			bool checkModificationInfo, bool resetTranslations)
		{
			// -1 is the marker for a new entity; any other value, including 0, is treated as an
			// update and goes through the lock check.
			var isUpdate = entity.NetsportId != -1;

			// if this is an update, check if the user has the lock
			if (isUpdate)
			{
				// Same rule as Delete: only a lock held by another user blocks the save.
				var lockInfo = AdminFactoryHelper.AdminEntityF.GetCurrentLock(entity.DataType, entity.NetsportId);
				if (lockInfo.Type != AdminLockType.NotLocked && ((AdminEntityReference)lockInfo.UserDate.User).NetsportId != ((AdminEntityReference)user).NetsportId)
					throw new AdminEntityLockedException(lockInfo);

				if (checkModificationInfo)
				{
					var modificationInfo = AdminFactoryHelper.AdminEntityF.GetModificationInfo(entity.DataType, entity.NetsportId);
					// Optimistic check: if the stored modification date is later than the date on
					// the entity being saved, someone saved after this copy was loaded. Requires
					// entity.ModificationInfo to be set whenever the flag is true.
					if (modificationInfo.Date > entity.ModificationInfo.Date)
						throw new AdminEntityModifiedException(modificationInfo);
				}
			}

			// save object
			entity = SaveAdminObject(entity, ref addedAssociations, ref removedAssociations, isUpdate, user);

			// save entity (generic)
			entity = SaveEntity(entity, addedAssociations, removedAssociations, isUpdate, user, resetTranslations);

			// save external mapping
			if (externalId != null && externalProvider != null)
			{
				// Written only when both the external id and the provider are given; the public
				// T-based Save overloads never pass them.
				AdminFactoryHelper.AdminEntityF.SaveExternalMapping(externalId, entity.NetsportId, entity.DataType, externalProvider.Value);
			}

			// reload the entity
			entity = Get(entity.NetsportId, entity.Language);

			// The returned value is the fresh copy from Get in the entity's language, not the
			// instance that was passed in.
			return entity;
		}

        /// <summary>
        /// Chooses which names SaveEntity sends: an update sends only the default name and the
        /// edited language, an insert sends a row for every language.
        /// </summary>
        protected virtual System.Collections.Generic.List<AdminLocalizedName> GetLocalizedNameList(T entity, bool isUpdate)
        {
            if (isUpdate)
            {
                return GetUpdateNameList(entity);
            }
            else
            {
                return GetCompleteNameList(entity);
            }
        }

		/// <summary>
		/// Load an instance of T from database
		/// </summary>
		/// <param name="netsportId"></param>
		/// <param name="externalId"></param>
		/// <param name="provider"></param>
		/// <param name="language"></param>
		/// <returns></returns>
		private T Get(int netsportId, int externalId, AdminDataProvider? provider, AdminLanguage language)
		{
			var entity = default(T);
			var dataType = DataType;

			FillEntity(out entity, netsportId, externalId, null, true, provider, dataType, language);
			if (entity != null)
				FillAdminObject(entity);

			return entity;
		}

		/// <summary>
		/// Load an instance of T from database
		/// </summary>
		/// <param name="netsportId"></param>
		/// <param name="externalId"></param>
		/// <param name="provider"></param>
		/// <param name="language"></param>
		/// <returns></returns>
		private T Get(int netsportId, string externalId, AdminDataProvider? provider, AdminLanguage language)
		{
			var entity = default(T);
			var dataType = DataType;

			FillEntity(out entity, netsportId, -1, externalId, false, provider, dataType, language);
			if (entity != null)
				FillAdminObject(entity);

			return entity;
		}

		/// <summary>
		/// One row per AdminLanguage value, except All. NotSet gets the internal name, the entity's
		/// language gets the localized name, and every other language gets the internal name marked
		/// untranslated. Example with values NotSet, A, B, All and entity language B: rows are
		/// NotSet/internal/true, A/internal/false, B/localized/true. If the entity language is
		/// NotSet, the first branch wins and only the internal name is used.
		/// </summary>
		protected static List<AdminLocalizedName> GetCompleteNameList(IAdminEntity entity)
		{
			var nameList = new List<AdminLocalizedName>(25);

			foreach (var language in Enum.GetValues(typeof(AdminLanguage)))
			{
				if ((AdminLanguage)language == AdminLanguage.NotSet)
				{
					nameList.Add(new AdminLocalizedName
					{
						Language = (AdminLanguage)language,
						Name = entity.InternalName,
						IsTranslated = true
					});
				}
				else if ((AdminLanguage)language == entity.Language)
				{
					nameList.Add(new AdminLocalizedName
					{
						Language = (AdminLanguage)language,
						Name = entity.LocalizedName,
						IsTranslated = true
					});
				}
				else if ((AdminLanguage)language != AdminLanguage.All)
				{
					nameList.Add(new AdminLocalizedName
					{
						Language = (AdminLanguage)language,
						Name = entity.InternalName,
						IsTranslated = false
					});
				}
			}

			return nameList;
		}

		/// <summary>
		/// At most two rows. When the entity language is NotSet the first row is skipped, and the
		/// only row is NotSet carrying the localized name rather than the internal one.
		/// </summary>
		protected static List<AdminLocalizedName> GetUpdateNameList(IAdminEntity entity)
		{
			var nameList = new List<AdminLocalizedName>(2);

			if (entity.Language != AdminLanguage.NotSet)
				nameList.Add(new AdminLocalizedName
				{
					Language = AdminLanguage.NotSet,
					Name = entity.InternalName,
					IsTranslated = true
				});

			nameList.Add(new AdminLocalizedName
			{
				Language = entity.Language,
				Name = entity.LocalizedName,
				IsTranslated = true
			});

			return nameList;
		}

		/// <summary>
		/// One row in the entity's language, using the internal name when that language is NotSet
		/// and the localized name otherwise.
		/// </summary>
		protected static List<AdminLocalizedName> GetSingleNameList(IAdminEntity entity)
		{
			return new List<AdminLocalizedName>(1)
					{
						new AdminLocalizedName
					    {
							Language = entity.Language,
							Name = (entity.Language==AdminLanguage.NotSet?entity.InternalName:entity.LocalizedName),
							IsTranslated = true
					    }
					};
		}

		/// <summary>
		/// Every language except All gets the internal name, each marked as translated.
		/// </summary>
		protected static List<AdminLocalizedName> GetCompleteNameListAsTranslated(IAdminEntity entity)
		{
			var nameList = new List<AdminLocalizedName>(25);

			foreach (var language in Enum.GetValues(typeof(AdminLanguage)))
			{
				if ((AdminLanguage)language != AdminLanguage.All)
				{
					nameList.Add(new AdminLocalizedName
					{
						Language = (AdminLanguage)language,
						Name = entity.InternalName,
						IsTranslated = true
					});
				}
			}

			return nameList;
		}

		/// <summary>
		/// Manual keywords that are not forbidden for the entity's language are kept, cleaned and
		/// tagged with that language. Automatic keywords already on the entity are dropped, and new
		/// automatic ones are rebuilt by splitting every saved name in its own language.
		/// </summary>
		private List<AdminLocalizedKeyword> GenerateUpdatedKeywords(IAdminEntity entity, List<AdminLocalizedName> names)
		{
			var keywordList = new List<AdminLocalizedKeyword>();

			// keep manual keywords
			foreach (var keyword in entity.Keywords)
			{
				if (!keyword.IsAutomatic)
					if (!AdminKeywordHelper.IsKeywordForbidden(entity.Language, keyword.Value))
					{
						var kw = new AdminLocalizedKeyword
						{
							Language = entity.Language,
							Name = AdminKeywordHelper.CleanKeyword(keyword.Value),
							IsAutomatic = false,
						};

						// Contains uses the Equals override, which compares language and name
						// only. A manual keyword added first therefore wins over an automatic one
						// with the same text and language.
						if (!keywordList.Contains(kw))
							keywordList.Add(kw);
					}
			}

			// create
			foreach (var name in names)
			{
				foreach (var keyword in AdminKeywordHelper.SplitKeywords(name.Name, name.Language))
				{
					var kw = new AdminLocalizedKeyword
					{
						Language = name.Language,
						Name = keyword,
						IsAutomatic = true
					};

					if (!keywordList.Contains(kw))
						keywordList.Add(kw);
				}
			}

			return keywordList;
		}

		/// <summary>
		/// Used only by SportPersons to delete Name and Internet URL on deletion of one translation
		/// </summary>
		protected virtual bool DeleteTranslations { get { return false; } }

		/// <summary>
		/// Save the entity (insert or create). If any entity is not transmitted, replace by new List().
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="addedAssociations"></param>
		/// <param name="removedAssociations"></param>
		/// <param name="isUpdate"></param>
		/// <param name="user"></param>
		/// <param name="resetTranslations"></param>
		/// <returns>The saved entity</returns>
		protected T SaveEntity(T entity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations,
			bool isUpdate, AdminUserListable user, bool resetTranslations)
		{
			// GetLocalizedNameList is virtual, so derived factories can change which name rows are
			// sent.
			var entityNames = GetLocalizedNameList(entity, isUpdate);

			// build the names array
			var index = 0;
			// Each row is [language, translated flag, name], matching the column order of the
			// TVP_INT_INT_CHAR table type.
			var valueArray = new object[entityNames.Count][];
			foreach (var name in entityNames)
			{
				valueArray[index] = new object[]
				{
					name.Language,
					name.IsTranslated,
					name.Name
				};
				index++;
			}

			var nameTable = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_CHAR, valueArray);

			var query = new Query();
			// The id is sent as it stands, so a new entity arrives here with whatever NetsportId
			// SaveAdminObject left on it.
			query.CreateParameter("@NETSPORT_ID", entity.NetsportId);
			query.CreateParameter("@TYP_ID", entity.DataType);
			query.CreateParameter("@PVD_ID", entity.DataProvider);
			query.CreateParameter("@ENM_NAME", entity.InternalName);
			query.CreateParameter("@TVP_LOCALIZED_NAMES", nameTable);
			query.CreateParameter("@LAST_MODIFIED_USL_ID", user.NetsportId);
			// The reset flag comes from the caller, while the delete flag comes from the
			// overridable DeleteTranslations property.
			query.CreateParameter("@RESET_TRANSLATIONS_BL", resetTranslations);
			query.CreateParameter("@DELETE_TRANSLATIONS_BL", DeleteTranslations);
			
			// @ETH_URL is only added for IAdminThumbnailable entities; the full image path is
			// reduced to a partial URL, and FillEntity converts it back when reading for
			// IAdminThumbnailSearchable entities.
			var thumbnailable = entity as IAdminThumbnailable;
			if (thumbnailable != null)
			{
				var internetUrl = AdminPictureFactory.GetPartialImageUrlFromInternetImagePath(thumbnailable.Thumbnail);
				query.CreateParameter("@ETH_URL", Query.GetSqlValue(internetUrl));
			}

			// build the keyword array (needed for deletion)
			var keywordList = GenerateUpdatedKeywords(entity, entityNames);

			// build the keywork array
			index = 0;
			// Keyword rows reuse the three-column layout: language, automatic flag, label.
			valueArray = new object[keywordList.Count][];
			foreach (var kw in keywordList)
			{
				valueArray[index] = new object[]
				{
					kw.Language,
					kw.IsAutomatic,
					kw.Name
				};
				index++;
			}

			var keywordTable = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_CHAR, valueArray);
			query.CreateParameter("@TVP_LOCALIZED_KEYWORDS", keywordTable);

			// Association tables go into the same procedure call, so names, keywords and
			// associations are written by one execution of PI_ADMIN_ENTITY.
			PrepareAssocQuery(query, addedAssociations, removedAssociations);

			// execute
			query.ExecuteProcedure(Database.DRANELIO_REPORTING_ADMIN_DB, PI_ADMIN_ENTITY);

			// Returns the same instance unchanged; nothing generated by the procedure is read
			// back.
			return entity;
		}

		/// <summary>
		/// Uses CreateEntitiesAssociationsDataTable, a different table builder from the one in
		/// SaveAssociationsThroughProcedure; a null table adds no parameter.
		/// </summary>
		private void PrepareAssocQuery(Query query, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations)
		{
			// association table
			var assocAddedTable = AdminDataTableHelper.CreateEntitiesAssociationsDataTable(addedAssociations);
			var assocRemovedTable = AdminDataTableHelper.CreateEntitiesAssociationsDataTable(removedAssociations);
			if (assocAddedTable != null)
				query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", assocAddedTable);
			if (assocRemovedTable != null)
				query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", assocRemovedTable);
		}

		/// <summary>
		/// Sends only id, type and association tables; unlike SaveEntity, no user id is passed to
		/// this procedure.
		/// </summary>
		private void SaveEntityAssociations(int netsportId, List<IBaseAdminAssociationInfo> addedAssociations,
			List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
		{
			var query = new Query();
			query.CreateParameter("@NETSPORT_ID", netsportId);
			query.CreateParameter("@TYP_ID", DataType);

			PrepareAssocQuery(query, addedAssociations, removedAssociations);

			// execute
			query.ExecuteProcedure(Database.DRANELIO_REPORTING_ADMIN_DB, PI_ADMIN_ENTITY_ASSOCIATIONS);
		}

		/// <summary>
		/// Delete the entity
		/// </summary>
		/// <param name="netsportId"></param>
		/// <param name="user"></param>
		private void DeleteEntity(int netsportId, AdminUserListable user)
		{
			// Removes the generic entity data after DeleteAdminObject has handled the
			// type-specific part.
			var query = new Query();
			query.CreateParameter("@NETSPORT_ID", netsportId);
			query.CreateParameter("@TYP_ID", DataType);
			query.CreateParameter("@LAST_MODIFIED_USL_ID", user.NetsportId);

			query.ExecuteProcedure(Database.DRANELIO_REPORTING_ADMIN_DB, PD_ADMIN_ENTITY);
		}

		/// <summary>
		/// Get Netsport Id from external Id
		/// </summary>
		/// <param name="externalId"></param>
		/// <param name="externalProvider"></param>
		/// <param name="dataType"></param>
		/// <returns></returns>
		private int GetNetsportId(int externalId, AdminDataProvider externalProvider, AdminDataType dataType)
		{
			// -1 is both the "no external id" input and the "not found" result; when several rows
			// match, the first one is used.
			var netsportId = -1;
			if (externalId != -1)
			{
				var query = new Query();
				query.CreateParameter("@TYP_ID", Query.GetSqlValue((int)dataType));
				query.CreateParameter("@EXT_PVD_ID", Query.GetSqlValue((int)externalProvider));
				query.CreateParameter("@EXT_NUM", Query.GetSqlValue(externalId));

				var externalIdsRows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_NETSPORT_ID);
				if (externalIdsRows != null && externalIdsRows.Count > 0)
					netsportId = (int)externalIdsRows[0]["NETSPORT_ID"];
			}

			return netsportId;
		}

		/// <summary>
		/// Get Netsport Id from external Id
		/// </summary>
		/// <param name="externalId"></param>
		/// <param name="externalProvider"></param>
		/// <param name="dataType"></param>
		/// <returns></returns>
		private int GetNetsportId(string externalId, AdminDataProvider externalProvider, AdminDataType dataType)
		{
			var netsportId = -1;
			// A null or empty id yields -1 without a query.
			if (!string.IsNullOrEmpty(externalId))
			{
				var query = new Query();
				query.CreateParameter("@TYP_ID", Query.GetSqlValue((int)dataType));
				query.CreateParameter("@EXT_PVD_ID", Query.GetSqlValue((int)externalProvider));

				int extNum;
				// Digits-only ids such as "123" are sent as @EXT_NUM 123; any other text, such as
				// "ABC-1", is sent as @EXT_CHAR.
				if (int.TryParse(externalId, out extNum))
					query.CreateParameter("@EXT_NUM", Query.GetSqlValue(extNum));
				else
					query.CreateParameter("@EXT_CHAR", Query.GetSqlValue(externalId));

				var externalIdsRows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_NETSPORT_ID);
				if (externalIdsRows != null && externalIdsRows.Count > 0)
					netsportId = (int)externalIdsRows[0]["NETSPORT_ID"];
			}

			return netsportId;
		}

		/// <summary>
		/// Builds the lookup from the type, NetsportId and language, adding the provider only when
		/// given. A numeric external id is added only when useNum is true and it is not -1, and a
		/// text id only when useNum is false and it is not null.
		/// </summary>
		private void FillEntity(out T entity, int netsportId, int externalIdNum, string externalIdChar, bool useNum, AdminDataProvider? provider, AdminDataType dataType, AdminLanguage language)
		{
			var query = new Query();
			query.CreateParameter("@TYP_ID", Query.GetSqlValue((int)dataType));
			query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
			query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)language));
			
			// get the name, add an optional condition if a provider is specified
			if (provider != null)
			{
				query.CreateParameter("@EXT_PVD_ID", Query.GetSqlValue((int)provider.Value));
			}

			if (useNum && externalIdNum != -1)
			{
				query.CreateParameter("@EXT_NUM", Query.GetSqlValue(externalIdNum));
			}
			else if (!useNum && externalIdChar != null)
			{
				query.CreateParameter("@EXT_CHAR", Query.GetSqlValue(externalIdChar));
			}

			// Only the first returned row is used.
			var entityRows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_ENTITY_GET);
			if (entityRows != null && entityRows.Count > 0)
			{
				var row = entityRows[0];

				// get the admin entity
				var modificationInfo = new AdminUserDate(AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)row["LAST_MODIFIED_USL_ID"]), (DateTime)row["LAST_MODIFIED_DATE"]);
				// The instance takes the requested language rather than one read from the row; the
				// modifying user is resolved through AdminUserF on every load.
				entity = GetInstance(language, modificationInfo, (AdminDataProvider)row["PVD_ID"], (bool)row["ELN_ISTRANSLATED"]);
				entity.InternalName = (string)row["ENM_NAME"];
				entity.LocalizedName = (string)row["ELN_LOCALIZED_NAME"];

				// set lock
				if (row["LOCK_STATUS"] != DBNull.Value)
				{
					// A lock status present means the lock user and date columns are read as well.
					var lockUser = AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)row["LOCK_USL_ID"]);
					entity.LockInfo = new AdminLock((AdminLockType)row["LOCK_STATUS"], lockUser, (DateTime)row["LOCK_DATE"]);
				}
				else
				{
					// No lock status in the row gives a default AdminLock. Save and Delete do not
					// rely on this field; they query GetCurrentLock themselves.
					entity.LockInfo = new AdminLock();
				}

				// if thumbnail searchable, match URL
				if (entity is IAdminThumbnailSearchable && row["ETH_URL"] != DBNull.Value)
				{
					((IAdminThumbnailSearchable)entity).Thumbnail = AdminPictureFactory.GetInternetImagePathFromPartialImageUrl((string)row["ETH_URL"]);
				}

				// The id must be set before the association and keyword loads below, since both
				// query by entity.NetsportId.
				entity.NetsportId = (int)row["NETSPORT_ID"];

				// fill associations
				FillEntityAssociations(entity);

				// fill keywords
				FillEntityKeywords(entity);
			}
			else
			{
				// Not found gives default(T), null for reference types; both Get overloads check
				// for it before calling FillAdminObject.
				entity = default(T);
			}
		}

		/// <summary>
		/// Only the association types that AssociationHelper reports as mandatory for this entity
		/// are requested. With none, no query runs and entity.Associations is left as GetInstance
		/// created it.
		/// </summary>
		private void FillEntityAssociations(T entity)
		{
			var query = new Query();
			query.CreateParameter("@TYP_ID", Query.GetSqlValue((int)entity.DataType));
			query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(entity.NetsportId));
			query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)entity.Language));

			//Handle mandatory associations for all entities (Competition/CompetitionRound references Competition/CompetitionRound for instance)
			var associations = new List<AuthorizedAssociation>(AssociationHelper.GetMandatoryAssociations(entity)); 
            if (associations.Count > 0)
            {
                var assocArray = new object[associations.Count][];
                var index = 0;
                foreach (var association in associations)
                    assocArray[index++] = new object[] {(int)association.DataType};

                // One-column int table listing the requested association types.
                var typeTable = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, assocArray);
                query.CreateParameter("@TVP_ASSOCIATION_TYPES", typeTable);
                
                var assocRows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_ASSOCIATIONS_GET);
                if (assocRows != null && assocRows.Count > 0)
                {
                    foreach (DataRow row in assocRows)
                    {
                        // Each row goes through BuildAssociationFromDataRow, whose virtual
                        // BuildComplexAdminAssociationInfo lets derived factories return richer
                        // association objects.
                        var assoc = BuildAssociationFromDataRow(entity.NetsportId, row, entity.Language);
                        entity.Associations.Add(assoc);
                    }
                }
            }
		}

		/// <summary>
		/// Keywords are appended with their automatic flag. GenerateUpdatedKeywords later keeps
		/// only the manual ones on the next save.
		/// </summary>
		private void FillEntityKeywords(T entity)
		{
			var query = new Query();
			query.CreateParameter("@TYP_ID", Query.GetSqlValue((int)entity.DataType));
			query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(entity.NetsportId));
			query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)entity.Language));

			var assocRows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_KEYWORDS_GET);
			if (assocRows != null && assocRows.Count > 0)
			{
				foreach (DataRow row in assocRows)
				{
					// Row columns map to id, label and automatic flag in that order.
					var keyword = new AdminKeyword((int)row["KWD_ID"], (string)row["KWD_LABEL"], (bool)row["KWD_ISAUTOMATIC"]);
					entity.Keywords.Add(keyword);
				}
			}
		}

		#endregion Private Persistance Helpers

		#region Check Association methods

		/// <summary>
		/// The common checks always run; the competition consistency check runs only for entities
		/// whose provider is Dranelio.
		/// </summary>
		public void CheckAssociations(T adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations)
		{
			CommonCheckAssociations(adminEntity, addedAssociations, removedAssociations);

			if (adminEntity.DataProvider == AdminDataProvider.Dranelio)
			{
				SpecificCheckAssociations(adminEntity, addedAssociations, removedAssociations);
			}
		}

		/// <summary>
		/// Only added associations are checked; removed ones pass without checks. Failures throw a
		/// plain Exception.
		/// </summary>
		private void CommonCheckAssociations(T adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations)
		{
			// AUTHORIZED
			if (addedAssociations != null)
			{
				foreach (var association in addedAssociations)
				{
					var autorizedAssociation = AssociationHelper.GetSpecificAuthorizedAssociation(adminEntity, association.Entity.DataType);
					// A null result means this association data type is not authorized for the
					// entity at all.
					if (autorizedAssociation == null)
						throw new Exception(string.Format("Association DataType ({0}) is not authorized", association.Entity.DataType));
					// Exact runtime type equality is required, so a subclass of the authorized
					// association info type is rejected too.
					if (association.GetType() != autorizedAssociation.AssociationInfoType)
						throw new Exception(string.Format("Association Type ({0}) doesn't match Authorized Association Type ({1})", association.GetType(), autorizedAssociation.AssociationInfoType));
				}
			}
		}

		/// <summary>
		/// Override it to implement more validation logic
		/// </summary>
		/// <param name="adminEntity"></param>
		/// <param name="addedAssociations"></param>
		/// <param name="removedAssociations"></param>
		protected virtual void SpecificCheckAssociations(T adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations)
		{
			// only entities with a mandatory Competition association are checked
			if (adminEntity.DataType == AdminDataType.Competition)
				return;
			// The check applies only to non-Competition entities with a mandatory Competition
			// association; all others return here.
			if (!Array.Exists(adminEntity.AuthorizedAssociations, associationType => associationType.IsMandatory && associationType.DataType == AdminDataType.Competition))
				return;

			var competitionTypes = new[] { AdminDataType.Competition };
			// Starts from the competition associations the entity already carries.
			var combinedAssocs = AssociationHelper.ExtractAssociations(adminEntity, competitionTypes);

			// remove the associations that are being removed
			if (combinedAssocs != null)
			{
				var remAssocs = AssociationHelper.ExtractAssociations(removedAssociations, competitionTypes);
				if (remAssocs != null)
				{					
					using (var remEnum = remAssocs.GetEnumerator())
					{
						var resultAssoc = new List<IBaseAdminAssociationInfo>(combinedAssocs);
						while (remEnum.MoveNext())
						{
							// Removed competitions are matched by NetsportId, and only the first
							// matching entry is taken out for each removal.
							var idx = resultAssoc.FindIndex(assoc => assoc.Entity.NetsportId == remEnum.Current.Entity.NetsportId);
							if (idx >= 0)
								resultAssoc.RemoveAt(idx);
						}
						combinedAssocs = resultAssoc.ToArray();
					}
				}
			}
			// Added competitions are appended, giving the set the entity will have after the save.
			var addedAssocs = AssociationHelper.ExtractAssociations(addedAssociations, competitionTypes);
			if (addedAssocs != null)
			{
				var buffAssoc = new List<IBaseAdminAssociationInfo>();
				if (combinedAssocs != null) buffAssoc.AddRange(combinedAssocs);
				buffAssoc.AddRange(addedAssocs);
				combinedAssocs = buffAssoc.ToArray();
			}

			// Each association returned by FilterAssociations is checked against that combined
			// competition set.
			var filteredAssocs = AssociationHelper.FilterAssociations(addedAssociations, competitionTypes);
			if (filteredAssocs != null)
			{
				//link the matched and the non matched
				using (var assocMatchedEnum = combinedAssocs.GetEnumerator())
				using (var assocNotMatchedEnum = filteredAssocs.GetEnumerator())
				{
					while (assocNotMatchedEnum.MoveNext())
					{
						var entity = assocNotMatchedEnum.Current.Entity;
						// An entity with no competitions of its own passes without a check.
						var openAssoc = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(entity.DataType, entity.NetsportId, AdminDataType.Competition);
						if (openAssoc != null && openAssoc.Length > 0)
						{
							var netId = 0;
							for (var i = 0; i < openAssoc.Length; i++)
							{
								// Looks for the first of the entity's competitions present in the
								// combined set. Example: combined {10, 20} and entity competitions
								// {30, 20}: 30 finds nothing, 20 matches, netId becomes 20 and the
								// check passes.
								while (assocMatchedEnum.MoveNext())
								{
									if (assocMatchedEnum.Current.Entity.NetsportId == openAssoc[i].NetsportId)
									{
										netId = assocMatchedEnum.Current.Entity.NetsportId;
										break;
									}
								}
								// Reset restarts the combined-set scan for the next competition
								// id.
								assocMatchedEnum.Reset();
								if (netId > 0)
									break;
							}

							// A DrawPosition added to a Player is let through even when no
							// competition matches.
							if (adminEntity.DataType == AdminDataType.Player && assocNotMatchedEnum.Current.Entity.DataType == AdminDataType.DrawPosition && netId == 0)
							{
								continue;
							}
							if (netId == 0)
							{
								// No shared competition, for example combined {10, 20} against
								// entity competitions {30}, makes the association incoherent.
								throw new IncoherentAssociationException(assocNotMatchedEnum.Current);
							}
						}
					}
				}
			}
		}
		#endregion Check Association methods

	}
}
