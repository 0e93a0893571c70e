/*
 * Loads the sorted list of partner codes from the Oxygen domain service and exposes it as a shared
 * collection. While the collection is still null, Process queues GetPartnerCodes on the
 * application dispatcher at idle priority. GetPartnerCodes begins an asynchronous WCF call and
 * passes the client as its state. OnEndGetPartnerCodes ends that call, fills the collection and
 * closes the client. Collection stays null until a call succeeds with a non-null result.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Threading;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin.clients;

namespace com.dranelio.oxygen.helper
{
	public static class PartnerCodes
	{
		static PartnerCodes()
		{
		}

		private static ObservableCollection<string> _collection;
		public static ObservableCollection<string> Collection => _collection;

		public static void Process()
		{
			if (_collection == null)
			{
				OxygenApplication.Current.Dispatcher.BeginInvoke((Action)GetPartnerCodes, DispatcherPriority.ApplicationIdle);
			}
		}

		private static void GetPartnerCodes()
		{
			try
			{
				Log.Info("OxygenApplication - Begin GetPartnerCodes");
				var client = OxygenClientHelper<OxygenDomainServiceClient>.GetClient();
				client.BeginGetPartnerCodes(Guid.NewGuid(), new AsyncCallback(OnEndGetPartnerCodes), client);
			}
			catch (Exception exception)
			{
				// A failure while starting the call is shown to the user as an error dialog
				// through the dispatcher.
				OxygenApplication.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() => MsgBoxService.ShowError(exception.Message)));
			}
		}

		private static void OnEndGetPartnerCodes(IAsyncResult asyncResult)
		{
			OxygenDomainServiceClient client = null;

			try
			{
				client = (OxygenDomainServiceClient)asyncResult.AsyncState;
				AsyncWcfResult<System.Collections.Generic.List<string>> result = client.EndGetPartnerCodes(asyncResult);
				if (result.Error != null)
				{
					throw new BusinessException(new FaultException<ExceptionFault>(result.Error));
				}

				if (result.Result != null)
				{

					_collection = new ObservableCollection<string>(result.Result.OrderBy(code => code));
				}
			}
			catch (Exception error)
			{
				// The error is rethrown as a GuiException on the dispatcher rather than inside
				// this callback.
				OxygenApplication.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)((Exception e) =>
				{
					throw new GuiException(e);
				}), error);
			}
			finally
			{
				Log.Info("OxygenApplication - End GetPartnerCodes");
				OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(client);
			}
		}
	}
}
