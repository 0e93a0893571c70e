/*
 * Base class for the Oxygen admin view models. It fixes a UI dispatcher at construction, sends
 * every asynchronous WCF result, loading adorner and error back through that dispatcher, and
 * tracks unsaved changes. Fill methods start a request under a fresh _currentTaskId and pass the
 * service client as async state to a virtual callback that derived classes override. Fetch methods
 * instead wrap the client, timing and success or error handlers in a FetchState object: FetchStart
 * launches it, and OnEndFetch completes it and closes the client. Any property raised through the
 * one-argument RaisePropertyChanged sets IsDirty.
 */
using com.dranelio.toolkit.wpf.exception;

using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;

using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.message;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.tools.helper;


namespace com.dranelio.oxygen.viewmodel
{
    public abstract class BaseOxygenViewModel : ViewModelBase
    {

        /// <summary>
        /// Drag-and-drop and clipboard formats, registered by name through
        /// DataFormats.GetDataFormat and shared by every view model through these static fields.
        /// </summary>
        public static DataFormat FormatOxygenAdminContextElement = DataFormats.GetDataFormat("OxygenAdminContextElement");
        public static DataFormat FormatOxygenAdminTemplate = DataFormats.GetDataFormat("OxygenAdminTemplate");
        public static DataFormat FormatOxygenAdminDomain = DataFormats.GetDataFormat("OxygenAdminDomain");
        public static DataFormat FormatOxygenAdminProperty = DataFormats.GetDataFormat("OxygenAdminProperty");
        public static DataFormat FormatOxygenAdminPropertyDefinition = DataFormats.GetDataFormat("OxygenAdminPropertyDefinition");
        public static DataFormat FormatOxygenAdminPage = DataFormats.GetDataFormat("OxygenAdminPage");
        public static DataFormat FormatOxygenAdminZone = DataFormats.GetDataFormat("OxygenAdminZone");
        /// <summary>
        /// Maps five OxygenDataType values to their formats. The zone and context element formats
        /// are not in it, so the indexer throws KeyNotFoundException for those types and for any
        /// other unmapped type.
        /// </summary>
        public static Dictionary<OxygenDataType, DataFormat> OxygenDataFormats = new Dictionary<OxygenDataType, DataFormat>
                                                                           {
                                                                                   { OxygenDataType.Domain, FormatOxygenAdminDomain},
                                                                             { OxygenDataType.Template, FormatOxygenAdminTemplate},
                                                                                   { OxygenDataType.PropertyDefinition, FormatOxygenAdminPropertyDefinition },
                                                                                   { OxygenDataType.Property, FormatOxygenAdminProperty },
                                                                                   { OxygenDataType.Page, FormatOxygenAdminPage },
                                                                           };

        /// <summary>
        /// Id of the latest request started by a Fill method or by derived code. Each new request
        /// overwrites it, so a callback can compare a result's TaskId with it and drop replies to
        /// older requests.
        /// </summary>
        protected Guid _currentTaskId;
        /// <summary>
        /// Dispatcher that every queued UI action, adorner change and rethrown exception goes
        /// through; it is set once in the constructor.
        /// </summary>
        protected readonly Dispatcher _dispatcher;
        public const string IsOpenMenuVisiblePropertyName = "IsOpenMenuVisible";


        /// <summary>
        /// _isopenMenuVisible backbone property
        /// </summary>
        private bool _isopenMenuVisible;

        /// <summary>
        /// IsOpenMenuVisible backbone property
        /// </summary>
        public bool IsOpenMenuVisible
        {
            get
            {
                return _isopenMenuVisible;
            }
            set
            {
                if (_isopenMenuVisible == value)
                {
                    return;
                }
                _isopenMenuVisible = value;
                // This uses the one-argument RaisePropertyChanged, so opening or closing the menu
                // also sets IsDirty to true.
                RaisePropertyChanged(IsOpenMenuVisiblePropertyName);
            }
        }


        /// <summary>
        /// _isDirty backbone property
        /// </summary>
        private bool _isDirty;

        /// <summary>
        /// IsDirty backbone property
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
            set
            {
                if (value != _isDirty)
                {
                    _isDirty = value;
                    // Passes true so that raising IsDirty does not set IsDirty again; the name
                    // check in RaisePropertyChanged would also stop that loop.
                    RaisePropertyChanged("IsDirty", true);
                }
            }
        }

