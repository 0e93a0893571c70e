/*
 * Supplies picture format lists and picture URLs to the admin layer. GetPictureFormats reads the
 * static AdminPictureFactory.PictureFormats directly, while the URL methods go through
 * AdminFactoryHelper.AdminPictureF. The first two methods wrap their call in an entry log,
 * Stopwatch timing, an error log with rethrow and a duration log. ResolvePictureUrl calls the
 * factory with no wrapping.
 */
using System;
using System.Diagnostics;

using com.dranelio.business.admin;
using com.dranelio.factory.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;

namespace com.dranelio.process.admin
{
	public class AdminPictureProcess : BaseAdminEntityProcess<AdminPictureEntity>
	{
		#region Methods

		/// <summary>
		/// GetPictureFormats
		/// </summary>
		/// <returns>AdminPictureFormat</returns>
		public AdminPictureFormat[] GetPictureFormats()
		{
			Log.Info("AdminPictureProcess.GetPictureFormats()");
			Stopwatch watch = Stopwatch.StartNew();

			AdminPictureFormat[] results = null;

			try
			{
				// Returns the array the static property yields; no copy is made here.
				results = AdminPictureFactory.PictureFormats;
				return results;
			}
			catch (Exception ex)
			{
				Log.Error("AdminPictureProcess.GetPictureFormats", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminPictureProcess.GetPictureFormats - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// GetPictureOriginalUrl
		/// </summary>
		/// <param name="picture">AdminPictureReference</param>
		/// <returns>string</returns>
		public string GetPictureOriginalUrl(AdminPictureReference picture)
		{
			// The picture is formatted into the entry log through its ToString.
			Log.Info("AdminPictureProcess.GetPictureOriginalUrl(AdminPictureReference picture {0})", picture);
			Stopwatch watch = Stopwatch.StartNew();

			string pictureOriginalUrl = null;

			try
			{
				pictureOriginalUrl = AdminFactoryHelper.AdminPictureF.GetPictureOriginalUrl(picture);
				return pictureOriginalUrl;
			}
			catch (Exception ex)
			{
				Log.Error("AdminPictureProcess.GetPictureOriginalUrl", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminPictureProcess.GetPictureOriginalUrl - TimeTaken {0}", watch.Elapsed);
			}
		}

		/// <summary>
		/// Converts a "format" url to a local filer url
		/// </summary>
		/// <param name="url">string</param>
		public string ResolvePictureUrl(string url)
		{
			// Has no logging, timing or try block, so a factory exception reaches the caller
			// without being logged by this class.
			return AdminFactoryHelper.AdminPictureF.GetLocalFilerImagePathFromInternetImagePath(url);
		}

		#endregion
	}
}
