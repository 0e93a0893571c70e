using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.factory.admin
{
	//================================================================================================================//
	// CLASS BaseAdminEntityAddInfoFactory
	//================================================================================================================//
	public abstract class BaseAdminEntityAddInfoFactory<T> : BaseAdminEntityFactory<T>
		where T : IAdminEntity
	{
		private const string PS_ADMIN_ADD_INFO_LIST = "V6PS_ADMIN_ADD_INFO_LIST";

		/// <summary>
		/// Returns Admin domin identifier of the Additional Information
		/// </summary>
		public abstract int AddInfoDomainId { get; }

		/// <summary>
		/// Returns PS name for the entity additional information value
		/// </summary>
		public abstract string PS_ADMIN_ENTITY_ADD_INFO { get; }

		/// <summary>
		/// Returns PU name for the entity additional information value
		/// </summary>
		public abstract string PU_ADMIN_ENTITY_ADD_INFO { get; }

		protected abstract bool IsAddInfoDisabledIfNotDranelioEntity(int addInfoId, int sportId);

		/// <summary>
		/// Save an entity and its modified additional information.
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="addedAssociations"></param>
		/// <param name="removedAssociations"></param>
		/// <param name="user"></param>
		/// <returns></returns>
		public T Save(T entity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations,
					  List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
		{
			// Null external id and provider mark an ordinary save with no external source.
			return Save(entity, null, null, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations);
		}

		/// <summary>
		/// Save an external entity and its modified additional information.
		/// </summary>
		/// <param name="externalEntity"></param>
		/// <param name="addedAssociations"></param>
		/// <param name="removedAssociations"></param>
		/// <param name="user"></param>
		/// <returns></returns>
		public AdminExternalEntity<T> Save(AdminExternalEntity<T> externalEntity, List<IBaseAdminAssociationInfo> addedAssociations,
										   List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user)
		{
			T entity = externalEntity.Entity;
			// The provider is set on the entity before saving so that the stored entity records
			// where it came from.
			entity.DataProvider = externalEntity.ExternalProvider;
			// External saves never check modification info or reset translations.
			externalEntity.Entity = Save(externalEntity.Entity, externalEntity.ExternalId, externalEntity.ExternalProvider, addedAssociations, removedAssociations, modifiedAddInfos, user, false, false);
			return externalEntity;
		}

		/// <summary>
		/// Returns all the Additional Information types related to a Sport
		/// </summary>
		/// <param name="language"></param>
		/// <param name="sportId"></param>
		/// <returns></returns>
		public AdminAdditionalInfoType[] GetAdditionalInfoTypes(AdminLanguage language, int sportId)
		{
			var query = new Query();
			query.CreateParameter("@DOM_ID", AddInfoDomainId);
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
			query.CreateParameter("@LAN_ID", (int)language);
			DataRowCollection rows = query.GetRowsFromSP(Database.EUROPA2, PS_ADMIN_ADD_INFO_LIST);
			if (rows != null && rows.Count > 0)
			{
				var addInfoTypes = new AdminAdditionalInfoType[rows.Count];
				for (int i = 0; i < addInfoTypes.Length; i++)
				{
					// The type list needs the ELT_ID and ELT_LABEL_CH columns to be non-null.
					addInfoTypes[i] = new AdminAdditionalInfoType {Id = (int) rows[i]["ELT_ID"], Name = (string) rows[i]["ELT_LABEL_CH"]};
					// The disabled flag is worked out for each type and sport by the derived
					// factory, not read from the database.
					addInfoTypes[i].DisabledIfNotDranelioEntity = IsAddInfoDisabledIfNotDranelioEntity(addInfoTypes[i].Id, sportId);
				}
				return addInfoTypes;
			}
			// Null rather than an empty array is returned when the sport has no types, so callers
			// must check for null.
			return null;
		}

		/// <summary>
		/// Returns the value of an Additional Information of an entity
		/// </summary>
		/// <param name="netsportId"></param>
		/// <param name="infoId"></param>
		/// <param name="language"></param>
		/// <returns></returns>
		public AdminAdditionalInfoValue GetAdditionalInfoValue(int netsportId, int infoId, AdminLanguage language)
		{
			var query = new Query();
			query.CreateParameter("@NETSPORT_ID", netsportId);
			query.CreateParameter("@INFO_ID", infoId);
			query.CreateParameter("@LAN_ID", (int)language);
			DataRowCollection rows = query.GetRowsFromSP(Database.EUROPA2, PS_ADMIN_ENTITY_ADD_INFO);
			if (rows != null && rows.Count > 0)
			{
				// Only the first row is read; any further rows for the same info are ignored.
				return new AdminAdditionalInfoValue {Id = infoId, Value = (string) rows[0]["INFOLABEL_CH"]};
			}
			// Null means no value is stored for this entity, info and language.
			return null;
		}

		/// <summary>
		/// Save an entity, then its modified additional information values.
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="externalId"></param>
		/// <param name="externalProvider"></param>
		/// <param name="addedAssociations"></param>
		/// <param name="removedAssociations"></param>
		/// <param name="modifiedAddInfos"></param>
		/// <param name="user"></param>
		/// <param name="checkModificationInfo"></param>
		/// <param name="resetTranslations"></param>
		private T Save(T entity, string externalId, AdminDataProvider? externalProvider, List<IBaseAdminAssociationInfo> addedAssociations,
					  List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos,  AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
		{
			// The entity is saved first so that its NetsportId and Language are set before the
			// detail values are written.
			entity = DoSave(entity, externalId, externalProvider, addedAssociations, removedAssociations, user, checkModificationInfo, resetTranslations);

			// A null or empty list skips the second procedure call entirely; only the entity
			// itself is saved.
			if (modifiedAddInfos != null && modifiedAddInfos.Count > 0)
			{
				var query = new Query();
				query.CreateParameter("@NETSPORT_ID", entity.NetsportId);
				query.CreateParameter("@LAN_ID", entity.Language);

				var parameterList = new List<object[]>();
				for (int i = 0; i < modifiedAddInfos.Count; i++)
				{
					var addInfoVal = modifiedAddInfos[i].Value;
                    // Null and empty values are both stored as an empty string, and other values
                    // are trimmed, so whitespace-only input also ends up empty.
                    if (!string.IsNullOrEmpty(addInfoVal))
                        addInfoVal = addInfoVal.Trim();
                    else
                        addInfoVal = "";

					// An all-languages value expands into one row per translation through the
					// helper; otherwise a single row is written for the entity's language.
					if (modifiedAddInfos[i].IsAllLanguages)
					{
						parameterList.AddRange(AdminDataTableHelper.CreateTranslationValuesList(false, entity.Language, entity.DataType,
							new object[] { modifiedAddInfos[i].Id, addInfoVal }, 
							new object[] { modifiedAddInfos[i].Id, addInfoVal }, null, -1));
					}
					else
					{
						// Row layout is language, info id, value, matching the int-int-char table
						// type used below.
						parameterList.Add(new object[]{ entity.Language, modifiedAddInfos[i].Id, addInfoVal });
					}
				}

				// All modified values go in one table-valued parameter, so a single procedure call
				// writes every value.
				query.CreateParameter("@TVP_ADD_INFOS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_CHAR, parameterList.ToArray()));
				query.ExecuteProcedure(Database.EUROPA2, PU_ADMIN_ENTITY_ADD_INFO);
			}

			return entity;
		}
	}
}
