/*
 * Reads and writes Equinoxe profiles, their rights, features and feature properties through Admin
 * database stored procedures. The overrides plug into BaseAdminEntityFactory for load, save,
 * delete and instance creation, while the public getters return lists directly. Rights link most
 * of the methods: FillAdminObject and GetUserProfiles load them through GetRights. SaveAdminObject
 * writes added and removed rights as five-integer table rows, using -1 placeholders that GetRights
 * reads back when it rebuilds each right. Each method builds its own Query, so no state is kept
 * between calls.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using com.dranelio.factory.admin.utils;
using System;

namespace com.dranelio.factory.admin
{
    public class AdminEquinoxeProfileFactory : BaseAdminEntityFactory<AdminEquinoxeProfileEntity>
    {
        //STORE PROCEDURES NAME
        const string PS_ADMIN_EQX_PROFILES = "V6PS_ADMIN_EQUINOXE_PROFILES";
        const string PS_ADMIN_EQX_PROFILE = "V6PS_ADMIN_EQUINOXE_PROFILE";
        const string PS_ADMIN_EQX_PROFILE_RIGHTS = "V6PS_ADMIN_EQUINOXE_PROFILE_RIGHTS";
        const string PI_ADMIN_EQX_PROFILE = "V6PI_ADMIN_EQUINOXE_PROFILE";
        const string PU_ADMIN_EQX_PROFILE = "V6PU_ADMIN_EQUINOXE_PROFILE";
        const string PU_ADMIN_EQX_PROFILE_RIGHTS = "V6PU_ADMIN_EQUINOXE_PROFILE_RIGHTS";
        const string PD_ADMIN_EQX_PROFILE = "V6PD_ADMIN_EQUINOXE_PROFILE";

        /// <summary>
        /// Read-only procedures: this factory has no insert, update or delete procedure for
        /// features, feature properties or user profile links.
        /// </summary>
        const string PS_ADMIN_EQX_FEATURES = "V6PS_ADMIN_EQUINOXE_FEATURES";
        const string PS_ADMIN_EQX_FEATURE_PROPERTIES = "V6PS_ADMIN_EQUINOXE_FEATURE_PROPERTIES";
        const string PS_ADMIN_EQUINOXE_USER_PROFILES = "V6PS_ADMIN_EQUINOXE_USER_PROFILES";

		/// <summary>
		/// Loads one profile by its NetsportId, using the parameter name QueryHelper gives for the
		/// Profile type. Only the first row is read. When no row comes back, the object is left as
		/// it was and its rights are not loaded.
		/// </summary>
		protected override void FillAdminObject(AdminEquinoxeProfileEntity adminObject)
		{
			var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Profile), adminObject.NetsportId);

			DataRowCollection resultTable = query.GetRowsFromSP(Database.Admin, PS_ADMIN_EQX_PROFILE);

            if (resultTable != null && resultTable.Count > 0)
            {
                DataRow row = resultTable[0];

                adminObject.InternalName = (string)row["EQP_NAME_CH"];
                // The procedure returns a single name column, so LocalizedName is given the same
                // value as InternalName.
                adminObject.LocalizedName = adminObject.InternalName;


                if (row["EQP_DESCRIPTION_CH"] != DBNull.Value)
                {
                    adminObject.Description = (string)row["EQP_DESCRIPTION_CH"];
                }
                // Rights come from a second procedure call, made only after the header row was
                // found.
                adminObject.Rights = this.GetAdminObjectRights(adminObject);
            }

		}

        /// <summary>
		/// Method to get a list of rights associated to a profile
		/// </summary>
		/// <param name="adminObject"></param>
		/// <returns></returns>
        private ObservableCollection<AdminEquinoxeProfileRight> GetAdminObjectRights(AdminEquinoxeProfileEntity adminObject)
		{
            // Passes only the profile id; every other filter of GetRights stays null.
            return GetRights(adminObject.NetsportId);
		}

		/// <summary>
		/// Writes name, description and added rights in one procedure call, and isUpdate picks the
		/// procedure. On insert, the new id is read from an output parameter and stored on the
		/// object. On update, the removed rights and the existing id are sent as well. Removed
		/// rights are never sent on insert.
		/// </summary>
		protected override AdminEquinoxeProfileEntity SaveAdminObject(AdminEquinoxeProfileEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
		{
            // Set to match InternalName before saving, as on load.
            adminObject.LocalizedName = adminObject.InternalName;

            var query = new Query();
            query.CreateParameter("@NAME_CH", adminObject.InternalName);
            query.CreateParameter("@DESCRIPTION_CH", adminObject.Description);

			// Builds one row per added right in the column order of TVP_INT_INT_INT_INT_INT:
			// feature, feature property, language, sport, rights value. Missing optional parts
			// become -1. For example, a right on feature 4 with no property, no language and sport
			// 12 becomes {4, -1, -1, 12, (int)RightsNum}. Feature is read without a null check, so
			// every added right must have one.
			object[][] insertRows = new object[adminObject.AddedRights.Count][];
			for (int icount = 0; icount < adminObject.AddedRights.Count; icount++)
			{
				AdminEquinoxeProfileRight right = adminObject.AddedRights[icount];
                int featurePropertyId = -1;
                if (right.FeatureProperty != null)
				{
                    featurePropertyId = right.FeatureProperty.FeaturePropertyId;
				}

                insertRows[icount] = new object[] { 
                    right.Feature.FeatureId,
                    featurePropertyId,
                    right.Lang.HasValue ? (int)right.Lang.Value : -1,
                    right.Sport != null ? right.Sport.NetsportId : -1,
                    (int)right.RightsNum
                };
			}

            //create data table parameter
            query.CreateParameter("@TVP_ADDEDRIGHTS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_INT_INT, insertRows));

			if (!isUpdate)
			{
				// The output parameter name is built the same way as in the lookup two lines
				// below, so both must stay identical for the value to be found.
				query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
                query.ExecuteProcedure(Database.Admin, PI_ADMIN_EQX_PROFILE);
                // The value is unboxed straight to int, so the insert procedure must set the
                // output parameter.
                adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;
			}
			else
			{
                // Uses the same row layout and -1 placeholders as the added rights.
                object[][] deleteRows = new object[adminObject.RemovedRights.Count][];
                for (int icount = 0; icount < adminObject.RemovedRights.Count; icount++)
                {
                    AdminEquinoxeProfileRight right = adminObject.RemovedRights[icount];
                    int featurePropertyId = -1;
                    if (right.FeatureProperty != null)
                    {
                        featurePropertyId = right.FeatureProperty.FeaturePropertyId;
                    }

                    deleteRows[icount] = new object[] { 
                        right.Feature.FeatureId,
                        featurePropertyId,
                        right.Lang.HasValue ? (int)right.Lang.Value : -1,
                        right.Sport != null ? right.Sport.NetsportId : -1,
                        (int)right.RightsNum
                    };
                }

                query.CreateParameter("@TVP_REMOVEDRIGHTS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_INT_INT, deleteRows));
                // The id goes through Query.GetSqlValue here, while the insert path sends no id at
                // all.
                query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType),  Query.GetSqlValue(adminObject.NetsportId));
                query.ExecuteProcedure(Database.Admin, PU_ADMIN_EQX_PROFILE);
			}

			return adminObject;
		}

		/// <summary>
		/// Has no body, so the added and removed association lists reach no procedure from this
		/// factory.
		/// </summary>
		protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
		{
		}

		/// <summary>
		/// Deletes by id alone; the user argument is not passed on.
		/// </summary>
		protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
		{
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Profile), netsportId);

            query.ExecuteProcedure(Database.Admin, PD_ADMIN_EQX_PROFILE);
        }

		public override AdminDataType DataType
		{
            get { return AdminDataType.Profile; }
		}

		/// <summary>
		/// Lets the base factory create entities with its own language, modification data and
		/// provider.
		/// </summary>
		protected override AdminEquinoxeProfileEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
		{
			return new AdminEquinoxeProfileEntity(language, modificationInfo, dataProvider, wasTranslated);
		}

		/// <summary>
		/// Method to get a profile list 
		/// </summary>
		/// <param name="userNetsportId">by passing this parameter you know the profile list associates to the user </param>
		/// <returns></returns>
		public List<AdminEquinoxeProfileEntity> GetUserProfiles(int userNetsportId)
		{
            // Returns the profiles linked to a user, each with its rights filled, or an empty list
            // rather than null when none are found. One rights query runs per profile row, so a
            // user with three profiles costs four procedure calls.
            var profiles = new List<AdminEquinoxeProfileEntity>();
            var query = new Query();

            query.CreateParameter("@USL_ID", userNetsportId);

            DataRowCollection resultTable = query.GetRowsFromSP(Database.Admin, PS_ADMIN_EQUINOXE_USER_PROFILES);

            if (resultTable != null && resultTable.Count > 0)
            {
                for (int icount = 0; icount < resultTable.Count; icount++)
                {
                    int profileId = (int)resultTable[icount]["EQP_ID"];
                    string nameEn = (string)resultTable[icount]["EQP_NAME_CH"];

                    var profile = new AdminEquinoxeProfileEntity() { NetsportId = profileId, InternalName = nameEn, LocalizedName = nameEn };

                    if (resultTable[icount]["EQP_DESCRIPTION_CH"] != DBNull.Value)
                    {
                        profile.Description = (string)resultTable[icount]["EQP_DESCRIPTION_CH"];
                    }

                    var rights = GetRights(profileId);
                    // Rights replace the collection only when some were found; otherwise the new
                    // entity keeps whatever it was created with.
                    if (rights != null && rights.Count > 0)
                    {
                        profile.Rights.Clear();
                        foreach (AdminEquinoxeProfileRight right in rights)
                        {
                            profile.Rights.Add(right);
                        }
                    }
                    profiles.Add(profile);
                }
            }

            return profiles;
		}

        /// <summary>
        /// Method to get a profile
        /// </summary>
        /// <param name="profileId"></param>
        /// <returns></returns>
        public AdminEquinoxeProfileEntity GetObject(int profileId)
        {
            // Returns an entity even when no row matches, carrying only the requested id. Unlike
            // FillAdminObject, it sets neither LocalizedName nor rights.
            var profile = new AdminEquinoxeProfileEntity() { NetsportId = profileId };
            var query = new Query();

            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Profile), profile.NetsportId);

            DataRowCollection resultTable = query.GetRowsFromSP(Database.Admin, PS_ADMIN_EQX_PROFILE);

            if (resultTable != null && resultTable.Count > 0)
            {
                DataRow row = resultTable[0];

                profile.InternalName = (string)row["EQP_NAME_CH"];

                if (row["EQP_DESCRIPTION_CH"] != DBNull.Value)
                {
                    profile.Description = (string)row["EQP_DESCRIPTION_CH"];
                }
            }
            return profile;
        }
 
		/// <summary>
		/// Method to get a profile's rights  collection
		/// </summary>
		/// <param name="profileId"></param>
		/// <returns></returns>
        public ObservableCollection<AdminEquinoxeProfileRight> GetRights(int? profileId, int? featureId = null, int? featurePropertyId = null, int? lanId = null, int? spoId = null)
		{
			// Every filter is optional, and a null argument is passed as is. Each returned row
			// becomes one right. Each row gets its own profile, feature and feature property
			// objects, so two rights of the same profile do not share an instance.
			ObservableCollection<AdminEquinoxeProfileRight> rights = new ObservableCollection<AdminEquinoxeProfileRight>();

			var query = new Query();
            query.CreateParameter("@EQP_ID", profileId);
            query.CreateParameter("@EQF_ID", featureId);
            query.CreateParameter("@EFP_ID", featurePropertyId);
            query.CreateParameter("@LAN_ID", lanId);
            query.CreateParameter("@SPO_ID", spoId);

            DataRowCollection resultTable = query.GetRowsFromSP(Database.Admin, PS_ADMIN_EQX_PROFILE_RIGHTS);

            if (resultTable != null && resultTable.Count > 0)
            {
                for (int icount = 0; icount < resultTable.Count; icount++)
                {
                    int pId = (int)resultTable[icount]["EQP_ID"];
                    string pName = (string)resultTable[icount]["EQP_NAME_CH"];

                    var profile = new AdminEquinoxeProfileEntity() { NetsportId = pId, InternalName = pName };

                    if (resultTable[icount]["EQP_DESCRIPTION_CH"] != DBNull.Value)
                    {
                        profile.Description = (string)resultTable[icount]["EQP_DESCRIPTION_CH"];
                    }
                    

                    int feaId = (int)resultTable[icount]["EQF_ID"];
                    string feaName = (string)resultTable[icount]["EQF_NAME_CH"];
                    var feature = new AdminEquinoxeFeature() { FeatureId = feaId, Name = feaName };


                    if (resultTable[icount]["EQF_DESCRIPTION_CH"] != DBNull.Value)
                    {
                        feature.Description = (string)resultTable[icount]["EQF_DESCRIPTION_CH"];
                    }


                    // TYP_ID may be null. Enum.Parse accepts numeric strings, so an id with no
                    // named AdminDataType member still yields a value rather than an error.
                    if (resultTable[icount]["TYP_ID"] != DBNull.Value)
                    {
                        int tech_id = (int)resultTable[icount]["TYP_ID"];
                        feature.DataType = (AdminDataType)Enum.Parse(typeof(AdminDataType), (tech_id).ToString());

                    }

                    // EFP_ID is read without a null check, so every right returned here has a
                    // FeatureProperty, unlike saved rights, where it may be absent.
                    int pFature_Id = (int)resultTable[icount]["EFP_ID"];
                    string pFature_name = (string)resultTable[icount]["EFP_NAME_CH"];
                    var featureProperty = new AdminEquinoxeFeatureProperty() { FeaturePropertyId = pFature_Id, Name = pFature_name };

                    if (resultTable[icount]["EFP_DESCRIPTION_CH"] != DBNull.Value)
                    {
                        featureProperty.Description = (string)resultTable[icount]["EFP_DESCRIPTION_CH"];
                    }

                    int id_lnaguage = (int)resultTable[icount]["LAN_ID"];
                    // A language of -1 maps to AdminLanguage.NotSet rather than to null.
                    AdminLanguage? tlan = AdminLanguage.NotSet;
                    if (id_lnaguage != -1)
                    {
                        tlan = (AdminLanguage)Enum.Parse(typeof(AdminLanguage), (id_lnaguage).ToString());
                    }

                    AdminEntityListable tsport = null;
                    // SPO_ID -1 is the same placeholder SaveAdminObject writes and yields a null
                    // Sport. Otherwise only the id and name are set on a new AdminEntityListable.
                    if ((int)resultTable[icount]["SPO_ID"] != -1)
                    {
                        int sport_id = (int)resultTable[icount]["SPO_ID"];
                        string sport_name = (string)resultTable[icount]["SPO_NAME_CH"];
                        tsport = new AdminEntityListable(0) { InternalName = sport_name, NetsportId = sport_id };

                    }
                    // The boxed value is unboxed as int first, because unboxing needs the exact
                    // stored type, then narrowed to short before the ProfileAction conversion.
                    ProfileAction tactionOn = (ProfileAction)(short)(int)resultTable[icount]["RIGHTS_NU"];
                    var right = new AdminEquinoxeProfileRight()
                    {
                        Profile = profile,
                        Feature = feature,
                        FeatureProperty = featureProperty,
                        Lang = tlan,
                        Sport = tsport,
                        RightsNum = tactionOn
                    };
                    rights.Add(right);
                }
            }

			return rights;
		}

		/// <summary>
		/// Method to get a list of equinoxe profiles
		/// </summary>
		/// <returns></returns>
		public ObservableCollection<AdminEquinoxeProfileEntity> GetProfiles()
		{
			// Lists all profiles with name and description only; rights and LocalizedName are left
			// unset here.
			ObservableCollection<AdminEquinoxeProfileEntity> profiles = new ObservableCollection<AdminEquinoxeProfileEntity>();
			var query = new Query();

			DataRowCollection resultTable = query.GetRowsFromSP(Database.Admin, PS_ADMIN_EQX_PROFILES);

			if (resultTable != null && resultTable.Count > 0)
			{
				for (int icount = 0; icount < resultTable.Count; icount++)
				{
					int profileId = (int)resultTable[icount]["EQP_ID"];
					string nameEn = (string)resultTable[icount]["EQP_NAME_CH"];

					var profile = new AdminEquinoxeProfileEntity() { NetsportId = profileId, InternalName = nameEn };

					if (resultTable[icount]["EQP_DESCRIPTION_CH"] != DBNull.Value)
					{
						profile.Description = (string)resultTable[icount]["EQP_DESCRIPTION_CH"];
					}
					profiles.Add(profile);
				}
			}
			return profiles;
		}

		/// <summary>
		/// Method to get a equinoxe features list
		/// </summary>
		/// <returns></returns>
        public ObservableCollection<AdminEquinoxeFeature> GetFeatures()
		{
            // Each feature triggers its own GetFeatureProperties call, so n features cost n + 1
            // procedure calls.
            ObservableCollection<AdminEquinoxeFeature> features = new ObservableCollection<AdminEquinoxeFeature>();
			var query = new Query();

			DataRowCollection resultTable = query.GetRowsFromSP(Database.Admin, PS_ADMIN_EQX_FEATURES);

			if (resultTable != null && resultTable.Count > 0)
			{
				for (int icount = 0; icount < resultTable.Count; icount++)
				{
					int featureId = (int)resultTable[icount]["EQF_ID"];
					string name = (string)resultTable[icount]["EQF_NAME_CH"];

                    ObservableCollection<AdminEquinoxeFeatureProperty> properties = this.GetFeatureProperties(featureId);

                    var feature = new AdminEquinoxeFeature() { FeatureId = featureId, Name = name, Properties = properties };

					if (resultTable[icount]["EQF_DESCRIPTION_CH"] != DBNull.Value)
					{
						feature.Description = (string)resultTable[icount]["EQF_DESCRIPTION_CH"];
					}

					if (resultTable[icount]["TYP_ID"] != DBNull.Value)
					{
						int tech_id = (int)resultTable[icount]["TYP_ID"];
                        feature.DataType = (AdminDataType)Enum.Parse(typeof(AdminDataType), (tech_id).ToString());
					}

					features.Add(feature);
				}
			}
			return features;
		}

        /// <summary>
        /// Method to get a particular feature properties
        /// </summary>
        /// <param name="featureId"></param>
        /// <returns></returns>
        public ObservableCollection<AdminEquinoxeFeatureProperty> GetFeatureProperties(int featureId)
        {
            // Returns an empty collection when the feature has no properties or the procedure
            // returns null.
            ObservableCollection<AdminEquinoxeFeatureProperty> rights = new ObservableCollection<AdminEquinoxeFeatureProperty>();

            var query = new Query();

            query.CreateParameter("@EQF_ID", featureId);

            DataRowCollection resultTable = query.GetRowsFromSP(Database.Admin, PS_ADMIN_EQX_FEATURE_PROPERTIES);

            if (resultTable != null && resultTable.Count > 0)
            {
                for (int icount = 0; icount < resultTable.Count; icount++)
                {
                    int pfatureId = (int)resultTable[icount]["EFP_ID"];
                    string name = (string)resultTable[icount]["EFP_NAME_CH"];

                    var feature = new AdminEquinoxeFeatureProperty() { FeaturePropertyId = pfatureId, Name = name };

                    if (resultTable[icount]["EFP_DESCRIPTION_CH"] != DBNull.Value)
                    {
                        feature.Description = (string)resultTable[icount]["EFP_DESCRIPTION_CH"];
                    }
                    rights.Add(feature);

                }
            }

            return rights;
        }
    }
}
