/*
 * Lets a WPF items control accept dragged property definitions as well as the item types the base
 * advisor allows. A dropped definition is first checked against the list for duplicates, then
 * wrapped in a view model. When it is dropped, a WCF service call is started to load the full
 * definition, and the base class inserts the item. The service result replaces the item's
 * definition later on the UI dispatcher. Failures are re-thrown on the dispatcher at idle priority
 * as business or GUI exceptions, and the service client is closed once the callback ends.
 */
namespace com.dranelio.oxygen.tools.dragdrop
{
    using com.dranelio.oxygen.admin;
    using com.dranelio.oxygen.tools.helper;
    using com.dranelio.oxygen.viewmodel.tools;
    using com.dranelio.toolkit.wpf.dragdrop;
    using com.dranelio.toolkit.wpf.exception;
    using com.dranelio.wcf.oxygen.admin;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;

    public class PropDefDropTargetAdvisor : DefaultDropTargetAdvisor
    {
        public override bool IsDropDataTypeAllowed(Type collectionType, Type draggedType)
        {
            bool result = base.IsDropDataTypeAllowed(collectionType, draggedType);

            if (!result)
            {
                // The match is on the exact dragged type, so only a raw
                // OxygenAdminPropertyDefinition is allowed beyond what the base advisor permits.
                result = draggedType == typeof(OxygenAdminPropertyDefinition);
            }

            return result;
        }

        public override bool IsValidDataObject(object obj)
        {
            OxygenAdminPropertyDefinition propdef = obj as OxygenAdminPropertyDefinition;

            if (propdef != null)
            {
                // Rejects a definition whose Id is already in the list. The cast requires
                // TargetUI.ItemsSource to be an ObservableCollection of
                // PropertyDefinitionItemViewModel, and any other source throws. An empty list
                // accepts the item.
                return ((ObservableCollection<PropertyDefinitionItemViewModel>)TargetUI.ItemsSource).All((PropertyDefinitionItemViewModel p) => { return p.PropDef.Id != propdef.Id; });
            }

            return true;
        }

        public override object GetValidDataObject(object obj)
        {
            OxygenAdminPropertyDefinition propdef = obj as OxygenAdminPropertyDefinition;

            if (propdef != null)
            {
                // Wraps the raw definition so that the item the target receives has the same type
                // as its existing entries.
                PropertyDefinitionItemViewModel item = new PropertyDefinitionItemViewModel(propdef, true);
                return item;
            }

            return obj;
        }

        public override void OnDropItem(FrameworkElement source, ItemsControl target, object obj, int index, DragEventArgs e)
        {
            PropertyDefinitionItemViewModel vm = obj as PropertyDefinitionItemViewModel;

            if (vm != null)
            {
                // Only starts the fetch and returns at once, so the base insert runs before the
                // full definition arrives. Objects that are not PropertyDefinitionItemViewModel
                // are never inserted.
                this.RetrievePropertyDefinitionValues(vm);
                base.OnDropItem(source, target, obj, index, e);
            }
        }

        private void RetrievePropertyDefinitionValues(PropertyDefinitionItemViewModel vmEntity)
        {
            com.dranelio.wcf.oxygen.admin.clients.OxygenPropertyDefinitionServiceClient pdServiceClient = null;

            try
            {
                GetEntityParameters entParam = new GetEntityParameters(vmEntity.PropDef.Id, false);
                pdServiceClient = OxygenClientHelper<com.dranelio.wcf.oxygen.admin.clients.OxygenPropertyDefinitionServiceClient>.GetClient();

#pragma warning disable 4014
                // The state array carries the client at index 0 and the view model at index 1, and
                // the callback reads both back by position, so their order must stay the same.
                pdServiceClient.
                    BeginGetOxygenEntity(entParam, Guid.NewGuid(), asyncResult =>
                        {
                            com.dranelio.wcf.oxygen.admin.clients.OxygenPropertyDefinitionServiceClient client = null;
                            
                            try
                            {
                                // The callback takes the client from the async state rather than
                                // from the outer variable; it is assigned inside the try so that
                                // finally can close it.
                                client = (com.dranelio.wcf.oxygen.admin.clients.OxygenPropertyDefinitionServiceClient)((object[])asyncResult.AsyncState)[0];
                                var webResult = client.EndGetOxygenEntity(asyncResult);

                                if (webResult.Error != null)
                                {
                                    // Server-side faults are queued to the UI thread at
                                    // ApplicationIdle and thrown there, because an exception
                                    // thrown on the callback's thread would not reach the UI's
                                    // handling.
                                    OxygenApplication.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action<com.dranelio.asynchronous.wcf.ExceptionFault>)(error =>
                                    {
                                        throw new com.dranelio.toolkit.wpf.exception.BusinessException(new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(error));
                                    }), webResult.Error);
                                }
                                else
                                {
                                    // PropDef is set through the dispatcher so the bound view
                                    // model changes on the UI thread; a null result leaves the
                                    // placeholder definition in place.
                                    OxygenApplication.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                                        (Action)delegate
                                            {
                                                if (webResult.Result != null)
                                                {
                                                    // we saved the pdVm within customstate ...
                                                    PropertyDefinitionItemViewModel ViewModelPropDef = (PropertyDefinitionItemViewModel)((object[])asyncResult.AsyncState)[1];
                                                    if (ViewModelPropDef != null)
                                                    {
                                                        ViewModelPropDef.PropDef = webResult.Result;
                                                    }
                                                }
                                            });
                                }
                            }
                            catch (Exception e)
                            {
                                // Failures in EndGetOxygenEntity or in the casts are reported on
                                // the UI thread as GuiException, not BusinessException.
                                OxygenApplication.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action<Exception>)(error =>
                                {
                                    throw new com.dranelio.toolkit.wpf.exception.GuiException(error);
                                }), e);
                            }
                            finally
                            {
                                com.dranelio.logging.Log.Info("End UpdateDefaultValue");
                                // Runs on every path of the callback; client is still null if the
                                // state cast failed.
                                OxygenClientHelper<com.dranelio.wcf.oxygen.admin.clients.OxygenPropertyDefinitionServiceClient>.CloseClient(client);
                            }
                        }, new object[] { pdServiceClient, vmEntity });
#pragma warning restore 4014
            }
            catch (Exception ex)
            {
                // Failures before the call is sent, such as building the parameters or getting a
                // client, are wrapped in an ExceptionFault so that the UI shows them like a server
                // fault.
                OxygenApplication.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action<com.dranelio.asynchronous.wcf.ExceptionFault>)(error =>
                {
                    throw new com.dranelio.toolkit.wpf.exception.BusinessException(new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(error));
                }), new com.dranelio.asynchronous.wcf.ExceptionFault(ex));
            }
        }
    }
}
