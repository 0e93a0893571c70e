/*
 * Holds one live comment for the admin as a data-contract object whose notifying properties raise
 * a change only when the new value differs from the stored one. The copy constructor builds a copy
 * through the setters, cloning each association and the optional element through their own Clone
 * methods. BeginEdit, CancelEdit and EndEdit form the IEditableObject cycle. BeginEdit stores the
 * scalar fields in a private snapshot instance of the same class. CancelEdit pushes that snapshot
 * back, and EndEdit drops it. The authorized associations come from one static array shared by
 * every instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.business.admin {
        /// <summary>
        /// Represents a LiveComment in the admin
        /// An Entity and not a searchable entitiy
        /// </summary>
        /// 
        /// <latest-version>1.0.0</latest-version>
        [DataContract]
        public class AdminLiveComment : BaseAdminPropertyChanged, IEditableObject, IAdminAssociable {
                /// <summary>
                /// Holds the associations authorized for a live comment
                /// </summary>
                public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =
                        new[] {
						new AuthorizedAssociation(AdminDataType.LiveIcon, false, true, false),
						new AuthorizedAssociation(AdminDataType.AdHoc, false, true, false),
						new AuthorizedAssociation(AdminDataType.LanguageObject, false, true, false),
						new AuthorizedAssociation(AdminDataType.Sport, false, true, false)
                };

                /// <summary>
                /// Each event-args object is built once and shared by every comment, so raising a
                /// change allocates nothing. The name inside must match the property it reports on.
                /// For example, the args named for time carry "Marker" and are raised by the Marker
                /// setter.
                /// </summary>
                private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");
                private static readonly PropertyChangedEventArgs _positionPropertyChangedEventArgs = new PropertyChangedEventArgs("Position");
                private static readonly PropertyChangedEventArgs _timePropertyChangedEventArgs = new PropertyChangedEventArgs("Marker");
                private static readonly PropertyChangedEventArgs _iconPropertyChangedEventArgs = new PropertyChangedEventArgs("Icon");
                private static readonly PropertyChangedEventArgs _textPropertyChangedEventArgs = new PropertyChangedEventArgs("Text");
                private static readonly PropertyChangedEventArgs _elementPropertyChangedEventArgs = new PropertyChangedEventArgs("Element");
                private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
                private static readonly PropertyChangedEventArgs _importancePropertyChangedEventArgs = new PropertyChangedEventArgs("Importance");
                private static readonly PropertyChangedEventArgs _cleaningTextPropertyChangedEventArgs = new PropertyChangedEventArgs("CleaningText");
                /// <summary>
                /// These args are named with ActionIdText but carry the name ActionId, and only the
                /// ActionId setter raises them.
                /// </summary>
                private static readonly PropertyChangedEventArgs _actionIdTextPropertyChangedEventArgs = new PropertyChangedEventArgs("ActionId");
                
                /// <summary>
                /// BeginEdit writes these backing fields directly on the snapshot instance and
                /// bypasses the setters, so building the snapshot raises no notifications of its
                /// own.
                /// </summary>
                private int _netsportId;
                private short _position;
                private string _marker;
                private int _icon;
                private string _text;
                private IAdminLiveCommentElement _element;
                private LiveCommentImportance _importance;
                private string _cleaningText;
                /// <summary>
                /// Nullable, where null means no action id is set.
                /// </summary>
                private int? _actionId;
                /// <summary>
                /// The default constructor starts this as an empty list. It can still be null after
                /// the copy constructor copies a source without associations, or after the setter
                /// is given null.
                /// </summary>
                private List<IBaseAdminAssociationInfo> _associations;

                /// <summary>
                /// Creates a new instanceof <see cref="AdminLiveComment"/>
                /// </summary>
                public AdminLiveComment() {
                        // The default constructor seeds netsport id, position and icon with -1
                        // instead of 0. The copy constructor does not run this code, so its fields
                        // start at 0 and null and are then overwritten from the source.
                        _netsportId = -1;
                        _position = -1;
                        _icon = -1;
                        // Capacity 8 only presizes the list; it starts with no items and grows
                        // past 8 as needed.
                        _associations = new List<IBaseAdminAssociationInfo>(8);
                }

                /// <summary>
                /// Creates a clone of <see cref="AdminLiveComment"/>
                /// </summary>
                public AdminLiveComment(AdminLiveComment source) {
                        // Copying through the setters means each source value that differs from
                        // the field default raises a change. For example, a source Position of -1
                        // differs from 0 and raises, while a source NetsportId of 0 equals the
                        // default and raises nothing.
                        NetsportId = source.NetsportId;
                        Position = source.Position;
                        Marker = source.Marker;
                        Icon = source.Icon;
                        Text = source.Text;
                        CleaningText = source.CleaningText;
                        Importance = source.Importance;
                        ActionId = source.ActionId;
                        // When the source has no association list, this copy keeps Associations
                        // null rather than creating an empty one, because no list is made here
                        // otherwise.
                        if (source.Associations != null) {
                                Associations = new List<IBaseAdminAssociationInfo>();
                                foreach (var item in source.Associations) {
                                        // The new list holds each item's Clone result, so adding
                                        // or removing associations on either comment leaves the
                                        // other comment's list unchanged.
                                        Associations.Add(item.Clone());
                                }
                        }
                        // ModificationInfo is assigned as it is rather than passed through a Clone
                        // call.
                        ModificationInfo = source.ModificationInfo;
                        // A null Element stays null. Otherwise the element's own Clone keeps its
                        // concrete kind, such as the link, tweet, embed or entity element types.
                        if (source.Element != null) {
                                Element = source.Element.Clone();
                        }
                }

                /// <summary>
                /// NetSportId
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public int NetsportId {
                        get { return _netsportId; }
                        set {
                                // The guard compares with the stored value, so assigning 5 twice
                                // in a row raises one change, not two.
                                if (_netsportId != value) {
                                        _netsportId = value;
                                        RaisePropertyChanged(_netsportIdPropertyChangedEventArgs);
                                }
                        }
                }
		
                /// <summary>
                /// Position
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public short Position {
                        get { return _position; }
                        set {
                                // Position is a short, so only values from -32768 to 32767 can be
                                // stored; the default constructor uses -1.
                                if (_position != value) {
                                        _position = value;
                                        RaisePropertyChanged(_positionPropertyChangedEventArgs);
                                }
                        }
                }
		
                /// <summary>
                /// Marker
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Marker {
                        get { return _marker; }
                        set {
                                // String != compares contents, so assigning an equal string built
                                // elsewhere raises nothing, while null and the empty string count
                                // as different.
                                if (_marker != value) {
                                        _marker = value;
                                        RaisePropertyChanged(_timePropertyChangedEventArgs);
                                }
                        }
                }
		
                /// <summary>
                /// Icon id
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public int Icon {
                        get { return _icon; }
                        set {
                                if (_icon != value) {
                                        _icon = value;
                                        RaisePropertyChanged(_iconPropertyChangedEventArgs);
                                }
                        }
                }
		
                /// <summary>
                /// The user-provided text
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Text {
                        get { return _text; }
                        set {
                                if (_text != value) {
                                        _text = value;
                                        RaisePropertyChanged(_textPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Gets or sets the level of importance of the comment.  
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public LiveCommentImportance Importance {
                        get { return _importance; }
                        set {
                                // Enum values are compared by their underlying value, so only a
                                // different importance raises a change.
                                if (_importance != value) {
                                        _importance = value;
                                        RaisePropertyChanged(_importancePropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// The LiveComment element: link, tweet, embed, entity
                /// 
                /// Can be null
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public IAdminLiveCommentElement Element {
                        get { return _element; }
                        set {
                                // For the element this is a reference comparison. Assigning a
                                // different object with identical content still raises, and
                                // changing the current element's own properties raises nothing
                                // here.
                                if (_element != value) {
                                        _element = value;
                                        RaisePropertyChanged(_elementPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// The user + date of the modification
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public AdminUserDate ModificationInfo { get; set; }

                /// <summary>
                /// The text who will index by solr search engine 
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string CleaningText {
                        get { return _cleaningText; }
                        set {
                                // Cleaning text is stored separately from Text, and nothing in
                                // this class derives one from the other, so callers set each one
                                // themselves.
                                if (_cleaningText != value) {
                                        _cleaningText = value;
                                        RaisePropertyChanged(_cleaningTextPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// The action id of the comment (can be null)
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public int? ActionId {
                        get { return _actionId; }
                        set {
                                // The int? comparison is lifted. Null to null raises nothing,
                                // while null to 0 or 0 to null raises a change.
                                if (_actionId != value) {
                                        _actionId = value;
                                        RaisePropertyChanged(_actionIdTextPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Pretty print the reference
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public override string ToString() {
                        // String concatenation turns a null marker into an empty string, so a
                        // fresh comment prints as "DataType: LiveComment NetsportId: -1 Position:
                        // -1 Marker: ".
                        return "DataType: LiveComment NetsportId: " + _netsportId + " Position: " + _position + " Marker: " + _marker;
                }

                #region IAdminAssociable
		
                /// <summary>
                /// The entitiy's associations (can be null)
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public List<IBaseAdminAssociationInfo> Associations {
                        get { return _associations; }
                        set {
                                // This is a reference comparison. Replacing the list raises a
                                // change, but adding to or removing from the current list raises
                                // nothing from this property.
                                if (_associations != value) {
                                        _associations = value;
                                        RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                                }
                        }
                }
                        
                /// <summary>
                /// Returns associations handled by the entity
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public AuthorizedAssociation[] AuthorizedAssociations {
                        // Every instance returns the same static array, so changing an element of
                        // it changes the result for all live comments.
                        get { return EntityAuthorizedAssociations; }
                }
                #endregion

                #region IEditable

                /// <summary>
                /// Snapshot for the edit cycle. It is null outside an edit, set by BeginEdit, and
                /// cleared by both CancelEdit and EndEdit.
                /// </summary>
                private AdminLiveComment EditCopy;

                /// <summary>
                /// Makes a copy of the code compared to when the element is edited
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public void BeginEdit() {
                        // Each call replaces any earlier snapshot with the current values. So
                        // after BeginEdit is called twice, CancelEdit restores the state from the
                        // second call. The snapshot covers icon, netsport id, position, text,
                        // marker, cleaning text and action id.
                        EditCopy = new AdminLiveComment();
                        EditCopy._icon = Icon;
                        EditCopy._netsportId = NetsportId;
                        EditCopy._position = Position;
                        EditCopy._text = Text;
                        EditCopy._marker = Marker;
                        EditCopy._cleaningText = CleaningText;
                        EditCopy._actionId = _actionId; 
                }

                /// <summary>
                /// Non-Committing rollback.  Restores internal code to its state immediately before BeginEdit was called..
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public void CancelEdit() {
                        // Without a prior BeginEdit this block is skipped, and the method only
                        // clears the snapshot.
                        if (EditCopy != null) {
                                // Restoring through the setters raises a change only for fields
                                // that were edited. For example, if only Text changed since
                                // BeginEdit, only the Text notification fires.
                                Icon = EditCopy._icon;
                                NetsportId = EditCopy._netsportId;
                                Position = EditCopy._position;
                                Text = EditCopy._text;
                                Marker = EditCopy._marker;
                                CleaningText = EditCopy._cleaningText;
                                _actionId = EditCopy._actionId;
                        }
                        // Clearing the snapshot after the restore ends the edit, so a second
                        // CancelEdit in a row changes nothing.
                        EditCopy = null;
                }
                
                
                /// <summary>
                /// No-Rollback, edit prototype is just dereferenced(-> no instant update)
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public void EndEdit() {
                        // The current values stay as they are. Dropping the snapshot makes a later
                        // CancelEdit do nothing until the next BeginEdit.
                        EditCopy = null;
                }
                #endregion
        }
}
