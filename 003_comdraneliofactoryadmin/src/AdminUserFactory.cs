/*
 * Loads, saves and deletes user records through named stored procedures on the Toolkit database,
 * and adds credential checks, login, preference saving, Twitter authentication storage and
 * password-recovery mail on top of the base entity factory. Every database call builds a fresh
 * Query and adds named parameters. It then either reads a DataRowCollection or executes the
 * procedure and reads output parameters. Login builds an AdminEquinoxeUser in a fixed order: the
 * core fill sets NetsportId, which the restricted-language and restricted-sport queries then use.
 * Lookups of missing users fall back to the name and email constants instead of null, and password
 * recovery mails through SendMessage, which tries up to three times before throwing.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.mail.library;
using System.Text;
using System.Linq;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Summary description for AdminUserFactory.
    /// </summary>
    public class AdminUserFactory : BaseAdminEntityFactory<AdminUserEntity>
    {

        /// <summary>
        /// Stored procedure names used below; the ones starting PS_ are read through GetRowsFromSP,
        /// while the PI_, PD_ and PU_ ones are run through ExecuteProcedure, which returns an int.
        /// </summary>
        private const string PS_ADMIN_USER = "V6PS_ADMIN_USER";

        private const string PD_ADMIN_USER = "V6PD_ADMIN_USER";

        private const string PI_ADMIN_USER = "V6PI_ADMIN_USER";

        private const string PS_ADMIN_USER_EMAIL = "V6PS_ADMIN_USER_EMAIL";

        private const string PS_ADMIN_USER_VALIDATE = "V6PS_ADMIN_USER_VALIDATE";

        private const string PS_EQUINOXE_VALIDATE_LOGIN = "V6PS_EQUINOXE_VALIDATE_LOGIN";

        private const string PS_EQUINOXE_LOGIN = "V6PS_EQUINOXE_LOGIN";

        private const string PS_ADMIN_USER_SPORTS_GET = "V6PS_ADMIN_USER_SPORTS_GET";

        private const string PS_ADMIN_USER_LANGUAGES_GET = "V6PS_ADMIN_USER_LANGUAGES_GET";

        private const string PS_ADMIN_USER_PASSWORD_BY_EMAIL_AND_LOGIN = "V6PS_ADMIN_USER_PASSWORD_BY_EMAIL_AND_LOGIN";

        private const string PS_ADMIN_TWITTER_AUTHENTICATION_FIND = "V6PS_ADMIN_TWITTER_AUTHENTICATION_FIND";

        private const string PI_ADMIN_TWITTER_AUTHENTICATION = "V6PI_ADMIN_TWITTER_AUTHENTICATION";

        private const string PU_EQUINOXE_PREFERENCES = "V6PU_EQUINOXE_PREFERENCES";

        private const string PU_ADMIN_USER_PASSWORD = "V6PU_ADMIN_USER_PASSWORD";

        #region Constants

        /// <summary>
        /// Fallback values: the name becomes the InternalName of the listable built when an id
        /// matches no entity, and the email replaces a missing, empty or "undefined" address in
        /// GetAdminUserContactable.
        /// </summary>
        private const string UNKNOWN_USER_NAME = "Unknown";
        private const string UNKNOWN_USER_EMAIL = "qa@company.example";

        #endregion

        #region BaseAdminEntityFactory<...> Members

        /// <summary>
        /// Saves the admin object.
        /// </summary>
        /// <param name="adminObject">The admin object.</param>
        /// <param name="addedAssociations">The added associations.</param>
        /// <param name="removedAssociations">The removed associations.</param>
        /// <param name="isUpdate">if set to <c>true</c> [is update].</param>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        protected override AdminUserEntity SaveAdminObject(AdminUserEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // The display name is the first and last name, each followed by a space, then the
            // login. The login is wrapped in parentheses only when a name part exists: Ann, Lee
            // and alee give "Ann Lee (alee)", only Ann gives "Ann (alee)", and no names give
            // "alee".
            string firstName = !String.IsNullOrEmpty(adminObject.FirstName) ? adminObject.FirstName + " " : String.Empty;
            string lastName = !String.IsNullOrEmpty(adminObject.LastName) ? adminObject.LastName + " " : String.Empty;
            string login = !String.IsNullOrEmpty(firstName) || !String.IsNullOrEmpty(lastName) ? String.Format("({0})", adminObject.Login) : adminObject.Login;
            string name = String.Format("{0}{1}{2}", firstName, lastName, login);
            // The same composed text is stored as both the localized and the internal name, so
            // both follow any change to the names or the login.
            adminObject.LocalizedName = name;
            adminObject.InternalName = adminObject.LocalizedName;

            Query query = new Query();
            // Parameter names come from QueryHelper.GetTypeString, and the output parameter with
            // the OUTPUT_ prefix receives the id that the procedure writes back.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            // Name, email and login are passed as raw values, while several optional fields below
            // go through Query.GetSqlValue.
            query.CreateParameter("@EMA_FIRSTNAME_CH", adminObject.FirstName);
            query.CreateParameter("@EMA_LASTNAME_CH", adminObject.LastName);
            query.CreateParameter("@EMA_ADDRESS_CH", adminObject.EmailAddress);
            query.CreateParameter("@USL_NAME_CH", adminObject.Login);

            // Each profile id becomes one single-column row of a TVP_INT table-valued parameter;
            // for profile ids 5 and 9 the table holds rows {5} and {9}, and an empty profile list
            // yields an empty table.
            object[][] profilesIds = new object[adminObject.Profiles.Count][];
            for (int cptProfile = 0; cptProfile < adminObject.Profiles.Count; cptProfile++)
            {
                int id = adminObject.Profiles[cptProfile].NetsportId;
                profilesIds[cptProfile] = new object[] { id };
            }
            query.CreateParameter("@TVP_PROFILES", Query.CreateParameterDatatable(DataTableHelper.TVP_INT, profilesIds));

            query.CreateParameter("@USL_PWD_CH", adminObject.Password);
            query.CreateParameter("@DENY_VPN_BL", Query.GetSqlValue<bool>(adminObject.DenyVpnAccess.Value));
            query.CreateParameter("@TWITTER_CH", adminObject.Twitter);
            query.CreateParameter("@GOOGLEPLUS_CH", adminObject.Googleplus);
            query.CreateParameter("@END_DT", Query.GetSqlValue(adminObject.EndDate));
            query.CreateParameter("@IS_FREELANCE_BL", adminObject.IsFreelance);
            query.CreateParameter("@TWITTER_WIDGET_CH", Query.GetSqlValue(adminObject.TwitterWidget));
            query.CreateParameter("@USL_BIOGRAPHY_CH", Query.GetSqlValue(adminObject.Biography));
            // The picture and modifying-user parameters are added only when those objects exist,
            // so the procedure receives no value for them otherwise.
            if (adminObject.Picture != null)
                query.CreateParameter("@USL_PIC_ID", adminObject.Picture.NetsportId);
            if (adminObject.ModificationInfo != null && adminObject.ModificationInfo.User != null)
                query.CreateParameter("@USL_ID_SYST", adminObject.ModificationInfo.User.NetsportId);

            // The output parameter can only be read after this call, so the id read below must
            // stay after ExecuteProcedure.
            query.ExecuteProcedure(Database.Toolkit, PI_ADMIN_USER);

            // The key read here must match the output parameter name created above, or the lookup
            // fails; the entity is returned with the id from the database in place.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(AdminDataType.User)].Value;

            return adminObject;
        }

        /// <summary>
        /// Profiles travel with the main save as a table-valued parameter, and this override throws
        /// NotSupportedException on every call.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Deletes the admin object.
        /// </summary>
        /// <param name="netsportId">The netsport item ID.</param>
        /// <param name="user">The user.</param>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            // Deletion sends only the user id under the type-derived parameter name; the user
            // argument is not passed to the procedure.
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), netsportId);

            query.ExecuteProcedure(Database.Toolkit, PD_ADMIN_USER);
        }

        /// <summary>
        /// Fills the admin object.
        /// </summary>
        /// <param name="adminObject">The admin object.</param>
        protected override void FillAdminObject(AdminUserEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), adminObject.NetsportId);

            // Only the first returned row is read; with no rows or a null collection the entity
            // keeps whatever values it already had.
            DataRowCollection rows = query.GetRowsFromSP(Database.Toolkit, PS_ADMIN_USER);

            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];

                if (row["EMA_FIRSTNAME_CH"] != DBNull.Value)
                    adminObject.FirstName = (string)row["EMA_FIRSTNAME_CH"];

                if (row["EMA_LASTNAME_CH"] != DBNull.Value)
                    adminObject.LastName = (string)row["EMA_LASTNAME_CH"];

                // The VPN flag must come back as a 32-bit int, which is unboxed and then becomes
                // true for any non-zero value; the freelance flag below goes straight to
                // Convert.ToBoolean instead.
                if (row["DENY_VPN_BL"] != DBNull.Value)
                    adminObject.DenyVpnAccess = Convert.ToBoolean((int)row["DENY_VPN_BL"]);

                if (row["TWITTER_CH"] != DBNull.Value)
                    adminObject.Twitter = (string)row["TWITTER_CH"];

                if (row["GOOGLEPLUS_CH"] != DBNull.Value)
                    adminObject.Googleplus = (string)row["GOOGLEPLUS_CH"];

                if (row["END_DT"] != DBNull.Value)
                    adminObject.EndDate = (DateTime)row["END_DT"];

                if (row["IS_FREELANCE_BL"] != DBNull.Value)
                    adminObject.IsFreelance = Convert.ToBoolean(row["IS_FREELANCE_BL"]);

                if (row["USL_BIOGRAPHY_CH"] != DBNull.Value)
                    adminObject.Biography = (string)row["USL_BIOGRAPHY_CH"];

                // A picture id is resolved into a thumbnailable picture entity through the shared
                // entity factory, which costs a further lookup per fill.
                if (row["USL_PIC_ID"] != DBNull.Value)
                {
                    adminObject.Picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>((int)row["USL_PIC_ID"]);
                }

                // Email, login and password are cast without a DBNull check, so the procedure is
                // expected to return them filled; a DBNull there raises InvalidCastException.
                adminObject.EmailAddress = (string)row["EMA_ADDRESS_CH"];

                adminObject.Login = (string)row["USL_NAME_CH"];

                adminObject.Password = (string)row["USL_PWD_CH"];

                if (row["TWITTER_WIDGET_CH"] != DBNull.Value)
                    adminObject.TwitterWidget = (string)row["TWITTER_WIDGET_CH"];
            }
        }

        #endregion

        #region BaseAdminEntityFactory<...> Properties

        /// <summary>
        /// Gets the data type.
        /// </summary>
        /// <value>The type of the data.</value>
        public override AdminDataType DataType
        {
            // Returns User; the parameter names in this class are built from the same User type
            // string.
            get { return AdminDataType.User; }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="modificationInfo">The modification info.</param>
        /// <param name="dataProvider">The data provider.</param>
        /// <param name="wasTranslated">if set to <c>true</c> [was translated].</param>
        /// <returns></returns>
        protected override AdminUserEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            // Hook the base class calls to construct entities of this type; no database access
            // happens here.
            return new AdminUserEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        #endregion

        /// <summary>
        /// Check if login user exists
        /// </summary>
        /// <param name="login">login name</param>
        /// <returns>true if login exists, False if not</returns>
        public bool CheckIfLoginExists(string login)
        {
            Query query = new Query();
            query.CreateParameter("@USL_NAME_CH", Query.GetSqlValue(login));

            // Any returned row counts as an existing login; the contents of the row play no part
            // in the result.
            DataRowCollection rows = query.GetRowsFromSP(Database.Toolkit, PS_EQUINOXE_VALIDATE_LOGIN);
            if (rows.Count == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Validates the specified username.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public bool Validate(string userName, string password)
        {
            Query query = new Query();
            query.CreateParameter("@USL_NAME_CH", Query.GetSqlValue(userName));
            query.CreateParameter("@USL_PWD_CH", Query.GetSqlValue(password));

            // The procedure does all the credential matching; true means at least one row came
            // back, and a null collection or zero rows give false.
            DataRowCollection rows = query.GetRowsFromSP(Database.Toolkit, PS_ADMIN_USER_VALIDATE);

            return (rows != null && rows.Count > 0);
        }

        /// <summary>
        /// Logins an Equinoxe user
        /// </summary>
        /// <param name="login">Login.</param>
        /// <param name="password">The password.</param>
        public AdminEquinoxeUser Login(string login, string password)
        {
            Query query = new Query();
            query.CreateParameter("@USL_NAME_CH", Query.GetSqlValue(login));
            query.CreateParameter("@USL_PWD_CH", Query.GetSqlValue(password));

            // The login row also carries preference and Twitter authentication columns, which the
            // fill helpers below read from the same row.
            DataRowCollection rows = query.GetRowsFromSP(Database.Toolkit, PS_EQUINOXE_LOGIN);

            if (rows != null && rows.Count > 0)
            {
                AdminEquinoxeUser adminEquinoxeUser = new AdminEquinoxeUser();
                // The order matters: FillAdminEquinoxeUserFromDataRow sets NetsportId, and the
                // restricted-language and restricted-sport queries use it as their parameter, so
                // running them earlier would query before the id is set.
                FillAdminEquinoxeUserFromDataRow(rows[0], adminEquinoxeUser);
                FillAdminEquinoxeUserPreferenceFromDataRow(rows[0], adminEquinoxeUser);
                FillAdminEquinoxeUserRestrictedLanguages(adminEquinoxeUser);
                FillAdminEquinoxeUserRestrictedSports(adminEquinoxeUser);
                FillAdminEquinoxeUserTwitterAuthentication(rows[0], adminEquinoxeUser);

                return adminEquinoxeUser;
            }

            // Null, not an exception, signals that no row matched the login and password.
            return null;
        }

        /// <summary>
        /// Saves an AdminEquinoxeUser's preference
        /// </summary>
        /// <param name="equinoxeUser">The user.</param>
        public int SavePreferences(AdminEquinoxeUser equinoxeUser)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), Query.GetSqlValue(equinoxeUser.NetsportId));
            // Sport and computer details are optional; their parameters are left out when AppSport
            // or Computer is null.
            if (equinoxeUser.AppSport != null)
                query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), Query.GetSqlValue(equinoxeUser.AppSport.NetsportId));
            // The language is sent as the integer value of its enum.
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)equinoxeUser.AppLanguage));
            query.CreateParameter("@BOOKMARKS", Query.GetSqlValue(equinoxeUser.Bookmarks));
            query.CreateParameter("@LAYOUT_SETTINGS", Query.GetSqlValue(equinoxeUser.LayoutSettings));

            if (equinoxeUser.Computer != null)
            {
                query.CreateParameter("@EQC_LOGON_NAME_CH", Query.GetSqlValue(equinoxeUser.Computer.LogonName));
                query.CreateParameter("@EQC_COMPUTER_NAME_CH", Query.GetSqlValue(equinoxeUser.Computer.ComputerName));
                query.CreateParameter("@EQC_OS_VERSION_CH", Query.GetSqlValue(equinoxeUser.Computer.OSVersion));
                query.CreateParameter("@EQC_OS_TYPE_CH", Query.GetSqlValue(equinoxeUser.Computer.OSType));
                query.CreateParameter("@EQC_DOTNET_VERSION_CH", Query.GetSqlValue(equinoxeUser.Computer.DotNetVersion));
                // The 64-bit flag is sent as byte 1 for true and 0 for false.
                query.CreateParameter("@EQC_64BIT_PROCESS_BL", Convert.ToByte(equinoxeUser.Computer.Is64BitProcess));
                query.CreateParameter("@EQC_EQUINOXE_VERSION_CH", Query.GetSqlValue(equinoxeUser.Computer.EquinoxeVersion));
            }

            // The integer from ExecuteProcedure is returned to the caller unchanged.
            return query.ExecuteProcedure(Database.Toolkit, PU_EQUINOXE_PREFERENCES);
        }

        /// <summary>
        /// Sends the user id with the old and new password values; the result is true only when
        /// ExecuteProcedure returns a positive number, and zero or less gives false.
        /// </summary>
        public bool UpdatePassword(AdminUserListable user, string oldPassword, string newPassword)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.CreateParameter("@USL_PWD_CH", oldPassword);
            query.CreateParameter("@NEW_USL_PWD_CH", newPassword);

            return query.ExecuteProcedure(Database.Toolkit, PU_ADMIN_USER_PASSWORD) > 0;
        }

        /// <summary>
        /// Gets an AdminUserListable by NetsportID.
        /// </summary>
        /// <param name="netsportId">The netsport ID.</param>
        public AdminUserListable GetAdminUserListable(int netsportId)
        {
            // A missing user does not give null: a new listable carrying only the unknown name is
            // built, so callers can always read InternalName.
            AdminUserListable user = AdminFactoryHelper.AdminEntityF.GetAdminEntityListable<AdminUserListable>(netsportId);

            if (user == null)
            {
                user = new AdminUserListable()
                {
                    InternalName = AdminUserFactory.UNKNOWN_USER_NAME
                };
            }

            return user;
        }

        /// <summary>
        /// Gets an AdminUserContactable by NetsportID.
        /// </summary>
        /// <param name="netsportId">The netsport ID.</param>
        public AdminUserContactable GetAdminUserContactable(int netsportId)
        {
            // Built on GetAdminUserListable, so an unknown id arrives here as the fallback
            // listable, and its name and id are copied.
            AdminUserListable user = GetAdminUserListable(netsportId);
            AdminUserContactable userContactable = new AdminUserContactable();
            userContactable.InternalName = user.InternalName;
            userContactable.NetsportId = user.NetsportId;
            // An id of -1 is treated as no user: the database is skipped and the fallback email is
            // used. Any other id queries the email procedure with the original netsportId.
            if (userContactable.NetsportId != -1)
            {
                Query query = new Query();
                query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), netsportId);

                DataRowCollection rows = query.GetRowsFromSP(Database.Toolkit, PS_ADMIN_USER_EMAIL);

                if (rows != null && rows.Count > 0)
                {
                    if (rows[0]["EMA_ADDRESS_CH"] != DBNull.Value)
                    {
                        string email = (string)rows[0]["EMA_ADDRESS_CH"];
                        // Empty or null addresses and the literal text "undefined" are replaced by
                        // the fallback email; a DBNull column or no rows leaves EmailAddress
                        // unset.
                        if (string.IsNullOrEmpty(email) || email == "undefined")
                        {
                            email = AdminUserFactory.UNKNOWN_USER_EMAIL;
                        }
                        userContactable.EmailAddress = email;
                    }
                }
            }
            else
            {
                userContactable.EmailAddress = AdminUserFactory.UNKNOWN_USER_EMAIL;
            }

            return userContactable;
        }

        /// <summary>
        /// Gets an AdminEquinoxeUser by login and password, without preferences.
        /// </summary>
        /// <param name="login">Login.</param>
        /// <param name="password">The password.</param>
        public AdminEquinoxeUser GetRawUser(string login, string password)
        {
            Query query = new Query();
            query.CreateParameter("@USL_NAME_CH", Query.GetSqlValue(login));
            query.CreateParameter("@USL_PWD_CH", Query.GetSqlValue(password));

            // Uses the same procedure as Login but fills only the core fields, skipping
            // preferences, restricted lists and Twitter data along with the two extra queries they
            // need.
            DataRowCollection rows = query.GetRowsFromSP(Database.Toolkit, PS_EQUINOXE_LOGIN);

            if (rows != null && rows.Count > 0)
            {
                AdminEquinoxeUser adminEquinoxeUser = new AdminEquinoxeUser();
                FillAdminEquinoxeUserFromDataRow(rows[0], adminEquinoxeUser);
                return adminEquinoxeUser;
            }

            return null;
        }

        /// <summary>
        /// Gets available twitter authentications
        /// </summary>
        /// <param name="userId">The user.</param>
        /// <returns>Array of twitter authentications</returns>
        public AdminTwitterAuthentication[] GetAvailableTwitterAuthentications(int userId)
        {
            Query query = new Query();
            query.CreateParameter("@USL_ID", Query.GetSqlValue(userId));

            // Each row is turned into an authentication object. Rows missing an id or a username
            // come back null from the builder and are dropped, so the array can be empty even when
            // rows exist.
            DataRowCollection rows = query.GetRowsFromSP(Database.Toolkit, PS_ADMIN_TWITTER_AUTHENTICATION_FIND);

            if (rows != null && rows.Count > 0)
            {
                List<AdminTwitterAuthentication> twitterAuthentications = new List<AdminTwitterAuthentication>(rows.Count);

                foreach (DataRow row in rows)
                {
                    AdminTwitterAuthentication auth = BuildAdminTwitterAuthentication(row);
                    if (auth != null) twitterAuthentications.Add(auth);
                }

                return twitterAuthentications.ToArray();
            }

            // No rows give null rather than an empty array, so callers have to handle both cases.
            return null;
        }

        /// <summary>
        /// Saves a Twitter Authentication 
        /// </summary>
        /// <param name="twitterAuth">The twitter authentication.</param>
        /// <param name="userId">The user.</param>
        /// <returns>The newly saved twitter authentication ID or the same twitter authentication ID if it was an update process</returns>
        public int SaveTwitterAuthentication(AdminTwitterAuthentication twitterAuth, int userId)
        {
            Query query = new Query();
            // The current id is sent with the data, and the procedure reports the stored id
            // through the output parameter, which is read only after execution.
            query.CreateParameter("@TWA_ID", Query.GetSqlValue(twitterAuth.Id));
            query.CreateParameter("@TWA_USERNAME_CH", Query.GetSqlValue(twitterAuth.Username));
            query.CreateParameter("@TWA_ACCESS_TOKEN_CH", Query.GetSqlValue(twitterAuth.AccessToken));
            query.CreateParameter("@TWA_ACCESS_TOKEN_SECRET_CH", Query.GetSqlValue(twitterAuth.AccessTokenSecret));
            query.CreateParameter("@USL_ID", Query.GetSqlValue(userId));
            query.CreateOutputParameter("@OUTPUT_TWA_ID", DbType.Int32);

            query.ExecuteProcedure(Database.Toolkit, PI_ADMIN_TWITTER_AUTHENTICATION);

            return ((int)(query.OutputParams["@OUTPUT_TWA_ID"].Value));
        }

        #region Private methods

        /// <summary>
        /// Fills the admin user from data row.
        /// </summary>
        /// <param name="dataRow">The data row.</param>
        /// <param name="user">The user.</param>
        private void FillAdminEquinoxeUserFromDataRow(DataRow dataRow, AdminEquinoxeUser user)
        {
            // The id column is named by the same type string used for parameters. The id is
            // resolved through AdminUserF, so an unknown id yields the fallback listable's name
            // and id rather than the row's.
            int netsportId = (int)dataRow[QueryHelper.GetTypeString(AdminDataType.User)];

            AdminUserListable adminUser = AdminFactoryHelper.AdminUserF.GetAdminUserListable(netsportId);

            user.InternalName = adminUser.InternalName;
            user.NetsportId = adminUser.NetsportId;

            // Email is cast without a DBNull check; the other columns are optional and leave the
            // existing values when null.
            user.EmailAddress = (string)dataRow["EMA_ADDRESS_CH"];
            if (dataRow["EMA_FIRSTNAME_CH"] != DBNull.Value)
                user.FirstName = (string)dataRow["EMA_FIRSTNAME_CH"];
            if (dataRow["EMA_LASTNAME_CH"] != DBNull.Value)
                user.LastName = (string)dataRow["EMA_LASTNAME_CH"];
            if (dataRow["USL_PWD_CHG_DT"] != DBNull.Value)
                user.PasswordChangeDate = (DateTime)dataRow["USL_PWD_CHG_DT"];
            // LAN_ID is unboxed directly into the AdminLanguage enum, so the column type must
            // match the enum's underlying type.
            if (dataRow["LAN_ID"] != DBNull.Value)
                user.AppLanguage = (AdminLanguage)dataRow["LAN_ID"];
        }

        private void FillAdminEquinoxeUserPreferenceFromDataRow(DataRow dataRow, AdminEquinoxeUser user)
        {
            // The sport column is named by the Sport type string and resolved into a listable
            // through the shared entity factory.
            if (dataRow[QueryHelper.GetTypeString(AdminDataType.Sport)] != DBNull.Value)
                user.AppSport = AdminFactoryHelper.AdminEntityF.GetAdminEntityListable<AdminSportListable>((int)dataRow[QueryHelper.GetTypeString(AdminDataType.Sport)]);
            if (dataRow["BOOKMARKS"] != DBNull.Value)
                user.Bookmarks = (string)dataRow["BOOKMARKS"];
            if (dataRow["LAYOUT_SETTINGS"] != DBNull.Value)
                user.LayoutSettings = (string)dataRow["LAYOUT_SETTINGS"];
        }

        /// <summary>
        /// Fills the admin user restricted sports.
        /// </summary>
        /// <param name="user">The user.</param>
        private void FillAdminEquinoxeUserRestrictedSports(AdminEquinoxeUser user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), Query.GetSqlValue(user.NetsportId));

            // Each returned row adds one sport listable; with no rows RestrictedSports is left
            // untouched rather than set to an empty list.
            DataRowCollection rows = query.GetRowsFromSP(Database.Toolkit, PS_ADMIN_USER_SPORTS_GET);

            if (rows != null && rows.Count > 0)
            {
                user.RestrictedSports = new List<AdminSportListable>(rows.Count);

                foreach (DataRow row in rows)
                {
                    user.RestrictedSports.Add(AdminFactoryHelper.AdminEntityF.GetAdminEntityListable<AdminSportListable>((int)row[QueryHelper.GetTypeString(AdminDataType.Sport)]));
                }
            }
        }

        /// <summary>
        /// Fills the admin user restricted languages.
        /// </summary>
        /// <param name="user">The user.</param>
        private void FillAdminEquinoxeUserRestrictedLanguages(AdminEquinoxeUser user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), Query.GetSqlValue(user.NetsportId));

            DataRowCollection rows = query.GetRowsFromSP(Database.Toolkit, PS_ADMIN_USER_LANGUAGES_GET);

            // Each row adds its LAN_ID as a language; with no rows RestrictedLanguages is left
            // untouched rather than set to an empty list.
            if (rows != null && rows.Count > 0)
            {
                user.RestrictedLanguages = new List<AdminLanguage>(rows.Count);

                foreach (DataRow row in rows)
                {
                    user.RestrictedLanguages.Add((AdminLanguage)row["LAN_ID"]);
                }
            }
        }

        private void FillAdminEquinoxeUserTwitterAuthentication(DataRow dataRow, AdminEquinoxeUser user)
        {
            // Null is stored when the login row lacks a Twitter id or username.
            user.TwitterAuthentication = BuildAdminTwitterAuthentication(dataRow);
        }

        /// <summary>
        /// Builds an AdminTwitterAuthentication by a corresponding DataRow
        /// </summary>
        /// <param name="dataRow">DataRow to build</param>
        /// <returns>AdminTwitterAuthentication</returns>
        private AdminTwitterAuthentication BuildAdminTwitterAuthentication(DataRow dataRow)
        {
            // Both the id and the username are needed to build an object; the two token columns
            // are optional and stay unset when DBNull.
            if (dataRow["TWA_ID"] != DBNull.Value && dataRow["TWA_USERNAME_CH"] != DBNull.Value)
            {
                AdminTwitterAuthentication auth = new AdminTwitterAuthentication();
                auth.Id = (int)dataRow["TWA_ID"];
                auth.Username = (string)dataRow["TWA_USERNAME_CH"];
                if (dataRow["TWA_ACCESS_TOKEN_CH"] != DBNull.Value)
                    auth.AccessToken = (string)dataRow["TWA_ACCESS_TOKEN_CH"];
                if (dataRow["TWA_ACCESS_TOKEN_SECRET_CH"] != DBNull.Value)
                    auth.AccessTokenSecret = (string)dataRow["TWA_ACCESS_TOKEN_SECRET_CH"];

                return auth;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Gets the localized names list.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="isUpdate">if set to <c>true</c> [is update].</param>
        /// <returns></returns>
        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminUserEntity entity, bool isUpdate)
        {
            // isUpdate is ignored; new and updated entities alike get the complete name list from
            // the base helper.
            return GetCompleteNameListAsTranslated(entity);
        }

        /// <summary>
        /// Recovers the user password.
        /// </summary>
        /// <param name="login">The login.</param>
        /// <param name="email">The email.</param>
        /// <returns></returns>
        public bool RecoverUserPassword(string login, string email)
        {
            Query query = new Query();
            query.CreateParameter("@USL_NAME_CH", Query.GetSqlValue(login));
            query.CreateParameter("@EMA_ADDRESS_CH", Query.GetSqlValue(email));

            // The login and the email must match together; with zero rows the method returns false
            // without sending any mail.
            DataRowCollection rows = query.GetRowsFromSP(Database.Toolkit, PS_ADMIN_USER_PASSWORD_BY_EMAIL_AND_LOGIN);

            if (rows.Count > 0)
            {
                DataRow row = rows[0];

                string password = (string)row["USL_PWD_CH"];
                string fullName = String.Empty;
                string firstName = String.Empty;
                string lastName = String.Empty;

                // A full name is formed only when both first and last names are present. For Ann
                // and Lee, the recipient shows as "Ann Lee" and the greeting reads "Dear Ann".
                // Otherwise the greeting uses a generic phrase and the address has no display
                // name.
                if (row["EMA_FIRSTNAME_CH"] != DBNull.Value && row["EMA_LASTNAME_CH"] != DBNull.Value)
                {
                    firstName = (string)row["EMA_FIRSTNAME_CH"];
                    lastName = (string)row["EMA_LASTNAME_CH"];
                    fullName = String.Format("{0} {1}", firstName, lastName);
                }

                MailAddress from = new MailAddress("internet@company.example", "STI");
                MailAddress to = null;
                // The mail goes to the email argument that the procedure matched together with the
                // login.
                if (!String.IsNullOrEmpty(fullName))
                    to = new MailAddress(email, fullName);
                else
                    to = new MailAddress(email);

                string subject = "Equinoxe Password Recovery";

                // The HTML body embeds the value read from the password column above.
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("<html><title>{0}</title><body>", subject);
                sb.AppendFormat("Dear {0},<br /><br />", fullName != String.Empty ? firstName : "equinoxe user");
                sb.AppendFormat("You current password is : <b>{0}</b><br />", password);
                sb.Append("Please be reminded that your password is a confidential information, so do not share it and keep it secret.");
                sb.Append("Thank you,<br /><br />STI");
                sb.Append("</body></html>");

                MailMessage msg = new MailMessage();
                msg.Subject = subject;
                msg.BodyHTML = sb.ToString();
                msg.To.Add(to);
                msg.From = from;

                // SendMessage throws after three failed attempts, so true means the message was
                // handed over without error, and a delivery failure surfaces as an exception, not
                // as false.
                SendMessage(msg);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        private void SendMessage(MailMessage msg)
        {
            // Attempts are counted from 1, and the loop runs while the counter is below 4, which
            // gives at most three tries against the configured distributor URI.
            int counter = 1;

            while (counter < 4)
            {
                try
                {
                    Log.Info("Sending Mail, Try #{0}, Subject : {1}", counter, msg.Subject);
                    msg.Send(AdminVideoEncodingConfigurationHelper.Instance.DistributorUri);
                    Log.Info("Mail Sent, Try #{0}, Subject : {1}", counter, msg.Subject);
                    // A successful send leaves the loop at once and skips the failure check below.
                    break;
                }                
                catch (Exception)
                {
                    Log.Warn("Error Sending Mail, Try #{0}, Subject : {1}", counter, msg.Subject);
                    // Each failure is logged and swallowed. Failures on tries 1 and 2 move the
                    // counter to 2 and 3, and a failure on try 3 moves it to 4, which makes the
                    // check below throw ApplicationException.
                    counter++;
                }

                if (counter == 4)
                    throw new ApplicationException("Error While Sendign Mail, Subject : " + msg.Subject);
            }
        }

    }
}
