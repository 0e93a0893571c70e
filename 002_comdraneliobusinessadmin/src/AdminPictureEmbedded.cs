using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;


namespace com.dranelio.business.admin
{
    /// <summary>
    /// Embedded Picture in a PictureLink.
    /// This type encapsulate translation render and original name in the same object and provides PropertyChanged support.
    /// </summary>
    [DataContract()]
    public class AdminPictureEmbedded : AdminEntityEmbedded
    {
        #region Attributes

        /// <summary>
        /// PropertyChangedEventArgs for <see cref="Link"/> property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _linkPropertyChangedEventArgs = new PropertyChangedEventArgs("Link");
        /// <summary>
        /// PropertyChangedEventArgs for <see cref="Formats"/> property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _formatsPropertyChangedEventArgs = new PropertyChangedEventArgs("Formats");
        /// <summary>
        /// PropertyChangedEventArgs for <see cref="ActiveFormats"/> property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _activeFormatsPropertyChangedEventArgs = new PropertyChangedEventArgs("ActiveFormats");
        /// <summary>
        /// PropertyChangedEventArgs for <see cref="OriginalFilePath"/> property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalFilePathPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalFilePath");
        /// <summary>
        /// PropertyChangedEventArgs for <see cref="WasTranslated"/> property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _wasTranslatedPropertyChangedEventArgs = new PropertyChangedEventArgs("WasTranslated");


        /// <summary>
        /// The associated link.
        /// </summary>
        private BaseAdminLink _link;
        /// <summary>
        /// Formats collection.
        /// </summary>
        private AdminPictureFormat[] _formats;
        /// <summary>
        /// Active formats.
        /// </summary>
        private AdminPictureFormat[] _activeFormats;
        /// <summary>
        /// The original file path of the picture.
        /// </summary>
        /// <remarks>
        /// This path is converted to an accepted WS format of the original picture.
        /// </remarks>
        private string _originalFilePath;
        /// <summary>
        /// Was the picture already translated.
        /// </summary>
        private bool _wasTranslated;

        #endregion

        #region Constructor
        /// <summary>
        /// Instantiate a new <see cref="AdminPictureEmbedded"/> instance.
        /// </summary>
        /// <param name="language">The translation language.</param>
        public AdminPictureEmbedded(AdminLanguage language)
            : base(AdminDataType.Picture, language)
        {
        }

        /// <summary>
        /// Instantiate a new <see cref="AdminPictureEmbedded"/> instance.
        /// </summary>
        /// <param name="language">The translation language.</param>
        /// <param name="picture">Picture to fill from.</param>
        public AdminPictureEmbedded(AdminLanguage language, AdminPictureEntity picture)
            : base(AdminDataType.Picture, language)
        {
            // Copies from the picture; Legend takes its localized description. Formats and
            // ActiveFormats must not be null, or ToArray throws.
            this.Thumbnail = picture.Thumbnail;
            this.LocalizedName = picture.LocalizedName;
            this.NetsportId = picture.NetsportId;
            this.Legend = picture.LocalizedDescription;
            this.Formats = picture.Formats.ToArray();
            this.ActiveFormats = picture.ActiveFormats.ToArray();
            this.OriginalFilePath = picture.OriginalFilePath;
            this.WasTranslated = picture.WasTranslated;
            // Records whether the source picture has a focal point.
            this.IsFocalPointSet = picture.FocalPoint != null;
        } 
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the picture link to use.
        /// </summary>
        [DataMember()]
        public BaseAdminLink Link
        {
            get { return this._link; }
            set
            {
                // Compares by reference, so assigning another link equal in content still raises
                // the change event.
                if (this._link != value)
                {
                    this._link = value;
                    this.RaisePropertyChanged(_linkPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the available formats.
        /// </summary>
        [DataMember]
        public AdminPictureFormat[] Formats
        {
            get { return this._formats; }
            set
            {
                // Compares array references only: editing items in place raises no event, so
                // assign a new array to notify.
                if (this._formats != value)
                {
                    this._formats = value;
                    this.RaisePropertyChanged(_formatsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the preferred formats.
        /// </summary>
        [DataMember]
        public AdminPictureFormat[] ActiveFormats
        {
            get { return this._activeFormats; }
            set
            {
                // Same reference test as Formats; replace the array to notify.
                if (this._activeFormats != value)
                {
                    this._activeFormats = value;
                    this.RaisePropertyChanged(_activeFormatsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the original file path of the picture.
        /// </summary>
        [DataMember]
        public string OriginalFilePath
        {
            get { return this._originalFilePath; }
            set
            {
                if (this._originalFilePath != value)
                {
                    this._originalFilePath = value;
                    this.RaisePropertyChanged(_originalFilePathPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the picture was already translated.
        /// </summary>
        [DataMember]
        public bool WasTranslated
        {
            get { return this._wasTranslated; }
            set
            {
                if (this._wasTranslated != value)
                {
                    this._wasTranslated = value;
                    this.RaisePropertyChanged(_wasTranslatedPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or Sets the Picture description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets wether the user will be able to set the focalpoint
        /// </summary>
        public bool IsFocalPointSet { get; set; }
        #endregion
    }
}