        /// <summary>
        /// Prefers the application's dispatcher, so work queued by a view model built on another
        /// thread still runs on the UI thread. Without a WPF Application, the constructing thread's
        /// dispatcher is used.
        /// </summary>
        public BaseOxygenViewModel()
        {
            if (Application.Current != null)
            {
                _dispatcher = Application.Current.Dispatcher;
            }
            else
            {
                _dispatcher = Dispatcher.CurrentDispatcher;
            }
            // This is a virtual call from the constructor, so a derived override runs before the
            // derived constructor body and must not rely on state that body sets up.
            InitializeCommands();
        }

        protected virtual void InitializeCommands()
        {
            
        }

        #region Domains
        /// <summary>
        /// Call the Server to ask all the domains defined
        /// </summary>
        /// <remarks>
        /// When the result will be get <see cref="OnOxygenDomainListInitialized"/> will be called 
        /// </remarks>
        /// <exception cref="BusinessException">When a server side exception occur</exception>
        protected void FillDomains()
        {
            Log.Info("BaseOxygenViewModel - Begin FillDomains");
            try
            {
                // A new id on each call means a reply to any earlier request no longer matches
                // _currentTaskId.
                _currentTaskId = Guid.NewGuid();
                var client = OxygenClientHelper<OxygenDomainServiceClient>.GetClient();

                // The client is passed as async state so the override of
                // OnOxygenDomainListInitialized can end the call on it and close it.
                client.BeginGetOxygenListEntity(_currentTaskId, OnOxygenDomainListInitialized, client);
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown on the dispatcher so they surface through the UI
                // thread's exception handling instead of being lost on this thread. The exception
                // goes as the ExceptionFault argument.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                        new Action<ExceptionFault>(error => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), new ExceptionFault(ex));
            }
        }

        /// <summary>
        /// Runs when the domain list request completes; the base does nothing, and overrides must
        /// send UI work through _dispatcher.
        /// </summary>
        protected virtual void OnOxygenDomainListInitialized(IAsyncResult asyncResult)
        {
            
        }
        #endregion


