/*
 * Describes a live video by its content id and language and keeps the story elements attached to
 * it. It raises PropertyChanged when a scalar property changes or the whole story list is
 * replaced.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.ComponentModel;


namespace com.dranelio.business.admin
{
    /// <summary>
    /// Clas représentant p.lives video
    /// </summary>
    [DataContract]
    public class AdminLiveVideo : BaseAdminPropertyChanged
    {
        private int _netsportId;
        private AdminLanguage _language;
        /// <summary>
        /// Edits inside this collection raise its own CollectionChanged event, not this object's
        /// PropertyChanged; only replacing the collection through Stories does that.
        /// </summary>
        private ObservableCollection<AdminStoryElement> _stories;

		private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");
		private static readonly PropertyChangedEventArgs _languagePropertyChangedEventArgs = new PropertyChangedEventArgs("Language");
		private static readonly PropertyChangedEventArgs _storiesPropertyChangedEventArgs = new PropertyChangedEventArgs("Stories");

		public AdminLiveVideo(AdminLanguage language)
        {
            // Going through the setter, -1 differs from the default 0, so construction already
            // raises a NetsportId change; Language raises one too unless it equals the default.
            NetsportId = -1;
            Language = language;
            // Assigned to the field directly, so no Stories change is raised and a new video
            // starts with an empty, non-null list.
            _stories = new ObservableCollection<AdminStoryElement>();
        }

		#region Properties privées

		/// <summary>
		/// Identifiant unique du video(id content)
		/// </summary>
		[DataMember]
		public int NetsportId
		{
			get
			{
				return this._netsportId;
			}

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
		/// Language 
		/// </summary>
		[DataMember]
		public AdminLanguage Language
		{
			get
			{
				return this._language;
			}

			set
			{
				if (this._language != value)
				{
					this._language = value;
					this.RaisePropertyChanged(_languagePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		///  Liste des stories pour le children des play
		///  features
		/// </summary>
		[DataMember]
		public ObservableCollection<AdminStoryElement> Stories
		{
			get
			{
				return this._stories;
			}

			set
			{
				// Compares references, so handing in a different collection with the same items
				// still raises the event.
				if (this._stories != value)
				{
					this._stories = value;
					this.RaisePropertyChanged(_storiesPropertyChangedEventArgs);
				}
			}
		}
		#endregion
	}
}
