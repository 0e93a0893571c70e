/*
 * A promotion link that adds a label and a new-window flag to BaseAdminLink, and each of its
 * setters notifies only on change. Clone builds a separate copy of all fields, and the overridden
 * BeginEdit, CancelEdit and EndEdit keep a private snapshot so that an edit can be rolled back.
 * AdminPromotionListItem clones this link for its own copies and snapshots.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPromotionListItemLink : BaseAdminLink, IEditableObject
    {
        private static readonly PropertyChangedEventArgs _labelPropertyChangedEventArgs = new PropertyChangedEventArgs("Label");
        [DataMember]
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                if (_label != value)
                {
                    _label = value;
                    this.RaisePropertyChanged(_labelPropertyChangedEventArgs);
                }
            }
        }
        private string _label;

        private static readonly PropertyChangedEventArgs _isTargetBlankPropertyChangedEventArgs = new PropertyChangedEventArgs("IsTargetBlank");
        [DataMember]
        public bool IsTargetBlank
        {
            get
            {
                return this._isTargetBlank;
            }
            set
            {
                if (this._isTargetBlank != value)
                {
                    this._isTargetBlank = value;
                    this.RaisePropertyChanged(_isTargetBlankPropertyChangedEventArgs);
                }
            }
        }
        private bool _isTargetBlank;

        /// <summary>
        /// Clone Method
        /// </summary>
        /// <returns></returns>
        public AdminPromotionListItemLink Clone()
        {   
            // The base values are read from a BaseAdminLink built from this link by its copy
            // constructor, then assigned to the new link through its setters.
            BaseAdminLink baseLink = new BaseAdminLink(this);
            return new AdminPromotionListItemLink
            {
                                  Label = this.Label,
                                  IsTargetBlank = this.IsTargetBlank,
                                  DatabaseUrl= baseLink.DatabaseUrl,
                                  FriendlyUrl= baseLink.FriendlyUrl,
                                  LinkType= baseLink.LinkType,
                                  Page= baseLink.Page,
                                  LinkedEntity= baseLink.LinkedEntity
                              };
        }

        #region IEditableObject Members

        /// <summary>
        /// Null outside an edit session; a non-null value means an edit is in progress.
        /// </summary>
        AdminPromotionListItemLink _editcopy;

        /// <summary>
        /// Start the editing process
        /// </summary>
        public override void BeginEdit()
        {
            // A nested BeginEdit keeps the first snapshot, so CancelEdit returns to the state
            // before the outermost BeginEdit.
            if (this._editcopy != null)
                return;
            this._editcopy = new AdminPromotionListItemLink();

            // The label and flag go straight into the snapshot's fields and skip its
            // notifications.
            this._editcopy._isTargetBlank = this._isTargetBlank;
            this._editcopy._label = this._label;
            this._editcopy.DatabaseUrl = this.DatabaseUrl;
            this._editcopy.FriendlyUrl = this.FriendlyUrl;
            // The entity is cloned so that edits inside it do not reach the snapshot, and the as
            // cast yields null if the clone is not an IAdminReference; without an entity, the
            // snapshot keeps what a new link starts with.
            if (this.LinkedEntity != null)
                this._editcopy.LinkedEntity = this.LinkedEntity.Clone() as IAdminReference;
            this._editcopy.LinkType = this.LinkType;
            this._editcopy.Page = this.Page;
        }

        /// <summary>
        /// Undo the current modification
        /// </summary>
        public override void CancelEdit()
        {
            if (this._editcopy != null)
            {
                // The label, the flag and the base properties are all restored through their setters.
                this.IsTargetBlank = this._editcopy._isTargetBlank;
                this.Label = this._editcopy._label;
                this.DatabaseUrl = this._editcopy.DatabaseUrl;
                this.FriendlyUrl = this._editcopy.FriendlyUrl;
                // The restored LinkedEntity is the snapshot's clone, not the object that was in
                // place when the edit began.
                this.LinkedEntity = this._editcopy.LinkedEntity;
                this.LinkType = this._editcopy.LinkType;
                this.Page = this._editcopy.Page;
            }
            // Cleared even when no edit was active, so the next BeginEdit takes a fresh snapshot.
            this._editcopy = null;
        }

        /// <summary>
        /// Finish the edition process
        /// </summary>
        public override void EndEdit()
        {
            // Keeps the edited values and drops the snapshot.
            this._editcopy = null;
        }

        #endregion
    }
}
