using System;
using System.ComponentModel;

using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Entity used for Live comments reference.
    /// </summary>
    [DataContract()]
    public class AdminLiveReference : BaseAdminPropertyChanged
    {
        #region Associated metadata

        /// <summary>
        /// PropertyChangedEventArgs for <see cref="NetsportId"/> property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");
        /// <summary>
        /// PropertyChangedEventArgs for <see cref="AssociatedEntity"/> property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _associatedEntityPropertyChangedEventArgs = new PropertyChangedEventArgs("AssociatedEntity");
        /// <summary>
        /// PropertyChangedEventArgs for <see cref="CommentsNumber"/> property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _commentsNumberPropertyChangedEventArgs = new PropertyChangedEventArgs("CommentsNumber");
        /// <summary>
        /// PropertyChangedEventArgs for <see cref="CreationDate"/> property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _creationDatePropertyChangedEventArgs = new PropertyChangedEventArgs("CreationDate");
        /// <summary>
        /// PropertyChangedEventArgs for <see cref="Sport"/> property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _sportPropertyChangedEventArgs = new PropertyChangedEventArgs("Sport");

        #endregion
        #region Attributes
        /// <summary>
        /// Authorized associations for this entity.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[] 
        {
            new AuthorizedAssociation(AdminDataType.Event, true, true, false, AssocationModificationMode.UpdateTo)
        };
        /// <summary>
        /// Live Reference netsport id.
        /// </summary>
        private int _netsportId;
        /// <summary>
        /// Entity associated with the event.
        /// </summary>
        private IAdminReference _associatedEntity;
        /// <summary>
        /// Associated comments.
        /// </summary>
        private int _commentsNumber;
        /// <summary>
        /// Creation date.
        /// </summary>
        private DateTime _creationDate;
        /// <summary>
        /// Sport.
        /// </summary>
        private IAdminLocalized _sport;
        #endregion
        #region Constructor
        /// <summary>
        /// Instantiates a new <see cref="AdminLiveReference"/> instance.
        /// </summary>
        /// <param name="netsportId">Live reference netsport id.</param>
        public AdminLiveReference(int netsportId)
        {
            // Sets the field directly, so construction raises no change event.
            this._netsportId = netsportId;
        }
        #endregion
        #region Public attributes
        /// <summary>
        /// Gets or sets the live Reference net sport id.
        /// </summary>
        [DataMember()]
        public int NetsportId
        {
            get { return this._netsportId; }
            set
            {
                if (this._netsportId != value)
                {
                    this._netsportId = value;
                    this.RaisePropertyChanged(_netsportIdPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Gets or sets the live Reference Associated Entity.
        /// </summary>
        [DataMember()]
        public IAdminReference AssociatedEntity
        {
            get { return this._associatedEntity; }
            set
            {
                if (this._associatedEntity != value)
                {
                    this._associatedEntity = value;
                    this.RaisePropertyChanged(_associatedEntityPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Gets or Sets the number of associated comments.
        /// </summary>
        [DataMember()]
        public int CommentsNumber
        {
            get { return this._commentsNumber; }
            set
            {
                if (this._commentsNumber != value)
                {
                    this._commentsNumber = value;
                    this.RaisePropertyChanged(_commentsNumberPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Gets or sets the event Creation Date.
        /// </summary>
        [DataMember()]
        public DateTime CreationDate
        {
            get { return this._creationDate; }
            set
            {
                if (this._creationDate != value)
                {
                    this._creationDate = value;
                    this.RaisePropertyChanged(_creationDatePropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Gets or sets the event Sport.
        /// </summary>
        [DataMember()]
        public IAdminLocalized Sport
        {
            get { return this._sport; }
            set
            {
                if (this._sport != value)
                {
                    this._sport = value;
                    this.RaisePropertyChanged(_sportPropertyChangedEventArgs);
                }
            }
        }
        #endregion

        #region Standard implementations
        /// <summary>
        /// Implements <see cref="object.Equals"/>.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Two references are equal when their netsport ids match and, if both have an
            // associated entity, when those entities share data type and netsport id. A null
            // entity on either side is not compared.
            AdminLiveReference reference = obj as AdminLiveReference;
            if (reference == null)
            {
                return false;
            }
            bool ok = (this.NetsportId == reference.NetsportId);

            if (ok
                && this.AssociatedEntity != null
                && reference.AssociatedEntity != null)
            {
                ok &= ((this.AssociatedEntity.DataType == reference.AssociatedEntity.DataType)
                && (this.AssociatedEntity.NetsportId == reference.AssociatedEntity.NetsportId));
            }
            return ok;
        }

        /// <summary>
        /// Implements <see cref="object.GetHashCode"/>.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes on the netsport id, which Equals always compares, so equal references hash alike.
            return this._netsportId.GetHashCode();
        }

        /// <summary>
        /// Implements <see cref="object.ToString"/>.
        /// </summary>
        public override string ToString()
        {
            // Example: "NetsportId: 12 Comments: 3".
            return "NetsportId: " + this._netsportId + " Comments: " + this._commentsNumber;
        }
        #endregion
    }
}