        #region External Zone
        /// <summary>
        /// Call the Server to ask all the ExternalZone defined
        /// </summary>
        /// <remarks>
        /// When the result will be get <see cref="OnExternalZonesInitialized"/> will be called 
        /// </remarks>
        /// <exception cref="BusinessException">When a server side exception occur</exception>
        protected void FillZonesExternal()
        {
            Log.Info("BaseOxygenViewModel - Begin GetZones");
            try
            {
                _currentTaskId = Guid.NewGuid();
                var client = OxygenClientHelper<ExternalZoneServiceClient>.GetClient();
                // Shares _currentTaskId with the other Fill methods, so starting another request
                // before this one answers makes this reply stale for callbacks that check the id.
                client.BeginGetZones(null, _currentTaskId, OnExternalZonesInitialized, client);

                // The loading adorner is shown only after the request is issued, and only if a
                // view is registered for this view model; nothing here hides it again.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,(Action) delegate
                {
                    if (WindowManager.GetView(this) != null)
                    {
                        WindowManager.GetView(this).ShowLoadingAdorner();
                    }
                });
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                        new Action<ExceptionFault>(error => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), new ExceptionFault(ex));
            }
        }

        protected virtual void OnExternalZonesInitialized(IAsyncResult asyncResult)
        {
            
        }
        #endregion


        #region External Shared Zone
        /// <summary>
        /// Call the Server to ask all the shared zone properties defined
        /// </summary>
        /// <remarks>
        /// When the result will be get <see cref="OnExternalSharedZonePropertiesInitialized"/> will be called 
        /// </remarks>
        /// <exception cref="BusinessException">When a server side exception occur</exception>
        protected void FillExternalSharedZoneProperties()
        {
            Log.Info("BaseOxygenViewModel - Begin GetSharedZoneProperties");
            try
            {
                _currentTaskId = Guid.NewGuid();
                var client = OxygenClientHelper<ExternalZoneServiceClient>.GetClient();
                // Same pattern as FillZonesExternal but without a loading adorner; the reply goes
                // to OnExternalSharedZonePropertiesInitialized with the client as async state.
                client.BeginGetSharedZoneProperties(null, _currentTaskId, OnExternalSharedZonePropertiesInitialized, client);
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                        new Action<ExceptionFault>(error => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), new ExceptionFault(ex));
            }
        }

        protected virtual void OnExternalSharedZonePropertiesInitialized(IAsyncResult asyncResult)
        {
            
        }
        #endregion



        #region Fetch “fragments”

        /// <summary>
        /// Binds the page service client to the technical fragment calls; the FetchState base
        /// supplies Client, Name, timing and the success and error handlers.
        /// </summary>
        private class FetchFragmentsState : FetchState<OxygenPageServiceClient, List<OxygenPageTechnicalFragment>>
        {
            public FetchFragmentsState(Action<List<OxygenPageTechnicalFragment>> onSuccess, Action<ExceptionFault> onError = null) : base("FetchFragments", onSuccess, onError) {}

            public override void Fetch(Guid taskId, AsyncCallback callback)
            {
                // Passes the state itself, not the client, as async state, so OnEndFetch can
                // recover the handlers, client and timer from one object.
                this.Client.BeginGetTechnicalFragments(null, taskId, callback, this);
            }

            public override AsyncWcfResult<List<OxygenPageTechnicalFragment>> GetResults(IAsyncResult asyncResult)
            {
                return this.Client.EndGetTechnicalFragments(asyncResult);
            }
        }

        /// <summary>
        /// Returns the task id sent with the request. onSuccess and onError run on the UI thread
        /// through the dispatcher, and onError may be left null.
        /// </summary>
        protected Guid FetchFragments(Action<List<OxygenPageTechnicalFragment>> onSuccess, Action<ExceptionFault> onError = null)
        {
            var state = new FetchFragmentsState(onSuccess, onError);
            return FetchStart<FetchFragmentsState, OxygenPageServiceClient, List<OxygenPageTechnicalFragment>>(state);
        }

        #endregion

        #region Fetch “Patterns”

        /// <summary>
        /// Same shape as FetchFragmentsState, for page metadata patterns;
        /// BeginGetAllPageMetadataPattern takes no leading argument before the task id.
        /// </summary>
        private class FetchPatternsState : FetchState<OxygenPageMetadataPatternServiceClient, ObservableCollection<PageMetadataPattern>>
        {
            public FetchPatternsState(Action<ObservableCollection<PageMetadataPattern>> onSuccess, Action<ExceptionFault> onError = null) : base("FetchPatterns", onSuccess, onError) { }

            public override void Fetch(Guid taskId, AsyncCallback callback)
            {
                this.Client.BeginGetAllPageMetadataPattern(taskId, callback, this);
            }

            public override AsyncWcfResult<ObservableCollection<PageMetadataPattern>> GetResults(IAsyncResult asyncResult)
            {
                return this.Client.EndGetAllPageMetadataPattern(asyncResult);
            }
        }

        protected Guid FetchPatterns(Action<ObservableCollection<PageMetadataPattern>> onSuccess, Action<ExceptionFault> onError = null)
        {
            var state = new FetchPatternsState(onSuccess, onError);
            return FetchStart<FetchPatternsState, OxygenPageMetadataPatternServiceClient, ObservableCollection<PageMetadataPattern>>(state);
        }

        #endregion

        #region Fetch logic

        /// <summary>
        /// Generic over the state, client and result types because the state's base type needs all
        /// three. C# does not infer U and V from a constraint, so callers name all three
        /// explicitly.
        /// </summary>
        private Guid FetchStart<T, U, V>(T state)
            where T : FetchState<U, V>
            where U : class, ISecuredClient, new()
        {
            // Uses a local id rather than _currentTaskId, so a fetch never makes a Fill reply look
            // stale and each fetch keeps its own id.
            var taskId = Guid.NewGuid();
            try
            {
                Log.Info("[START] {0}", state.Name);
                // Start is paired with the Stop call in OnEndFetch, whose value is logged as the
                // elapsed milliseconds.
                state.Start();
                state.Fetch(taskId, this.OnEndFetch<T, U, V>);
            }
            catch (System.Exception ex)
            {
                // A failure while starting is shown as a GuiException on the UI thread, and the id
                // is still returned to the caller.
                this.DispatchGuiException(ex);
            }

            return taskId;
        }

        private void OnEndFetch<T, U, V>(IAsyncResult asyncResult)
            where T : FetchState<U, V>
            where U : class, ISecuredClient, new()
        {
            // The async state is the FetchState that Fetch passed in, which is why this cast
            // matches the T used to build the callback.
            T state = (T)asyncResult.AsyncState;

            try
            {
                var result = state.GetResults(asyncResult);
                if (result.Error != null)
                {
                    // A server error is both rethrown on the UI thread and handed to OnError. Both
                    // are queued at the same priority, and the exception is queued first.
                    this.DispatchBusinessException(result.Error);
                    if (state.OnError != null)
                    {
                        this.DispatchAction(state.OnError, result.Error);
                    }
                }
                else if (result.Result != null && state.OnSuccess != null)
                {
                    // Success is reported only for a non-null result; a reply with neither an
                    // error nor a result calls no handler.
                    this.DispatchAction(state.OnSuccess, result.Result);
                }
            }
            catch (System.Exception ex)
            {
                this.DispatchGuiException(ex);
            }
            finally
            {
                // Runs whatever happened above, so the client is closed and the time logged even
                // when GetResults throws.
                this.CloseServiceClient(state.Client);
                long timeTaken = state.Stop();
                Log.Info("[END] {0} - TimeTaken {1}ms", state.Name, timeTaken);
            }
        }
        
        #endregion


        ///<summary>
        /// Raises the PropertyChanged event and marks the view model as dirty, unless mustKeepIsDirtyValue is true or the property is IsDirty.
        ///</summary>
        /// <param name="propertyName">
        /// The name of the property that changed.
        /// </param>
        /// <param name="mustKeepIsDirtyValue">
        /// True to leave IsDirty unchanged.
        /// </param>
        protected void RaisePropertyChanged(string propertyName, bool mustKeepIsDirtyValue)
        {
            base.RaisePropertyChanged(propertyName);
            // Example: RaisePropertyChanged("Name") raises Name and then sets IsDirty to true. The
            // IsDirty setter raises with true, which ends the chain. The name check also stops a
            // plain RaisePropertyChanged("IsDirty") from looping.
            if (!mustKeepIsDirtyValue && !String.Equals(propertyName, "IsDirty"))
            {
                IsDirty = true;
            }
        }
        ///<summary>
        /// Raises the PropertyChanged event and marks the view model as dirty.
        ///</summary>
        /// <param name="propertyName">
        /// The name of the property that changed.
        /// </param>
        public override void RaisePropertyChanged(string propertyName)
        {
            // Every one-argument call, from this class or from derived setters, marks the model
            // dirty; a property that must not do so needs the two-argument form with true.
            RaisePropertyChanged(propertyName, false);
        }
        /// <summary>
        /// Call the <see cref="WindowBase.ShowLoadingAdorner"/> Method 
        /// </summary>
        protected void ShowLoadingAdorner()
        {
            // The work is queued on the dispatcher, so this can be called from a service callback
            // thread; the view is looked up only when the queued work runs.
            _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,(Action) delegate
            {
                if (WindowManager.GetView(this) != null)
                {
                    WindowManager.GetView(this).ShowLoadingAdorner();
                }
            });
        }

        /// <summary>
        /// Call the <see cref="WindowBase.HideAdorner"/> Method 
        /// </summary>
        protected void HideAdorner()
        {
            _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)delegate
            {
                // As in ShowLoadingAdorner, nothing happens when no view is registered for this
                // view model.
                if (WindowManager.GetView(this) != null)
                {
                    WindowManager.GetView(this).HideAdorner();
                }
            });
        }

        /// <summary>
        /// Raise an action in the ui thread
        /// </summary>
        protected void DispatchAction<T>(Action<T> action, T data)
        {
            // The action runs later on the UI thread at ApplicationIdle priority, after this
            // method has already returned.
            _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                        action, data);
        }

        /// <summary>
        /// Raise <see cref="GuiException"/> in the ui thread
        /// </summary>
        protected void DispatchGuiException(Exception e)
        {
            // Throwing inside the queued delegate makes the GuiException, which wraps the original
            // exception, appear on the UI thread.
            _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                    new Action<Exception>(error => { throw new GuiException(error); }), e);
        }

        /// <summary>
        /// Raise <see cref="BusinessException"/> in the ui thread
        /// </summary>
        protected void DispatchBusinessException(ExceptionFault e)
        {
            // Wraps the server error in a FaultException inside a BusinessException, the same form
            // the Fill methods use for their setup errors.
            _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                    new Action<ExceptionFault>(error => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), e);
        }
        protected T GetServiceClient<T>()
            where T : class, ISecuredClient, new()
        {
            // A client taken here is released through CloseServiceClient, as OnEndFetch does for
            // fetch clients.
            return OxygenClientHelper<T>.GetClient();
        }

        protected void CloseServiceClient<T>(T client)
           where T : class, ISecuredClient, new()
        {
            OxygenClientHelper<T>.CloseClient(client);
        }
    }
}
