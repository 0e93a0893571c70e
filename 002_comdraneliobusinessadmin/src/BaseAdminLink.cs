/*
 * Admin hyperlink model holding a stored database URL, a friendly URL, a link type, the linked
 * entity and a page name, each setter raising PropertyChanged only on change. An entity link gets
 * its type by matching the entity's data type name to an AdminLinkType member. It gets its page
 * from GetEntityLinkPages, which GetDatabaseUrl also uses to build a fallback URL ending in .aspx.
 * GetPage separately extracts a bare page name from an existing URL. Edits follow IEditableObject:
 * BeginEdit snapshots, CancelEdit restores, EndEdit keeps the current values.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using com.dranelio.enums;

namespace com.dranelio.business.admin {
    [DataContract]
    public class BaseAdminLink : BaseAdminPropertyChanged, IEditableObject, AdminLink.IBaseAdminLink {
        /// <summary>
        /// GetDatabaseUrl appends DYNAMIC_EXTENSION to the entity page when no database URL is
        /// stored.
        /// </summary>
        public const string DYNAMIC_EXTENSION = ".aspx";
        public const string STATIC_EXTENSION = ".shtml";

        /// <summary>
        /// The args report "DatabaseUrl", the name of the property this field backs.
        /// </summary>
        private static readonly PropertyChangedEventArgs _urlPropertyChangedEventArgs =
             new PropertyChangedEventArgs("DatabaseUrl");
        private string _databaseUrl = null;
        private static readonly PropertyChangedEventArgs _friendlyUrlPropertyChangedEventArgs =
            new PropertyChangedEventArgs("FriendlyUrl");
        private string _friendlyUrl = null;
        private static readonly PropertyChangedEventArgs _linkTypePropertyChangedEventArgs =
            new PropertyChangedEventArgs("LinkType");
        private BaseLinkType _linkType = null;
        private static readonly PropertyChangedEventArgs _linkedEntityPropertyChangedEventArgs =
            new PropertyChangedEventArgs("LinkedEntity");
        private IAdminReference _linkedEntity = null;
        private static readonly PropertyChangedEventArgs _pagePropertyChangedEventArgs =
            new PropertyChangedEventArgs("Page");
        private string _page;

        /// <summary>
        /// Here Page starts empty. The entity constructor leaves it null, and the copy constructor
        /// takes whatever the source holds.
        /// </summary>
        public BaseAdminLink() {
            _linkType = new BaseLinkType();
            _page = string.Empty;
        }

        public BaseAdminLink(IAdminReference entity) {
            // Enum.Parse works by name, so the entity's DataType name must equal an AdminLinkType
            // member or an ArgumentException is thrown. CanConvertToAdminLinkType checks this in
            // advance.
            _linkType = new BaseLinkType((AdminLinkType)Enum.Parse(typeof(AdminLinkType), entity.DataType.ToString()));
            _linkedEntity = entity;
        }

        public BaseAdminLink(BaseAdminLink link) {
            // Values are copied through the setters, so change events fire. LinkType and
            // LinkedEntity end up as the same object references as in the source.
            UpdateFromBaseAdminLink(link);
        }

        [DataMember]
        public string DatabaseUrl {
            get { return _databaseUrl; }
            set {
                if (_databaseUrl != value) {
                    _databaseUrl = value;
                    RaisePropertyChanged(_urlPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string FriendlyUrl {
            get { return _friendlyUrl; }
            set {
                if (_friendlyUrl != value) {
                    _friendlyUrl = value;
                    RaisePropertyChanged(_friendlyUrlPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public BaseLinkType LinkType {
            get { return _linkType; }
            set {
                if (_linkType != value) {
                    _linkType = value;
                    RaisePropertyChanged(_linkTypePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public IAdminReference LinkedEntity {
            get { return _linkedEntity; }
            set {
                if (_linkedEntity != value) {
                    _linkedEntity = value;
                    RaisePropertyChanged(_linkedEntityPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string Page {
            get { return _page; }
            set {
                if (_page != value) {
                    _page = value;
                    RaisePropertyChanged(_pagePropertyChangedEventArgs);
                }
            }
        }

        public static string GetPage(string databaseUrl) {
            string page = string.Empty;
            if (!string.IsNullOrEmpty(databaseUrl)) {
                Uri uri = null;
                if (Uri.TryCreate(databaseUrl, UriKind.RelativeOrAbsolute, out uri)) {
                    if (uri.IsAbsoluteUri) {
                        if (uri.Host == "www.dranelio.com") {
                            int paramIndex = databaseUrl.IndexOf('?');
                            // paramIndex > 0 leaves the URL whole when there is no '?'.
                            string withoutParam = paramIndex > 0 ? databaseUrl.Substring(0, paramIndex) : databaseUrl;

                            int pageIndex = withoutParam.LastIndexOf('/');
                            page = withoutParam.Length > pageIndex + 2 ? withoutParam.Substring(pageIndex + 1) : string.Empty;
                        }
                    }
                    else {
                        //it's only a relativePath
                        int param = databaseUrl.IndexOf('?');
                        page = param > 0 ? databaseUrl.Substring(0, param) : databaseUrl;
                    }
                }
            }

            //get the path without the extension
            int index = page.IndexOf('.');
            if (index != -1) {
                page = page.Remove(index);
            }

            return page;

        }

        #region public methods

        /// <summary>
        /// Compares names, not numeric values, mirroring the Enum.Parse calls that convert an
        /// AdminDataType into an AdminLinkType.
        /// </summary>
        public static bool CanConvertToAdminLinkType(AdminDataType dataType) {
            return (Array.IndexOf<string>(Enum.GetNames(typeof(AdminLinkType)), dataType.ToString()) >= 0);
        }

        public void UpdateFromBaseAdminLink(BaseAdminLink updatedLink) {
            this.DatabaseUrl = updatedLink.DatabaseUrl;
            this.FriendlyUrl = updatedLink.FriendlyUrl;
            this.LinkedEntity = updatedLink.LinkedEntity;
            this.LinkType = updatedLink.LinkType;
            this.Page = updatedLink.Page;
        }

        /// <summary>
        /// This mutates the existing LinkType object rather than replacing it, so anything sharing
        /// that instance sees the change. When the value differs, the AdminLinkType setter also
        /// resets EmbedType to None. Both URLs are cleared so that GetDatabaseUrl falls back to the
        /// entity page.
        /// </summary>
        public void UpdateLinkFromEntity(IAdminReference entity) {
            LinkType.AdminLinkType = (AdminLinkType)Enum.Parse(typeof(AdminLinkType), entity.DataType.ToString());
            LinkedEntity = entity;

            DatabaseUrl = null;
            FriendlyUrl = null;
            Page = GetEntityLinkPages(entity.DataType);
        }

        public string GetDatabaseUrl() {
            if (LinkedEntity != null && string.IsNullOrEmpty(DatabaseUrl)) {
                // For example, a linked Video with no stored URL gives video.aspx. A data type
                // that GetEntityLinkPages does not map gives just .aspx.
                return GetEntityLinkPages(LinkedEntity.DataType) + DYNAMIC_EXTENSION;
            }
            else {
                return DatabaseUrl;
            }
        }

        /// <summary>
        /// Story and Video map to their lowercased names, Match to live and Ply_Channel to
        /// live-on-dranelio. Every other data type maps to an empty string.
        /// </summary>
        public static string GetEntityLinkPages(AdminDataType dataType) {
            string link = string.Empty;
            switch (dataType) {
                case AdminDataType.Story:
                case AdminDataType.Video:
                    link = dataType.ToString().ToLower();
                    break;
                case AdminDataType.Match:
                    link = "live";
                    break;
                case AdminDataType.Ply_Channel:
                    link = "live-on-dranelio";
                    break;
            }

            return link;
        }

        #endregion public methods

        #region IEditableObject Members

        /// <summary>
        /// Snapshot taken by BeginEdit. Null means no edit is in progress.
        /// </summary>
        private BaseAdminLink _editcopy = null;

        public virtual void BeginEdit() {
            //copy
            if (_editcopy != null) {
                // A nested BeginEdit keeps the first snapshot, so CancelEdit reverts to the state
                // before the outermost edit began.
                return;
            }
            _editcopy = new BaseAdminLink();
            _editcopy.DatabaseUrl = DatabaseUrl;
            _editcopy.FriendlyUrl = FriendlyUrl;
            if (LinkedEntity != null) {
                // The linked entity is cloned, but LinkType is stored by reference. CancelEdit
                // therefore reverts a reassignment of LinkType, not changes made to the shared
                // LinkType object.
                _editcopy.LinkedEntity = LinkedEntity.Clone() as IAdminReference;
            }
            _editcopy.LinkType = LinkType;
            _editcopy.Page = Page;
        }

        public virtual void CancelEdit() {
            //we've cancel (update from copy)
            if (_editcopy != null) {
                DatabaseUrl = _editcopy.DatabaseUrl;
                FriendlyUrl = _editcopy.FriendlyUrl;
                LinkedEntity = _editcopy.LinkedEntity;
                LinkType = _editcopy.LinkType;
                Page = _editcopy.Page;
            }
            // The snapshot is dropped in every case, so calling CancelEdit without BeginEdit
            // changes nothing.
            _editcopy = null;
        }

        /// <summary>
        /// Keeping the edits needs no copying, because the properties already hold the new values;
        /// only the snapshot is discarded.
        /// </summary>
        public virtual void EndEdit() {
            //accept changes, update the instance
            _editcopy = null;
        }

        #endregion IEditableObject Members
    }
}
