using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Represent the information a user manipulate in the context of CMS.
	/// It represent a story written in a specific language.
	/// </summary>
	/// <remarks>
	/// It implements <b>ICloneable</b> in order to do a copy of the given instance.
	/// </remarks>
	[DataContract]
	public class AdminStoryElement : AdminEntityReference, IAdminWizardStory, ICloneable
	{
		#region Constructors

		/// <summary>
		/// Initialize a new instance of the <see cref="AdminStoryElement"/> class.
		/// </summary>
		public AdminStoryElement(AdminUserDate modificationInfo)
			: base(AdminDataType.Story)
		{
			// Starts with an empty lock object so LockInfo is not null on a fresh instance,
			// although the setter still accepts null later.
			_lockInfo = new AdminLock();
			_modificationInfo = modificationInfo;
		}

		#endregion Constructors

		#region Members implementation

		/// <summary>
		/// Gets or sets the title of story.
		/// This title is localized in function of the <see cref="Language"/> of the current Story.
		/// </summary>
		[DataMember]
		public string LongTitle
		{
			get
			{
				return _longTitle;
			}
			set
			{
				if (_longTitle != value)
				{
					_longTitle = value;
					RaisePropertyChanged(_longTitlePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets the seo title of story.
		/// </summary>
		[DataMember]
		public string SEOTitle
		{
			get
			{
				return _seoTitle;
			}
			set
			{
				if (_seoTitle != value)
				{
					_seoTitle = value;
					RaisePropertyChanged(_seoTitlePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets the short teaser of story.
		/// This title is localized in function of the <see cref="Language"/> of the current Story.
		/// </summary>
		[DataMember]
		public string ShortTeaser
		{
			get
			{
				return _shortTeaser;
			}
			set
			{
				if (_shortTeaser != value)
				{
					_shortTeaser = value;
					RaisePropertyChanged(_shortTeaserPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets the long teaser of story.
		/// This title is localized in function of the <see cref="Language"/> of the current Story.
		/// </summary>
		[DataMember]
		public string LongTeaser
		{
			get
			{
				return _longTeaser;
			}
			set
			{
				if (_longTeaser != value)
				{
					_longTeaser = value;
					RaisePropertyChanged(_longTeaserPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// List all the priority for the current story in context.
		/// The priority can be differ in context of <see cref="Language"/>.
		/// </summary>
		[DataMember]
		public AdminEntityPriority[] Priorities
		{
			get
			{
				return _priorities;
			}
			set
			{
				// Compares array references, not contents, so replacing the array with a new one
				// holding the same priorities still raises a change notification, while editing
				// the existing array in place raises none.
				if (_priorities != value)
				{
					_priorities = value;
					RaisePropertyChanged(_prioritiesPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets a boolean indicating if the story is published.
		/// Its mean, that the element is referenced by an entity.
		/// </summary>
		public Boolean IsPublished
		{
			// A story counts as published as soon as it has at least one priority; a null or empty
			// Priorities array means unpublished.
			get
			{
				if (Priorities == null || Priorities.Length == 0)
					return false;

				return true;
			}
		}

		/// <summary>
		/// Gets or sets the language of the <see cref="AdminStoryElement"/>.
		/// </summary>
		[DataMember]
		public AdminLanguage Language
		{
			get
			{
				return _language;
			}
			set
			{
				if (_language != value)
				{
					_language = value;
					RaisePropertyChanged(_languagePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a boolean indicating if the <see cref="AdminStoryElement"/> is modified.
		/// </summary>
		[DataMember]
		public bool IsModified
		{
			get
			{
				return _isModified;
			}
			set
			{
				if (_isModified != value)
				{
					_isModified = value;
					RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets the picture for the story.
		/// </summary>
		[DataMember]
		public AdminPictureThumbnail Picture
		{
			get
			{
				return _picture;
			}

			set
			{
				if (_picture != value)
				{
					_picture = value;
					RaisePropertyChanged(_picturePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating which entity the current story
		/// is published to.
		/// If the value is null, this means, that the story is not
		/// linked to an entity.
		/// </summary>
		[DataMember]
		public IAdminReference AssociatedEntity
		{
			get
			{
				return _associatedEntity;
			}

			set
			{
				// Compares by reference unless the referenced type overrides equality, so an equal
				// but distinct object still counts as a change.
				if (_associatedEntity != value)
				{
					_associatedEntity = value;
					RaisePropertyChanged(_associatedEntityPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="AdminLock"/> instance containing the lock information
		/// associated with the current instance.
		/// </summary>
		[DataMember]
		public AdminLock LockInfo
		{
			get
			{
				return _lockInfo;
			}

			set
			{
				if (_lockInfo != value)
				{
					_lockInfo = value;
					RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="AdminUserDate"/> instance
		/// which contains information about the modification of the current instance.
		/// </summary>
		[DataMember]
		public AdminUserDate ModificationInfo
		{
			get
			{
				return _modificationInfo;
			}

			set
			{
				// ModificationInfo must never be null; the setter throws, unlike every other
				// setter of this class.
				if (value == null)
					throw new ArgumentNullException("ModificationInfo");

				if (_modificationInfo != value)
				{
					_modificationInfo = value;
					RaisePropertyChanged(_modificationInfoPropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public AdminAgencySearchable Agency
		{
			get
			{
				return _agency;
			}
			set
			{
				if (_agency != value)
				{
					_agency = value;
					RaisePropertyChanged(_agencyPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if the story
		/// is considered as a passthrough.
		/// </summary>
		[DataMember]
		public bool IsPassthrough
		{
			get
			{
				return _isPassthrough;
			}

			set
			{
				if (_isPassthrough != value)
				{
					_isPassthrough = value;
					RaisePropertyChanged(_isPassthroughPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if the current story
		/// should be highlighted or not.
		/// </summary>
		[DataMember]
		public HighlightType Highlight
		{
			get
			{
				return _highlight;
			}

			set
			{
				if (_highlight != value)
				{
					_highlight = value;
					RaisePropertyChanged(_highlightPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Adds the SEO title to the base text so a story can be told apart in logs and debugging
		/// output.
		/// </summary>
		public override string ToString()
		{
			return base.ToString() + " SEOTitle: " + _seoTitle;
		}

		#endregion Members implementation

		#region Fields

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the LongTitle changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _longTitlePropertyChangedEventArgs = new PropertyChangedEventArgs(@"LongTitle");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the SEOTitle changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _seoTitlePropertyChangedEventArgs = new PropertyChangedEventArgs(@"SEOTitle");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the ShortTeaser changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _shortTeaserPropertyChangedEventArgs = new PropertyChangedEventArgs(@"ShortTeaser");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the LongTeaser changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _longTeaserPropertyChangedEventArgs = new PropertyChangedEventArgs(@"LongTeaser");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the Priorities changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _prioritiesPropertyChangedEventArgs = new PropertyChangedEventArgs(@"Priorities");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the Language changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _languagePropertyChangedEventArgs = new PropertyChangedEventArgs(@"Language");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the IsModified changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs(@"IsModified");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the Picture changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs(@"Picture");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the AssociatedEntity changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _associatedEntityPropertyChangedEventArgs = new PropertyChangedEventArgs(@"AssociatedEntity");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the LockInfo changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs(@"LockInfo");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the ModificationInfo changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _modificationInfoPropertyChangedEventArgs = new PropertyChangedEventArgs(@"ModificationInfo");

		private static readonly PropertyChangedEventArgs _agencyPropertyChangedEventArgs = new PropertyChangedEventArgs(@"Agency");

		private static readonly PropertyChangedEventArgs _isPassthroughPropertyChangedEventArgs = new PropertyChangedEventArgs(@"IsPassthrough");

		private static readonly PropertyChangedEventArgs _highlightPropertyChangedEventArgs = new PropertyChangedEventArgs(@"Highlight");

		/// <summary>
		/// Story long title.
		/// </summary>
		private string _longTitle;

		/// <summary>
		/// Story seo title.
		/// </summary>
		private string _seoTitle;

		/// <summary>
		/// Story short teaser.
		/// </summary>
		private string _shortTeaser;

		/// <summary>
		/// Story long teaser.
		/// </summary>
		private string _longTeaser;

		/// <summary>
		/// Story publish state.
		/// </summary>
		private AdminEntityPriority[] _priorities;

		/// <summary>
		/// Story language.
		/// </summary>
		private AdminLanguage _language;

		/// <summary>
		/// Story modified state.
		/// </summary>
		private bool _isModified;

		private AdminPictureThumbnail _picture;

		private IAdminReference _associatedEntity;

		/// <summary>
		/// Story lock information.
		/// </summary>
		private AdminLock _lockInfo;

		/// <summary>
		/// Story modification date.
		/// </summary>
		private AdminUserDate _modificationInfo;

		private AdminAgencySearchable _agency;

		private bool _isPassthrough;

		private HighlightType _highlight;

		#endregion Fields
	}
}
