/*
 * Handles admin user login, credential checks, password and preference updates, password recovery
 * and Twitter authentication records by delegating to AdminFactoryHelper.AdminUserF. Each call is
 * wrapped in an entry log, Stopwatch timing, an error log with rethrow and a duration log. The
 * entry logs print passwords as "**" instead of their value. Password and preference updates run
 * in their own RequiresNew transaction. Login and the inherited get and save hooks then replace
 * the user's Profiles with those that AdminEquinoxeProfileF returns for its NetsportId.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Transactions;

using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;

namespace com.dranelio.process.admin
{
	public class AdminUserProcess : BaseAdminEntityProcess<AdminUserEntity>
	{
		/// <summary>
		/// Login
		/// </summary>
		/// <param name="login">string</param>
		/// <param name="password">string</param>
		/// <returns>AdminUserListable</returns>
		public AdminEquinoxeUser Login(string login, string password)
		{
			// Only the login name is formatted into the message; the password argument is never
			// passed to Log.Info.
			Log.Info("AdminUserProcess.Login(string login {0}, string password \"**\")", login);
			Stopwatch watch = Stopwatch.StartNew();

			AdminEquinoxeUser userListable = null;
			try
			{
				userListable = AdminFactoryHelper.AdminUserF.Login(login, password);
				// A null result from the factory is returned as is, with no profile lookup.
				if (userListable != null)
				{
					List<AdminEquinoxeProfileEntity> profiles = AdminFactoryHelper.AdminEquinoxeProfileF.GetUserProfiles(userListable.NetsportId);
					// Clearing first makes Profiles mirror the lookup exactly: a user carrying 2
					// old profiles whose lookup returns 3 ends with those 3, and a null or empty
					// lookup leaves Profiles empty.
					userListable.Profiles.Clear();
					if (profiles != null && profiles.Count > 0)
					{
						foreach (AdminEquinoxeProfileEntity profile in profiles)
						{
							userListable.Profiles.Add(profile);
						}
					}
				}
				return userListable;
			}
			catch (Exception ex)
			{
				Log.Error("AdminUserProcess.Login", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminUserProcess.Login - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// UpdatePassword
		/// </summary>
		/// <param name="user">AdminUserListable</param>
		/// <param name="oldPassword">string</param>
		/// <param name="newPassword">string</param>
		/// <returns>bool</returns>
		public bool UpdatePassword(AdminUserListable user, string oldPassword, string newPassword)
		{
			// The user is formatted into the log through its ToString, while both passwords appear
			// only as "**".
			Log.Info("AdminUserProcess.UpdatePassword(AdminUserListable user {0}, string oldPassword \"**\", string newPassword \"**\")", user);
			Stopwatch watch = Stopwatch.StartNew();

			try
			{
				bool changed;
				// RequiresNew gives the password change its own transaction; the scope completes
				// even when the factory returns false, and it rolls back only if the factory
				// throws.
				using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
				{
					changed = AdminFactoryHelper.AdminUserF.UpdatePassword(user, oldPassword, newPassword);
					scope.Complete();
				}
				return changed;
			}
			catch (Exception ex)
			{
				Log.Error("AdminUserProcess.UpdatePassword", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminUserProcess.UpdatePassword - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// SavePreferences
		/// </summary>
		/// <param name="equinoxeUser">AdminEquinoxeUser</param>
		/// <returns>int</returns>
		public int SavePreferences(AdminEquinoxeUser equinoxeUser)
		{
			Log.Info("AdminUserProcess.SavePreferences(AdminEquinoxeUser equinoxeUser {0})", equinoxeUser);
			Stopwatch watch = Stopwatch.StartNew();

			int userId = -1;
			try
			{
				// Uses the same RequiresNew pattern as UpdatePassword: the preference save commits
				// on its own and rolls back if the factory throws.
				using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
				{
					userId = AdminFactoryHelper.AdminUserF.SavePreferences(equinoxeUser);
					scope.Complete();
				}
				return userId;
			}
			catch (Exception ex)
			{
				Log.Error("AdminUserProcess.SavePreferences", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminUserProcess.SavePreferences - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// Validate
		/// </summary>
		/// <param name="userName">string</param>
		/// <param name="password">string</param>
		/// <returns>bool user as role admin</returns>
		public bool Validate(string userName, string password)
		{
			Log.Info("AdminUserProcess.Validate(string userName {0}, string password \"**\")", userName);
			Stopwatch watch = Stopwatch.StartNew();

			// Stays false if the factory throws, so the debug line in the finally block then
			// reports the user as invalid.
			bool result = false;
			try
			{
				result = AdminFactoryHelper.AdminUserF.Validate(userName, password);
				return result;
			}
			catch (Exception ex)
			{
				Log.Error("AdminUserProcess.Validate", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				// Builds the wording from result: true inserts a space, giving "is a valid user",
				// and false inserts "n in", giving "is an invalid user".
				Log.Debug("\"{0}\" is a{1}valid user", userName, result ? " " : "n in");
				Log.Info("AdminUserProcess.Validate - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// CheckIfLoginExists
		/// </summary>
		/// <param name="login">string</param>
		/// <returns>bool</returns>
		public bool CheckIfLoginExists(string login)
		{
			Log.Info("AdminUserProcess.CheckIfLoginExists(string login {0})\")", login);
			Stopwatch watch = Stopwatch.StartNew();

			bool result = false;
			try
			{
				// A plain read with no transaction scope; the factory's answer is returned
				// unchanged.
				result = AdminFactoryHelper.AdminUserF.CheckIfLoginExists(login);
				return result;
			}
			catch (Exception ex)
			{
				Log.Error("AdminUserProcess.CheckIfLoginExists", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminUserProcess.CheckIfLoginExists - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// RecoverUserPassword
		/// </summary>
		/// <param name="login">string</param>
		/// <returns>bool</returns>
		public bool RecoverUserPassword(string login, string email)
		{
			// Only the login is logged; the email argument is not written to the entry log.
			Log.Info("AdminUserProcess.RecoverUserPassword(string login {0})\")", login);
			Stopwatch watch = Stopwatch.StartNew();

			bool result = false;
			try
			{
				// Runs without a transaction scope, unlike UpdatePassword and SavePreferences.
				result = AdminFactoryHelper.AdminUserF.RecoverUserPassword(login, email);
				return result;
			}
			catch (Exception ex)
			{
				Log.Error("AdminUserProcess.RecoverUserPassword", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminUserProcess.RecoverUserPassword - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// GetRawUser
		/// </summary>
		/// <param name="login">string</param>
		/// <param name="password">string</param>
		/// <returns>AdminUserListable</returns>
		public AdminEquinoxeUser GetRawUser(string login, string password)
		{
			Log.Info("AdminUserProcess.GetRawUser(string login {0}, string password \"**\")", login);
			Stopwatch watch = Stopwatch.StartNew();

			AdminEquinoxeUser userListable = null;
			try
			{
				// Unlike Login, this does not reload the returned user's Profiles, so they hold
				// whatever the factory filled in.
				userListable = AdminFactoryHelper.AdminUserF.GetRawUser(login, password);
				return userListable;
			}
			catch (Exception ex)
			{
				Log.Error("AdminUserProcess.GetRawUser", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminUserProcess.GetRawUser - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// GetAvailableTwitterAuthentications
		/// </summary>
		/// <param name="userId">int</param>
		/// <returns>AdminTwitterAuthentication[]</returns>
		public AdminTwitterAuthentication[] GetAvailableTwitterAuthentications(int userId)
		{
			Log.Info("AdminUserProcess.GetAvailableTwitterAuthentications(int userId {0})", userId);
			Stopwatch watch = Stopwatch.StartNew();

			AdminTwitterAuthentication[] userListable = null;
			try
			{
				// A read with no transaction scope; the factory's array is returned as is.
				userListable = AdminFactoryHelper.AdminUserF.GetAvailableTwitterAuthentications(userId);
				return userListable;
			}
			catch (Exception ex)
			{
				Log.Error("AdminUserProcess.GetAvailableTwitterAuthentications", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminUserProcess.GetAvailableTwitterAuthentications - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// SaveTwitterAuthentication
		/// </summary>
		/// <param name="twitterAuth">AdminTwitterAuthentication</param>
		/// <returns>int</returns>
		public int SaveTwitterAuthentication(AdminTwitterAuthentication twitterAuth, int userId)
		{
			// twitterAuth.Username is read before the try, so a null twitterAuth throws here
			// without reaching the error log or the duration log.
			Log.Info("AdminUserProcess.SaveTwitterAuthentication(AdminTwitterAuthentication {0}, int userId {1})", twitterAuth.Username, userId);
			Stopwatch watch = Stopwatch.StartNew();

			int userListable = -1;
			try
			{
				// No transaction scope wraps this save, unlike UpdatePassword and SavePreferences.
				userListable = AdminFactoryHelper.AdminUserF.SaveTwitterAuthentication(twitterAuth, userId);
				return userListable;
			}
			catch (Exception ex)
			{
				Log.Error("AdminUserProcess.SaveTwitterAuthentication", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminUserProcess.SaveTwitterAuthentication - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// AfterGetAdminEntity
		/// </summary>
		/// <param name="netsportId">int</param>
		/// <param name="language">AdminLanguage</param>
		/// <param name="before">AdminUserEntity</param>
		protected override void AfterGetAdminEntity(int netsportId, AdminLanguage language, AdminUserEntity before)
		{
			// The base hook runs first, so the profile reload below comes after whatever it does
			// to the entity.
			base.AfterGetAdminEntity(netsportId, language, before);

			//LOAD Equinoxe profiles
			if (before != null)
			{
				// Replaces the Profiles of before with those stored for its NetsportId, clearing
				// first as Login does, so a null or empty lookup leaves them empty.
				List<AdminEquinoxeProfileEntity> profiles = AdminFactoryHelper.AdminEquinoxeProfileF.GetUserProfiles(before.NetsportId);
				before.Profiles.Clear();
				if (profiles != null && profiles.Count > 0)
				{
					foreach (AdminEquinoxeProfileEntity profile in profiles)
					{
						before.Profiles.Add(profile);
					}
				}
			}
		}

		/// <summary>
		/// AfterSaveAdminEntity
		/// </summary>
		/// <param name="adminEntity">AdminUserEntity</param>
		/// <param name="addedAssociations">List of IBaseAdminAssociationInfo added to the entity</param>
		/// <param name="removedAssociations">List of IBaseAdminAssociationInfo removed from the entity</param>
		/// <param name="modifiedAddInfos">List of AdminAdditionalInfoValue added / modified to entity</param>
		/// <param name="user">AdminUserListable</param>
		/// <param name="checkModificationInfo">bool</param>
		/// <param name="resetTranslations">bool</param>
		/// <param name="isUpdate">bool</param>
		/// <param name="before">AdminUserEntity version before the modifications</param>
		protected override void AfterSaveAdminEntity(
			AdminUserEntity adminEntity,
			List<IBaseAdminAssociationInfo> addedAssociations,
			List<IBaseAdminAssociationInfo> removedAssociations,
			List<AdminAdditionalInfoValue> modifiedAddInfos,
			AdminUserListable user,
			bool checkModificationInfo,
			bool resetTranslations,
			bool isUpdate,
			object before)
		{
			// Runs the base save hook with every argument unchanged before profiles are refreshed.
			base.AfterSaveAdminEntity(
				adminEntity,
				addedAssociations,
				removedAssociations,
				modifiedAddInfos,
				user,
				checkModificationInfo,
				resetTranslations,
				isUpdate,
				before);
			if (adminEntity != null)
			{
				// Reloads profiles after the base hook, so the Profiles of adminEntity hold what
				// is stored for its NetsportId rather than what the caller passed in.
				List<AdminEquinoxeProfileEntity> profiles = AdminFactoryHelper.AdminEquinoxeProfileF.GetUserProfiles(adminEntity.NetsportId);
				adminEntity.Profiles.Clear();
				if (profiles != null && profiles.Count > 0)
				{
					foreach (AdminEquinoxeProfileEntity profile in profiles)
					{
						adminEntity.Profiles.Add(profile);
					}
				}
			}
		}
	}
}
