/*
 * Holds an editable, sorted list of context elements and tracks whether it has changed. The list's
 * change handler marks the view model dirty. When a sport, discipline or universe element is
 * added, the handler also starts an asynchronous service lookup. The lookup callback, on the
 * dispatcher, removes an element of type None and inserts the returned element at the front, with
 * the handler detached so the insert starts no second lookup. Reset rebuilds the list from a
 * Context with the handler detached, so loading does not go through the handler.
 * AllowedContextTypes can restrict which types may be added.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Threading;
using System.Linq;
using System.ServiceModel;

using com.dranelio.toolkit.wpf.exception;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.helper;
using com.dranelio.toolkit.wpf;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;

using GalaSoft.MvvmLight.Command;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.url.v6;
using com.dranelio.enums;

namespace com.dranelio.oxygen.viewmodel.tools
{
  public class ContextViewModel : BaseOxygenViewModel
  {
    [GalaSoft.MvvmLight.Ioc.PreferredConstructor]
    public ContextViewModel()
      : base()
    {
      // these initializations must be done here and not in field directly
      ContextCollection = new SortedObservableCollection<IOxygenAdminContextElement>();
      // The handler is attached once here; Reset and the lookup callback only detach it for a
      // while and then attach it again.
      ContextCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(ContextCollection_CollectionChanged);
      InitializeCommands();
    }

    /// <summary>
    /// The default constructor runs first and creates the list and commands, and then the given
    /// context is loaded into that list.
    /// </summary>
    public ContextViewModel(Context Context)
      : this()
    {
      Reset(Context);
    }

    void ContextCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Any add, remove, insert or reset marks the context dirty; the insert done when a lookup
      // returns bypasses this handler and marks it dirty itself.
      IsDirty = true;
      if (e.Action == NotifyCollectionChangedAction.Add)
      {
        // Only the first new item is examined, which covers the single-item Add that this list
        // raises.
        IOxygenAdminContextElement added = (IOxygenAdminContextElement)e.NewItems[0];
        // Only these three types start a server lookup; adding any other type only marks the view
        // model dirty.
        if (added.Type == TypeNu.Sport || added.Type == TypeNu.Discipline || added.Type == TypeNu.Universe)
        {
          GetSportByTypeNuParameters param = new GetSportByTypeNuParameters(added.Type, added.Id);

          // Each lookup gets a fresh id, which overwrites the id of the previous lookup and is
          // passed as the task id of the call.
          _currentTaskId = Guid.NewGuid();
          OxygenContextServiceClient client = OxygenClientHelper<OxygenContextServiceClient>.GetClient();
          // The client is passed as the async state so that the callback can end this call and
          // close the same client.
          client.BeginGetSportByTypeNu(param, _currentTaskId, OnEndGetSportByTypeNu, client);
        }
      }
    }

    public SortedObservableCollection<IOxygenAdminContextElement> ContextCollection
    {
      get;
      private set;
    }

    public const string SelectedContextElementPropertyName = "SelectedContextElement";
    private IOxygenAdminContextElement _selectedContextElement = null;
    public IOxygenAdminContextElement SelectedContextElement
    {
      get
      {
        return _selectedContextElement;
      }
      set
      {
        if (_selectedContextElement == value) return;
        _selectedContextElement = value;
        RaisePropertyChanged(SelectedContextElementPropertyName, true);
      }
    }

    public const string MinHeightPropertyName = "MinHeight";
    private double _minHeight = 100;
    public double MinHeight
    {
      get
      {
        return _minHeight;
      }
      set
      {
        if (_minHeight == value) return;
        _minHeight = value;
        RaisePropertyChanged(MinHeightPropertyName, true);
      }
    }

    public const string IsEnabledPropertyName = "IsEnabled";
    private bool _isEnabled = true;
    public bool IsEnabled
    {
      get
      {
        return _isEnabled;
      }
      set
      {
        if (_isEnabled == value) return;
        _isEnabled = value;
        RaisePropertyChanged(IsEnabledPropertyName, true);
      }
    }

    /// <summary>
    /// True as soon as AllowedContextTypes is assigned; a null list means no restriction is
    /// applied.
    /// </summary>
    public bool MustCheckTypes
    {
      get
      {
        return AllowedContextTypes != null;
      }
    }

    public List<TypeNu> AllowedContextTypes
    {
      get;
      set;
    }

    public RelayCommand DeleteContextElementCommand
    {
      get;
      private set;
    }

    protected override void InitializeCommands()
    {
      this.DeleteContextElementCommand = new RelayCommand(DeleteContextElement);
    }

    /// <summary>
    /// Example: with AllowedContextTypes = [Sport], CanAddType(Discipline) returns false; with a
    /// null list every type returns true; an empty list rejects every type.
    /// </summary>
    public bool CanAddType(TypeNu t)
    {
      bool result = true;
      if (MustCheckTypes)
        result = AllowedContextTypes.Contains(t);
      return result;
    }

    /// <summary>
    /// A null context leaves the current list untouched.
    /// </summary>
    internal void Reset(Context context)
    {
      try
      {
        if (context != null)
        {
          // Detached so that Clear and each Add neither set IsDirty nor start lookups while the
          // saved context is loaded.
          this.ContextCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(ContextCollection_CollectionChanged);
          this.ContextCollection.Clear();
          foreach (IContextReference entity in context)
          {
            // Entries that already implement the element interface are added as they are; any
            // other entry is wrapped in a new element.
            IOxygenAdminContextElement element = entity as IOxygenAdminContextElement;
            if (element == null)
            {
              // An Id of -1 gives an OxygenAdminContextElementPlus that carries only the type; any
              // other id copies the type, id and name.
              if (entity.Id == -1)
                element = new OxygenAdminContextElementPlus(entity.Type);
              else
                element = new OxygenAdminContextElement { Type = entity.Type, Id = entity.Id, Name = entity.Name };
            }
            this.ContextCollection.Add(element);
          }
          ContextCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(ContextCollection_CollectionChanged);
        }
      }
      catch (Exception ex)
      {
        // The failure is not rethrown; its message is shown in a message box at idle priority on
        // the dispatcher.
        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, 
          new Action(() => MsgBoxService.ShowError(ex.Message)));
      }
    }

    private void DeleteContextElement()
    {
      // Does nothing when nothing is selected. Removing an element raises the change handler,
      // which marks the view model dirty.
      if (_selectedContextElement != null)
        this.ContextCollection.Remove(this.SelectedContextElement);
    }

    /// <summary>
    /// Runs on the async callback thread, so every change to the collection is posted to the
    /// dispatcher.
    /// </summary>
    private void OnEndGetSportByTypeNu(IAsyncResult asyncResult)
    {
      OxygenContextServiceClient client = null;
      try
      {
        client = (OxygenContextServiceClient)asyncResult.AsyncState;
        AsyncWcfResult<IOxygenAdminContextElement> result = client.EndGetSportByTypeNu(asyncResult);
        if (result.Error != null)
        {
          // The service fault is wrapped and thrown into the catch below, which raises it again as
          // a GuiException on the UI thread.
          throw new BusinessException(new FaultException<ExceptionFault>(result.Error));
        }
        if (result.Result != null)
        {
          _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
          new Action(() =>
            {
              // Removes the first element whose type is None, if there is one, before the found
              // element is inserted.
              ContextViewModel.ContextRemoveEntity(ContextCollection, TypeNu.None);

              // insert the found sport object to context collection; the handler is detached so the
              // insert does not start another lookup, and the context is marked dirty here instead
              ContextCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(ContextCollection_CollectionChanged);
              try
              {
                ContextCollection.Insert(0, result.Result);
              }
              finally
              {
                // Done in finally so the handler is attached again even if the insert throws.
                ContextCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(ContextCollection_CollectionChanged);
              }
              IsDirty = true;
            }
           ));
        }
      }
      catch (Exception ex)
      {
        // The exception is passed as an argument and thrown again on the dispatcher, so it
        // surfaces on the UI thread and not on the callback thread.
        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
          new Action<Exception>((error) => { throw new GuiException(error); }), ex);
      }
      finally
      {
        Log.Info("End DropContextElement");
        // Runs on every path, including failures, so the client of this call is closed once its
        // result is handled.
        OxygenClientHelper<OxygenContextServiceClient>.CloseClient(client);
      }
    }

    /// <summary>
    /// Removes only the first element of the given type, and does nothing when there is no match.
    /// </summary>
    internal static void ContextRemoveEntity(IList<IOxygenAdminContextElement> ContextCollection, TypeNu typeToRemove)
    {
      IOxygenAdminContextElement itemToRemove = ContextCollection.FirstOrDefault(c => c.Type == typeToRemove);
      if (itemToRemove != null)
      {
        ContextCollection.Remove(itemToRemove);
      }
    }

  }
}
