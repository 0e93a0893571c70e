/*
 * Keeps the user's bookmarks in an observable collection, which the view shows through a
 * CollectionViewSource grouped by each entry's GroupNode value. On construction, the XML string
 * stored on the application user is parsed into BookMarkEqxEntity or BookMarkO2Entity entries, and
 * the same document is handed to ExternalZoneVM for zone bookmarks. ToXML writes both kinds back
 * into one Bookmarks element. Messenger handlers rename or remove bookmarks when domains, pages or
 * properties change elsewhere, always on the dispatcher at idle priority. BookMarkEqxEntity is the
 * bookmark type for TypeNu data and carries its group name, group status and a remove command.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.admin;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.ComponentModel;
using com.dranelio.oxygen.message;
using System.Windows.Threading;
using System.Xml.Linq;
using System.Windows.Data;
using System.Runtime.Serialization;
using com.dranelio.toolkit;
using com.dranelio.enums;

namespace com.dranelio.oxygen.viewmodel.tools
{
    /// <summary>
    /// This class contains properties that the main View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm/default.aspx
    /// </para>
    /// </summary>
    public class BookmarkToolViewModel : BaseOxygenViewModel
    {
        #region Attributes
        
        /// <summary>
        /// Wraps BookmarkCollection so that grouping and refreshes go through cvs.View, which
        /// Bookmarkview returns on each call.
        /// </summary>
        CollectionViewSource cvs;

        /// <summary>
        /// Element and attribute names read by LoadFromXml. BookMarkEqxEntity.ToXML writes the same
        /// names as literals, so a change here must be matched there for saved bookmarks to load
        /// back.
        /// </summary>
        public const string BOOKMARKSELEMENT = "Bookmarks";
        public const string BOOKMARKELEMENT = "Bookmark";
        public const string ZONEBOOKMARKSELEMENT = "ZoneBookmarks";
        public const string ZONEBOOKMARKELEMENT = "ZoneBookmark";
        public const string DATATYPEATTRIBUT = "TypeNu";
        public const string O2DATATYPEATTRIBUT = "OxygenDataType";
        public const string NAMEATTRIBUT = "Name";
        public const string IDATTRIBUT = "Id";
        public const string PROVIDERATTRIBUT = "Provider";
        /// <summary>
        /// Also used as the property path for grouping the view, so it must match the GroupNode
        /// property of the bookmark entities, not only the XML attribute.
        /// </summary>
        public const string ITEMGROUPNODDEATTRIBUT = "GroupNode";
        public const string ITEMGROUPSTATUSATTRIBUT = "GroupSatus";
        /// <summary>
        /// Group name given by CreateGroup; while any group of that name exists, CreateGroup adds
        /// no other.
        /// </summary>
        public string NEWGROUPDEFAULTNAME = "New Group";

        #endregion
        
        #region Properties
        /// <summary>
        /// Replaced only in the constructor; LoadFromXml, the message handlers and each bookmark's
        /// RemoveCommand change its contents.
        /// </summary>
        public ObservableCollection<IBookMarkEntity> BookmarkCollection { get; private set; }
        public ICollectionView Bookmarkview { get { return cvs.View; } }

        #endregion 

        #region Commands
        /// <summary>
        /// Gets the CreateGroupCommand.
        /// </summary>
        public RelayCommand CreateGroupCommand { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the BookmarkToolViewModel class.
        /// </summary>
        public BookmarkToolViewModel()
        {
            //Create a Observable collection of BookMark
            BookmarkCollection = new ObservableCollection<IBookMarkEntity>();

            //Create a collection view source of the Observable collection
            cvs = new CollectionViewSource();
            // The source is set before LoadBookmarks so that cvs.View exists when LoadFromXml
            // calls Bookmarkview.Refresh.
            cvs.Source = BookmarkCollection;
            
            //LoadBookmarks
            LoadBookmarks();

            //Register Messages
            RegisterMessages();

            //Set the groupby of the bookmark collection
            Bookmarkview.GroupDescriptions.Add(new PropertyGroupDescription(ITEMGROUPNODDEATTRIBUT));

        }

        protected override void InitializeCommands()
        {
            // No CanExecute is given, so the command stays enabled; repeated runs are stopped by
            // the name check inside CreateGroup.
            CreateGroupCommand = new RelayCommand(() => CreateGroup());
        }

        /// <summary>
        /// Groups in the view are named by each entry's GroupNode, so a group called New Group
        /// exists exactly when some bookmark has that GroupNode. Example: with no such group, one
        /// placeholder entry with GroupNode New Group and GroupStatus true is added, giving a new
        /// group; a second call finds that group and returns without adding.
        /// </summary>
        void CreateGroup()
        {
            if (Bookmarkview != null)
            {
                if (Bookmarkview.Groups != null)
                {
                    foreach (CollectionViewGroup item in Bookmarkview.Groups)
                    {
                        // Stops at the first group named New Group, so the placeholder is never
                        // added twice.
                        if (item.Name.Equals(NEWGROUPDEFAULTNAME)) { return; }
                    }
                }

                // The placeholder uses TypeNu.None and Id 1, so the rename and delete handlers,
                // which match on DOMAIN, PAGE or PROPERTY, never match it.
                IBookMarkEntity bookmark = new BookMarkEqxEntity(new com.dranelio.oxygen.admin.OxygenAdminContextElement()
                {
                    Type = com.dranelio.enums.TypeNu.None,
                    Id = 1,
                }, true, NEWGROUPDEFAULTNAME);
                BookmarkCollection.Add(bookmark);
                // Refresh rebuilds the grouping so the new group appears at once.
                Bookmarkview.Refresh();
            }
        }

        #endregion

        #region RegisterEvents

        /// <summary>
        /// Each handler queues its work on the dispatcher, so the bound collection is only changed
        /// on the dispatcher's thread. Each handler acts on the first bookmark whose Id matches and
        /// whose BookMarkDataType equals the OxygenDataType name; with no match the message is
        /// ignored.
        /// </summary>
        private void RegisterMessages()
        {
            //Register to DeleteDomain message in order to remove it from bookmarks
            Messenger.Default.Register<ModifyDomainEvent>(this, (evt) =>
            {
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    // Matching needs both the Id and the type name. For example, with a page and a
                    // domain both at Id 5, only the bookmark whose BookMarkDataType reads Domain
                    // is renamed.
                    IBookMarkEntity bookmark = BookmarkCollection.Where<IBookMarkEntity>(b => b.Id == evt.Domain.Id && b.BookMarkDataType == OxygenDataType.Domain.ToString()).FirstOrDefault();
                    if (bookmark != null)
                    {
                        bookmark.Name = evt.Domain.Name;
                        // Refresh so the view shows the new name, since a rename does not change
                        // the collection itself.
                        Bookmarkview.Refresh();
                    }
                }));
            });

            Messenger.Default.Register<ModifyPageEvent>(this, (evt) =>
            {
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    IBookMarkEntity bookmark = BookmarkCollection.Where<IBookMarkEntity>(b => b.Id == evt.Page.Id && b.BookMarkDataType == OxygenDataType.Page.ToString()).FirstOrDefault();
                    if (bookmark != null)
                    {
                        bookmark.Name = evt.Page.Name;
                        Bookmarkview.Refresh();
                    }
                }));
            });

            // Delete events carry only an Id, so the Page type name is what keeps a domain or
            // property bookmark with the same Id from being removed.
            Messenger.Default.Register<DeletePageEvent>(this, (evt) =>
            {
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    IBookMarkEntity bookmark = BookmarkCollection.Where<IBookMarkEntity>(b => b.Id == evt.Id && b.BookMarkDataType == OxygenDataType.Page.ToString()).FirstOrDefault();
                    if (bookmark != null)
                    {
                        BookmarkCollection.Remove(bookmark);
                        Bookmarkview.Refresh();
                    }
                }));
            });

            Messenger.Default.Register<ModifyPropertyEvent>(this, (evt) =>
            {
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    IBookMarkEntity bookmark = BookmarkCollection.Where<IBookMarkEntity>(b => b.Id == evt.Property.Id && b.BookMarkDataType == OxygenDataType.Property.ToString()).FirstOrDefault();
                    if (bookmark != null)
                    {
                        bookmark.Name = evt.Property.Name;
                        Bookmarkview.Refresh();
                    }
                }));
            });


            Messenger.Default.Register<DeletePropertyEvent>(this, (evt) =>
            {
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    // Only the first matching property bookmark is removed; further entries with
                    // the same Id and type stay.
                    IBookMarkEntity bookmark = BookmarkCollection.Where<IBookMarkEntity>(b => b.Id == evt.Id && b.BookMarkDataType == OxygenDataType.Property.ToString()).FirstOrDefault();
                    if (bookmark != null)
                    {
                        BookmarkCollection.Remove(bookmark);
                        Bookmarkview.Refresh();
                    }
                }));
            });
        }
        #endregion

        #region Methods
        /// <summary>
        /// Load Bookmarks from bookmark file
        /// </summary>
        public void LoadBookmarks()
        {
            // Nothing is loaded when the user's OxygenBookmarks string is empty or the user's
            // language is NotSet, which leaves the collection empty.
            OxygenApplication oxygenApplication = OxygenApplication.Current as OxygenApplication;
            if (!string.IsNullOrEmpty(oxygenApplication.AppClient.AppUser.OxygenBookmarks) && oxygenApplication.AppClient.AppUser.AdminEquinoxeUser.AppLanguage != com.dranelio.business.admin.AdminLanguage.NotSet)
            {
                // Malformed XML is reported the same way as errors in LoadFromXml.
                XElement rootElement = null;
                try
                {
                    rootElement = XElement.Parse(oxygenApplication.AppClient.AppUser.OxygenBookmarks, System.Xml.Linq.LoadOptions.None);               
                }
                catch (Exception exc)
                {
                    // The error box is queued on the dispatcher, so this method returns at once
                    // and the collection stays empty.
                    this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => {

                        MsgBoxService.ShowError(exc.Message);
                    }));
                    return;
                }
                LoadFromXml(rootElement);
            }
        }

        /// <summary>
        /// Serialize Bookmarks and Zone Bookmarks to an Xml object
        /// </summary>
        public XElement ToXML()
        {
            // One Bookmarks root holds a Bookmark child per entry, in collection order, followed
            // by whatever ExternalZoneVM.BookmarksToXml returns; LoadFromXml reads that same root
            // back.
            XElement bookmarksElement = new XElement(BOOKMARKSELEMENT);

            ///Bookmakrs Saving
            foreach (IBookMarkEntity item in BookmarkCollection)
            {
                bookmarksElement.Add(item.ToXML());
            }

            ///External Zone Bookmakrs Saving

            bookmarksElement.Add(new ViewModelLocator().ExternalZoneVM.BookmarksToXml());

            return bookmarksElement;
        }

        /// <summary>
        /// Load Bookmarks and zonebookmarks from an xml source
        /// </summary>
        public void LoadFromXml(XElement xml)
        {
            try
            {
                // The collection is cleared first, even when xml is null. If an element fails to
                // convert, the entries added before it stay, and the rest, including zone
                // bookmarks, are skipped.
                BookmarkCollection.Clear();
                if (xml != null)
                {
                    // Only direct Bookmark children are read here; the whole element is passed to
                    // ExternalZoneVM afterwards.
                    foreach (XElement element in xml.Elements(BOOKMARKELEMENT))
                    {
                        IBookMarkEntity bookMarkElement = null;
                        // The OxygenDataType attribute picks the entity type: an absent or empty
                        // value gives a BookMarkEqxEntity built from the TypeNu attribute,
                        // otherwise a BookMarkO2Entity built from that attribute. A type name that
                        // is not an enum member makes Enum.Parse throw, which ends the load in the
                        // catch below.
                        if (string.IsNullOrEmpty(com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, O2DATATYPEATTRIBUT)))
                            bookMarkElement = new BookMarkEqxEntity(com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, NAMEATTRIBUT),
                                                                               Convert.ToInt32(com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, IDATTRIBUT)),
                                                      (TypeNu)Enum.Parse(typeof(TypeNu), com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, DATATYPEATTRIBUT)),
                                                      Convert.ToBoolean(com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, ITEMGROUPSTATUSATTRIBUT)),
                                                      com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, ITEMGROUPNODDEATTRIBUT));
                        else
                            bookMarkElement = new BookMarkO2Entity(com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, NAMEATTRIBUT),
                                                               Convert.ToInt32(com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, IDATTRIBUT)),
                                      (OxygenDataType)Enum.Parse(typeof(OxygenDataType), com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, O2DATATYPEATTRIBUT)),
                                      Convert.ToBoolean(com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, ITEMGROUPSTATUSATTRIBUT)),
                                      com.dranelio.toolkit.XmlUtils.GetAttributeValue(element, ITEMGROUPNODDEATTRIBUT));

                        BookmarkCollection.Add(bookMarkElement);
                    }
                    Bookmarkview.Refresh();
                    
                    ///External Zone Bookmakrs Loading
                    new ViewModelLocator().ExternalZoneVM.LoadBookmarksFromXml(xml);

                }
            }
            catch (Exception exc)
            {
                // Any failure while loading is shown as a message box queued on the dispatcher and
                // is not rethrown.
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => {

                    MsgBoxService.ShowError(exc.Message);
                }));
            }
        }

        #endregion
    }

    /// <summary>
    /// Bookmark Class
    /// </summary>
    [DataContract()]
    public class BookMarkEqxEntity : OxygenAdminContextElement, IBookMarkEntity
    {
        #region Attributes
        protected bool _groupStatus;
        /// <summary>
        /// Defaults to empty, so bookmarks built without a group fall into the group whose name is
        /// empty.
        /// </summary>
        protected string _groupNode = "";
        #endregion

        #region Properties

        [DataMember()]
        public bool GroupStatus
        {
            get { return _groupStatus; }
            set { _groupStatus = value; }
        }

        /// <summary>
        /// NodeGroup Name
        /// </summary>
        [DataMember()]
        public string GroupNode
        {
            get
            {
                return _groupNode;
            }
            set
            {
                _groupNode = value;
            }
        }

        /// <summary>
        /// Derived from Type and read-only, so it is left out of XML serialization. The message
        /// handlers compare it with OxygenDataType names, and ToXML writes it as the TypeNu
        /// attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public string BookMarkDataType
        {
            get
            {
                return Type.ToString();
            }
        }

        #endregion

        #region CTor
        /// <summary>
        /// Used by LoadFromXml for entries without an OxygenDataType attribute; the arguments map
        /// one to one onto the attributes ToXML writes.
        /// </summary>
        public BookMarkEqxEntity(string name, int id, com.dranelio.enums.TypeNu type, bool groupstatus, string groupnode)
        {
            this.Type = type;
            this.Name = name;
            this.Id = id;
            this.GroupStatus = groupstatus;
            this.GroupNode = groupnode;
            this.InitializeCommands();  
        }

        /// <summary>
        /// Create a Bookmark object based on existing IOxygenAdminObject
        /// </summary>
        public BookMarkEqxEntity(com.dranelio.oxygen.admin.IOxygenAdminContextElement book)
        {
            // With this constructor, GroupStatus stays false and GroupNode stays empty.
            this.Type = book.Type;
            this.Name = book.Name;
            this.Id = book.Id;
            this.InitializeCommands();  
        }

        public BookMarkEqxEntity(com.dranelio.oxygen.admin.IOxygenAdminContextElement book, bool groupstatus, string groupnode)
        {
            this._groupNode = groupnode;
            this._groupStatus = groupstatus;
            this.Type = book.Type;
            this.Name = book.Name;
            this.Id = book.Id;
            this.InitializeCommands();           
        }

        #endregion

        #region Commands

        public RelayCommand OpenCommand { get; private set; }
        public RelayCommand RemoveCommand { get; private set; }

        /// <summary>
        /// Each constructor calls this, so every bookmark has its own commands. OpenCommand's
        /// CanExecute always returns false, so an open control bound to it stays disabled.
        /// RemoveCommand removes this entry from the BookmarkToolVM reached through a new
        /// ViewModelLocator.
        /// </summary>
        protected  void InitializeCommands()
        {
            OpenCommand = new RelayCommand(() => { }, () => false);
            RemoveCommand = new RelayCommand(() => { ViewModelLocator vml = new ViewModelLocator();
            vml.BookmarkToolVM.BookmarkCollection.Remove(this);
            });
        }

        #endregion

        #region Methods
        /// <summary>
        /// Writes the five attributes LoadFromXml reads for a TypeNu bookmark and no OxygenDataType
        /// attribute, so the entry loads back as a BookMarkEqxEntity. Example: the CreateGroup
        /// placeholder gives TypeNu None, Id 1, GroupNode New Group and GroupSatus True, a status
        /// that bool.ToString writes and Convert.ToBoolean reads back.
        /// </summary>
        public XElement ToXML()
        {
            XElement element = new XElement("Bookmark", new XAttribute("TypeNu", BookMarkDataType),
                                                          new XAttribute("Id", Id),
                                                          new XAttribute("Name", Name),
                                                          new XAttribute("GroupNode", GroupNode.ToString()),
                                                          new XAttribute("GroupSatus", GroupStatus.ToString()));
            return element;
        }

        #endregion
    }
}
