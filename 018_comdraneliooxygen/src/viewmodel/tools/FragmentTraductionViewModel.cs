/*
 * Edits per-domain translations of technical page fragments. It loads the fragment list and the
 * domain list from services, and when a fragment is selected it builds one DomainFragmentVM row
 * per domain, either forced to the stored localized name or showing the default. Saving rewrites
 * the fragment's localized names from the forced rows, sends the fragment to the page service,
 * then reloads the list. Service calls use Begin/End pairs whose callbacks close the client and
 * push UI work and errors onto the dispatcher, while IsDirty tracks row edits and guards changes
 * of selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;
using System.Windows.Threading;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;

using com.dranelio.oxygen.tools.helper;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight.Command;

namespace com.dranelio.oxygen.viewmodel.tools
{
	public class FragmentTraductionViewModel : BaseOxygenEntityViewModel
	{
		#region Constants

		public const string SelectedFragmentPropertyName = "SelectedFragment";

		#endregion

		#region Members

		private OxygenPageTechnicalFragment _selectedFragment;
		/// <summary>
		/// True only while the constructor runs, so collection changes made there do not set
		/// IsDirty.
		/// </summary>
		internal bool _Init;

		#endregion

		#region Properties

		public ObservableCollection< OxygenPageTechnicalFragment > TechnicalFragmentsCollection { get; private set; }
		public ObservableCollection< DomainFragmentVM > DomainsFragmentCollection { get; private set; }
		public ObservableCollection< OxygenAdminDomain > DomainsCollection { get; private set; }

		public OxygenPageTechnicalFragment SelectedFragment
		{
			get { return _selectedFragment; }
			set
			{
				var confirm = true;
				if( _selectedFragment == value )
					return;
				var origValue = _selectedFragment;
				// Leaving a fragment that has unsaved row edits asks the user; a no answer
				// restores the previous fragment.
				if( IsDirty && origValue != null ) confirm = MsgBoxService.AskYesNo( "Save datas", "Some modifications are not saved", "Do you want to continue ?" );
				// The field takes the new value at once, even when the user declined; the queued
				// work below then either keeps it or restores origValue.
				_selectedFragment = value;
				if( confirm )
				{
					_dispatcher.BeginInvoke( ( Action )( ( ) =>
						{
							_selectedFragment = value;
							RaisePropertyChanged( SelectedFragmentPropertyName );
							if( _selectedFragment != null )
								InitializeDomainFragments( );
							// Cleared after the rows are rebuilt, because adding them raises
							// CollectionChanged, which would otherwise mark the screen dirty.
							IsDirty = false;
						} ) );

					return;
				}
				_dispatcher.BeginInvoke( ( Action )( ( ) =>
					{
						_selectedFragment = origValue;
						RaisePropertyChanged( SelectedFragmentPropertyName, true );
					} ) );

			}
		}
		public ICommand SaveFragmentCommand { get; set; }
		public ICommand RefreshCommand { get; set; }
		#endregion

		#region Builder

		public FragmentTraductionViewModel( ) : base( OxygenDataType.FragmentTraduction )
		{
			_Init = true;

			TechnicalFragmentsCollection = new ObservableCollection< OxygenPageTechnicalFragment >( );
			DomainsFragmentCollection = new ObservableCollection< DomainFragmentVM >( );
			DomainsFragmentCollection.CollectionChanged += DomainsFragmentCollection_CollectionChanged;
			DomainsCollection = new ObservableCollection< OxygenAdminDomain >( );
			SaveFragmentCommand = new RelayCommand( SaveFragment );
			RefreshCommand = new RelayCommand( RefreshScreen );

			//Fill Domains
			FillDomains( );
			InitializeFragments( );

			IsDirty = false;
			_Init = false;
		}

		/// <summary>
		/// Any change to the row collection after construction counts as an edit; row handlers
		/// route to FragmentPropertyChanged so that edits inside a row count too.
		/// </summary>
		private void DomainsFragmentCollection_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			if( !_Init )
				IsDirty = true;

			
			 if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach( DomainFragmentVM fpd in DomainsFragmentCollection )
				{
					 fpd.PropertyChanged -= FragmentPropertyChanged;
				}
            }
            else if( e.Action == NotifyCollectionChangedAction.Add )
			{
				foreach( DomainFragmentVM fpd in DomainsFragmentCollection )
				{
					 fpd.PropertyChanged += FragmentPropertyChanged;
				}

			}
	}
		public void FragmentPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
		{
			if( !_Init )
				IsDirty = true;
		}

		#endregion

		#region Public methods

		private void SaveFragment( )
		{
			try
			{
				Log.Info( "TranslateFragmentViewModel - Begin SaveFragment" );
				//First stage :  remove all Custumized Fragments
				SelectedFragment.LocalizedNames.Clear( );

				// Only forced rows are written back, keyed by domain Id, and rows left on the
				// default get no entry. With three domains and one forced, LocalizedNames ends up
				// with one entry.
				foreach( DomainFragmentVM domainfragment in DomainsFragmentCollection )
				{
					if( domainfragment.IsValueForced ) SelectedFragment.LocalizedNames.Add( domainfragment.Domain.Id, domainfragment.Value );
				}

				var oxygenPageClient = OxygenClientHelper< OxygenPageServiceClient >.GetClient( );

				// A new task id is taken for every call, and the client is passed as async state
				// so the callback can end the call and close the client.
				_currentTaskId = Guid.NewGuid( );
				oxygenPageClient.BeginSaveFragment( SelectedFragment, _currentTaskId, OnEndSaveFragment, oxygenPageClient );
			}
			catch( Exception e )
			{
				// Failures, including a null SelectedFragment, are rethrown as GuiException on the
				// dispatcher at idle priority so that they surface on the UI thread.
				_dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle, ( Action< Exception > )( ( error ) =>
				{ throw new GuiException( error ); } ), e );
			}
		}

		private void OnEndSaveFragment( IAsyncResult asyncResult )
		{
			OxygenPageServiceClient client = null;
			try
			{

				client = ( OxygenPageServiceClient )asyncResult.AsyncState;
				var result = client.EndSaveFragment( asyncResult );

				if( result.Error != null )
				{
					_dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle, ( Action< ExceptionFault > )( ( error ) =>
					{ throw new BusinessException( new FaultException< ExceptionFault >( error ) ); } ), result.Error );
				}
				else
				{

					// Reloading the list reselects the saved fragment by id, which rebuilds its
					// rows from the saved localized names.
					InitializeFragments();
					IsDirty = false;
				}
			}
			catch( Exception e )
			{
				_dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle, ( Action< Exception > )( ( error ) =>
				{ throw new GuiException( error ); } ), e );
			}
			finally
			{
				Log.Info( "TranslateFragmentViewModel - End SaveFragment" );
				// Runs on success and on failure, closing the client taken from the async state.
				OxygenClientHelper< OxygenPageServiceClient >.CloseClient( client );
			}
		}

		private void RefreshScreen( )
		{
			InitializeFragments( );
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Callback for the domain list request. On success the domains are appended on the
		/// dispatcher; on a fault, a BusinessException is raised there instead.
		/// </summary>
		protected override void OnOxygenDomainListInitialized( IAsyncResult asyncResult )
		{
			OxygenDomainServiceClient client = null;
			try
			{
				client = ( OxygenDomainServiceClient )asyncResult.AsyncState;
				var result = client.EndGetOxygenListEntity( asyncResult );

				if( result.Error != null )
				{
					_dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle, ( Action< ExceptionFault > )( ( error ) =>
							{ throw new BusinessException( new FaultException< ExceptionFault >( error ) ); } ), result.Error );
				}
				else
				{
					_dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle, ( Action )( ( ) =>
					{
						foreach( var d in result.Result )
						{
							DomainsCollection.Add( d );
							IsDirty = false;
						}
					} ) );
				}
			}
			catch( Exception e )
			{
				_dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle, ( Action< Exception > )( ( error ) =>
				{ throw new GuiException( error ); } ), e );
			}
			finally
			{
				Log.Info( "FragmentTraductionViewModel - End OnOxygenDomainListInitialized" );
				OxygenClientHelper< OxygenDomainServiceClient >.CloseClient( client );
			}
		}

		#endregion
		#region Private methods

		private void InitializeFragments( )
		{
			try
			{
				Log.Info( "FragmentTraductionViewModel - Begin GetTechnicalFragments" );
				var oxygenPageClient = OxygenClientHelper< OxygenPageServiceClient >.GetClient( );
				_currentTaskId = Guid.NewGuid( );
				oxygenPageClient.BeginGetTechnicalFragments( null, _currentTaskId, OnEndGetTechnicalFragments, oxygenPageClient );
			}
			catch( Exception e )
			{
				_dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle, ( Action< Exception > )( ( error ) =>
				{ throw new GuiException( error ); } ), e );
			}

		}

		private void OnEndGetTechnicalFragments( IAsyncResult asyncResult )
		{
			// Captured before the list is replaced so the same fragment can be reselected; -1 is
			// used when nothing is selected.
			var selectedfragmentid = SelectedFragment != null ? SelectedFragment.FragmentId : -1;
			OxygenPageServiceClient client = null;
			try
			{
				client = ( OxygenPageServiceClient )asyncResult.AsyncState;
				var result = client.EndGetTechnicalFragments( asyncResult );
				if( result.Error != null )
				{
					_dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle, ( Action< ExceptionFault > )( ( error ) =>
					{ throw new BusinessException( new FaultException< ExceptionFault >( error ) ); } ), result.Error );
				}
				else if( result.Result != null )
				{
					_dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle, ( Action )( ( ) =>
					{
						// The list is refilled with the returned instances, so the reselection
						// below goes through the SelectedFragment setter, which may ask for
						// confirmation while IsDirty is set. If the id is gone, the selection
						// becomes null.
						TechnicalFragmentsCollection.Clear( );
						// Fill the New list
						foreach( var f in result.Result ) TechnicalFragmentsCollection.Add( f );
						SelectedFragment = TechnicalFragmentsCollection.Where( f => f.FragmentId == selectedfragmentid ).FirstOrDefault( );
					} ) );


				}
			}
			catch( Exception e )
			{
				_dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle, ( Action< Exception > )( ( error ) =>
				{ throw new GuiException( error ); } ), e );
			}
			finally
			{
				Log.Info( "FragmentTraductionViewModel - End GetTechnicalFragments" );
				OxygenClientHelper< OxygenPageServiceClient >.CloseClient( client );
			}
		}
		private void InitializeDomainFragments( )
		{

			DomainsFragmentCollection.Clear( );
			foreach( var domain in DomainsCollection )
			{
				// A missing key yields a default pair whose Value is null, so that domain gets a
				// non-forced row based on DefaultName. For example, a fragment with a name only
				// for domain 2 gives domain 2 a forced row and every other domain a row reading
				// Auto.
				var localizedfragment = SelectedFragment.LocalizedNames.Where( f => f.Key == domain.Id ).FirstOrDefault( );
				if( localizedfragment.Value != null )
				{
					DomainsFragmentCollection.Add( new DomainFragmentVM( domain, localizedfragment.Value ) );
				}
				else
				{
					DomainsFragmentCollection.Add( new DomainFragmentVM( domain, SelectedFragment.DefaultName, false ) );
				}
			}
		}

		/// <summary>
		/// This view model does not load a single entity by id, so any call throws.
		/// </summary>
		public override void GetEntity( int id )
		{
			throw new NotSupportedException( );
		}
		#endregion
	}

}
