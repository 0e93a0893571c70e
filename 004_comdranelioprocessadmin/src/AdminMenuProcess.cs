/*
 * Exposes menu publishing, unpublishing and restoring, plus admin domain lookups, each by
 * delegating to AdminFactoryHelper.AdminMenuF. Every method logs its entry, times itself with a
 * Stopwatch, logs and rethrows any exception, and logs the elapsed time in a finally block. The
 * three menu calls that change state each run inside their own RequiresNew transaction scope. The
 * two domain reads run without one.
 */
using System;
using System.Diagnostics;
using System.Transactions;

using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;

namespace com.dranelio.process.admin
{
	public class AdminMenuProcess : BaseAdminEntityProcess<AdminMenuEntity>
	{
		/// <summary>
		/// PublishMenu
		/// </summary>
		/// <param name="menuId">int</param>
		/// <param name="publicationinfo">AdminUserDate</param>
		/// <returns>AdminUserDate</returns>
		public AdminUserDate PublishMenu(int menuId, AdminUserDate publicationinfo)
		{
			// Reads publicationinfo.User before the try, so a null publicationinfo throws here and
			// skips both the error log and the duration log; on success the factory's result
			// replaces this value.
			AdminUserDate adminUserDate = new AdminUserDate(publicationinfo.User);
			Log.Info("AdminMenuProcess.PublishMenu(int menuId {0})", menuId);
			Stopwatch watch = Stopwatch.StartNew();
			try
			{
				// RequiresNew opens a fresh transaction even when the caller already has one, so
				// the publish commits or rolls back on its own rather than together with the
				// caller's work.
				using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
				{
					adminUserDate = AdminFactoryHelper.AdminMenuF.PublishMenu(menuId, publicationinfo);
					// Complete is reached only if the factory call returns; an exception skips it,
					// and disposing the scope then rolls the publish back.
					scope.Complete();
				}
				return adminUserDate;
			}
			catch (Exception ex)
			{
				Log.Error("AdminMenuProcess.PublishMenu", ex);
				// A bare throw keeps the original stack trace for the caller after the error is
				// logged.
				throw;
			}
			finally
			{
				// Runs on success and failure alike, so every call that gets past the entry log
				// also logs its duration.
				watch.Stop();
				Log.Info("AdminMenuProcess.PublishMenu - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// UnpublishMenu
		/// </summary>
		/// <param name="menuId">int</param>
		/// <param name="publicationinfo">AdminUserDate</param>
		/// <returns>AdminUserDate</returns>
		public AdminUserDate UnpublishMenu(int menuId, AdminUserDate publicationinfo)
		{
			AdminUserDate adminUserDate = new AdminUserDate(publicationinfo.User);
			Log.Info("AdminMenuProcess.UnpublishMenu(int menuId {0})", menuId);
			Stopwatch watch = Stopwatch.StartNew();
			try
			{
				// Like PublishMenu, the unpublish runs in its own RequiresNew transaction and
				// rolls back if the factory throws.
				using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
				{
					adminUserDate = AdminFactoryHelper.AdminMenuF.UnpublishMenu(menuId, publicationinfo);
					scope.Complete();
				}
				return adminUserDate;
			}
			catch (Exception ex)
			{
				Log.Error("AdminMenuProcess.UnpublishMenu", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminMenuProcess.UnpublishMenu - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// RestoreMenu
		/// </summary>
		/// <param name="menuId">int</param>
		/// <param name="publicationinfo">AdminUserDate</param>
		/// <returns>AdminUserDate</returns>
		public AdminUserDate RestoreMenu(int menuId, AdminUserDate publicationinfo)
		{
			AdminUserDate adminUserDate = new AdminUserDate(publicationinfo.User);
			Log.Info("AdminMenuProcess.RestoreMenu(int menuId {0})", menuId);
			Stopwatch watch = Stopwatch.StartNew();
			try
			{
				// The restore follows the same RequiresNew pattern, so it commits only when the
				// factory call returns normally.
				using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
				{
					adminUserDate = AdminFactoryHelper.AdminMenuF.RestoreMenu(menuId, publicationinfo);
					scope.Complete();
				}
				return adminUserDate;
			}
			catch (Exception ex)
			{
				Log.Error("AdminMenuProcess.RestoreMenu", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminMenuProcess.RestoreMenu - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// GetDomains
		/// </summary>
		/// <param name="isUseForMenu">bool</param>
		public AdminDomain[] GetDomains(bool isUseForMenu)
		{
			Log.Info("AdminMenuProcess.GetDomains()");
			Stopwatch watch = Stopwatch.StartNew();
			try
			{
				// This is a read, so no transaction scope wraps it; the flag is passed straight to
				// the factory overload that takes it.
				return AdminFactoryHelper.AdminMenuF.GetAdminDomains(isUseForMenu);
			}
			catch (Exception ex)
			{
				Log.Error("AdminMenuProcess.GetDomains", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminMenuProcess.GetDomains - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// GetAdminDomains
		/// </summary>
		public AdminDomain[] GetDomains()
		{
			// Logs the same entry message as the bool overload, so the log does not show which
			// overload ran.
			Log.Info("AdminMenuProcess.GetDomains()");
			Stopwatch watch = Stopwatch.StartNew();
			try
			{
				return AdminFactoryHelper.AdminMenuF.GetAdminDomains();
			}
			catch (Exception ex)
			{
				Log.Error("AdminMenuProcess.GetDomains", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminMenuProcess.GetDomains - TimeTaken {0}", watch.Elapsed);
			}
		}
	}
}
