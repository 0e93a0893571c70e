/*
 * Loads external zones from a service, sorts them into one list per provider plus a combined list,
 * and keeps a bookmark list built from saved zone keys. The constructor creates the collections
 * and commands, then calls FillZonesExternal. OnExternalZonesInitialized ends the GetZones call,
 * fills the lists on the dispatcher and matches the pending bookmark keys. InitializeBookmarks
 * runs after the zone lists are filled and also after keys are loaded from XML. Refresh shows a
 * loading adorner, clears the zone lists and reloads them; the callback hides the adorner.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.toolkit;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.oxygen.view.tools;

using GalaSoft.MvvmLight.Command;
using com.dranelio.oxygen.tools;

namespace com.dranelio.oxygen.viewmodel.tools
{
  public class ExternalZoneListViewModel : BaseOxygenViewModel
  {
    /// <summary>
    /// Bookmark keys read from XML that are still waiting for a matching zone; an entry is set to
    /// null once its zone has been found.
    /// </summary>
    private ExternalZoneKey[] ZonesBookmarksKey;

    public ExternalZoneListViewModel()
      : base()
    {
      // Creates the collections before FillZonesExternal, so the load callback has lists to fill.
      InitializeCommands();
      FillZonesExternal();
    }

    public ObservableCollection<ExternalZone> ZonesTwilightList
    {
      get;
      private set;
    }

    public ObservableCollection<ExternalZone> ZonesEtsList
    {
      get;
      private set;
    }

    public ObservableCollection<ExternalZone> ZonesGraphqlList
    {
      get;
      private set;
    }

    public ObservableCollection<ExternalZone> ZonesAllList
    {
      get;
      private set;
    }

    public ObservableCollection<ExternalZone> ZonesBookmarks
    {
      get;
      private set;
    }

    protected override void InitializeCommands()
    {
      // Necessary for designer
      ZonesTwilightList = new ObservableCollection<ExternalZone>();
      ZonesEtsList = new ObservableCollection<ExternalZone>();
      ZonesGraphqlList = new ObservableCollection<ExternalZone>();
      ZonesAllList = new ObservableCollection<ExternalZone>();
      ZonesBookmarks = new ObservableCollection<ExternalZone>();

      base.InitializeCommands();

      // These commands are static, so each new instance replaces them and binds them to its own
      // methods.
      ExternalZoneListViewModel.RemoveZoneCommand = new RelayCommand<object>(RemoveZone);
      ExternalZoneListViewModel.RefreshCommand = new RelayCommand(Refresh);
    }

    public static ICommand RemoveZoneCommand { get; private set; }
    public static ICommand RefreshCommand { get; private set; }

    /// <summary>
    /// Runs on the async callback thread, so list updates and errors are posted to the dispatcher.
    /// </summary>
    protected override void OnExternalZonesInitialized(IAsyncResult asyncResult)
    {
      ExternalZoneServiceClient client = null;
      try
      {
        client = (ExternalZoneServiceClient)asyncResult.AsyncState;
        AsyncWcfResult<ExternalZone[]> result = client.EndGetZones(asyncResult);
        if (result.Error != null)
        {
          // The fault is thrown as a BusinessException on the UI thread, and the lists are left
          // unchanged.
          _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                      new Action<ExceptionFault>((error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
        }
        else
        {
          _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
            new Action(() =>
            {
              // Fill up
              foreach (ExternalZone entity in result.Result)
              {
                // A zone from any other provider goes only into ZonesAllList.
                if (entity.Key.Provider == ZoneProvider.Twilight)
                  ZonesTwilightList.Add(entity);
                else if (entity.Key.Provider == ZoneProvider.Ets)
                  ZonesEtsList.Add(entity);
                else if (entity.Key.Provider == ZoneProvider.Graphql)
                  ZonesGraphqlList.Add(entity);

                // The combined list is deduplicated by key, so a zone returned twice is added
                // there once, even though a provider list can hold it twice.
                if (!ZonesAllList.Any(z => z.Key.Equals(entity.Key)))
                  ZonesAllList.Add(entity);
              }

              // Runs after the fill so that the pending bookmark keys can match the zones that
              // just arrived.
              InitializeBookmarks();
            }
           ));
        }
      }
      catch (Exception ex)
      {
        _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
          new Action<Exception>((error) => { throw new GuiException(error); }), ex);
      }
      finally
      {
        // Closing the client and hiding the adorner happen on every path, including errors.
        Log.Info("ExternalZoneListViewModel - End OnExternalZonesInitialized");
        OxygenClientHelper<ExternalZoneServiceClient>.CloseClient(client);
        // Hide adorner
        _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
          new Action(() =>
          {
            (OxygenApplication.Current.MainWindow.Zones.Content as ExternalZoneListView).HideAdorner();
          }
         ));
      }
    }

    /// <summary>
    /// Searches ZonesAllList in order and, for dual zones, also checks the key of the dynamic zone;
    /// returns null when no zone matches.
    /// </summary>
    public ExternalZone GetZone(ExternalZoneKey zoneKey)
    {
      foreach (ExternalZone zoneEx in ZonesAllList)
      {
        if (zoneEx.Key.Equals(zoneKey))
          return zoneEx;

        // Regarde si c'est une dualzone
        ExternalDualZone zoneDual = zoneEx as ExternalDualZone;
        if (zoneDual != null)
        {
          if (zoneDual.DynamicZone.Key.Equals(zoneKey))
            return zoneDual.DynamicZone;
        }
      }

      return null;
    }

    protected virtual void Refresh()
    {
      // show adorner
      _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
          new Action(() =>
          {
            (OxygenApplication.Current.MainWindow.Zones.Content as ExternalZoneListView).ShowAdorner("Loading");
          }
         ));

      // ZonesBookmarks is not cleared, so bookmarks survive a refresh; keys already matched are
      // null and do not add their zones a second time.
      ZonesAllList.Clear();
      ZonesTwilightList.Clear();
      ZonesEtsList.Clear();
      ZonesGraphqlList.Clear();

      FillZonesExternal();
    }

    /// <summary>
    /// Example: a ZoneBookmarks element holding a ZoneBookmark with Id="5" and Provider="1" gives
    /// the key (provider 1, id 5); without a ZoneBookmarks element the key array is empty.
    /// </summary>
    internal void LoadBookmarksFromXml(XElement xml)
    {
      var zonesValues = new System.Collections.Generic.List<ExternalZoneKey>();

      XElement zones = xml.Element("ZoneBookmarks");
      if (zones != null)
      {
        foreach (XElement element in zones.Elements("ZoneBookmark"))
        {
          int zoneId = Convert.ToInt32(XmlUtils.GetAttributeValue(element, "Id"));
          int zoneProvider = Convert.ToInt32(XmlUtils.GetAttributeValue(element, "Provider"));
          zonesValues.Add(new ExternalZoneKey((ZoneProvider)zoneProvider, zoneId));
        }
      }

      // Replaces any keys loaded earlier, including keys that have not been matched yet.
      ZonesBookmarksKey = zonesValues.ToArray();

      InitializeBookmarks();
    }

    /// <summary>
    /// Static, so one lock is shared by every instance.
    /// </summary>
    private static object _lock = new object();

    /// <summary>
    /// Writes the current bookmarks in the format that LoadBookmarksFromXml reads, with the
    /// provider stored as its integer value.
    /// </summary>
    internal XElement BookmarksToXml()
    {
      XElement zones = new XElement("ZoneBookmarks");

      foreach (ExternalZone zone in ZonesBookmarks)
      {
        zones.Add(new XElement("ZoneBookmark", 
          new XAttribute("Id", zone.Key.Id),
          new XAttribute("Provider", (int)zone.Key.Provider)));
      }

      return zones;
    }

    private void InitializeBookmarks()
    {
      // Matching is done under the lock because it is reached both from the zone callback on the
      // dispatcher and from XML loading.
      lock (_lock)
      {
        for (int i = 0; i < ZonesBookmarksKey.Length; i++)
        {
          ExternalZoneKey key = ZonesBookmarksKey[i];
          if (key != null)
          {
            ExternalZone foundZone = ZonesAllList.FirstOrDefault(z => z.Key.Equals(key));
            if (foundZone != null)
            {
              // Clearing the key means a later call, after a refresh for example, will not add the
              // same zone again.
              ZonesBookmarksKey[i] = null;
              ZonesBookmarks.Add(foundZone);
            }
          }
        }
      }
    }

    #region Buttons actions
    private void RemoveZone(object o)
    {
      ListView lv = o as ListView;
      // Only the first selected item is removed from the bookmarks.
      if (lv.SelectedItems.Count > 0)
      {
        ZonesBookmarks.Remove((ExternalZone)lv.SelectedItems[0]);
      }
    }
    #endregion
  }
}
