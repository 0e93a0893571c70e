/*
 * Adds to the recurring event entity process a lookup of the rounds linked to one recurring event
 * in a given language. The lookup reads through the static AdminRoundFactory, wrapped in the usual
 * entry log, timing, error log with rethrow and duration log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using com.dranelio.business.admin;
using com.dranelio.factory.admin;
using com.dranelio.logging;

namespace com.dranelio.process.admin
{
	public class AdminRecurringEventProcess : BaseAdminEntityProcess<AdminRecurringEventEntity>
	{
		/// <summary>
		/// GetRoundsByRecurringEvent
		/// </summary>
		/// <param name="recurringEventId">int</param>
		/// <param name="language">AdminLanguage</param>
		public List<IBaseAdminAssociationInfo> GetRoundsByRecurringEvent(int recurringEventId, AdminLanguage language)
		{
			// The entry message carries neither the event id nor the language.
			Log.Info("AdminRecurringEventProcess.GetRoundsByRecurringEvent()");
			Stopwatch watch = Stopwatch.StartNew();

			List<IBaseAdminAssociationInfo> results = new List<IBaseAdminAssociationInfo>();

			try
			{
				// The factory's list is returned as is, and no transaction scope wraps this read.
				results = AdminRoundFactory.GetRoundsByRecurringEvent(recurringEventId, language);
				return results;
			}
			catch (Exception ex)
			{
				Log.Error("AdminRecurringEventProcess.GetRoundsByRecurringEvent", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Info("AdminRecurringEventProcess.GetRoundsByRecurringEvent - TimeTaken {0}", watch.Elapsed);
			}
		}
	}
}
