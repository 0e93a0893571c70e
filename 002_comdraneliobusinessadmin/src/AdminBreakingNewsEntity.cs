/*
 * A breaking-news item with title, text, date, link, partner and publication flag, kept as a
 * serializable data contract. It has no explicit constructor, so a new instance starts with null
 * references, an unpublished flag and the default DateTime. Each setter compares the incoming
 * value with its field. Only on a difference does it store the value and raise PropertyChanged,
 * using static event-args instances created once and shared by all instances.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{

    /// <summary>
    /// Définition de l'entité Breaking news
    /// </summary>
    [DataContract]
    public class AdminBreakingNewsEntity : BaseAdminPropertyChanged
    {
        private static readonly PropertyChangedEventArgs _titlePropertyChangedEventArgs = new PropertyChangedEventArgs("Title");
        private static readonly PropertyChangedEventArgs _textPropertyChangedEventArgs = new PropertyChangedEventArgs("Text");
        private static readonly PropertyChangedEventArgs _datePropertyChangedEventArgs = new PropertyChangedEventArgs("Date");
        private static readonly PropertyChangedEventArgs _linkPropertyChangedEventArgs = new PropertyChangedEventArgs("Link");
        private static readonly PropertyChangedEventArgs _partnerPropertyChangedEventArgs = new PropertyChangedEventArgs("Partner");
        private static readonly PropertyChangedEventArgs _isPublishedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsPublished");

        private string _title;
        private string _text;
        /// <summary>
        /// Defaults to DateTime.MinValue until set, since DateTime is a value type and is never
        /// null.
        /// </summary>
        private DateTime _date;
        private BaseAdminLink _link;
        private AdminPartner _partner;
        /// <summary>
        /// Defaults to false, so a newly created item is unpublished until IsPublished is set.
        /// </summary>
        private bool _isPublished;

        /// <summary>
        /// Titre de la news
        /// </summary>
        [DataMember]
        public string Title
        {
            get
            {
                return this._title;
            }

            set
            {
                if (this._title != value)
                {
                    this._title = value;
                    this.RaisePropertyChanged(_titlePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Texte correspondant à la news
        /// </summary>
        [DataMember]
        public string Text
        {
            get
            {
                return this._text;
            }

            set
            {
                if (this._text != value)
                {
                    this._text = value;
                    this.RaisePropertyChanged(_textPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Date de la news
        /// </summary>
        [DataMember]
        public DateTime Date
        {
            get
            {
                return this._date;
            }

            set
            {
                // DateTime equality compares ticks only and ignores Kind. Setting the same instant
                // with a different Kind therefore raises nothing and keeps the old Kind.
                if (this._date != value)
                {
                    this._date = value;
                    this.RaisePropertyChanged(_datePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Lien associé à la news
        /// </summary>
        [DataMember]
        public BaseAdminLink Link
        {
            get
            {
                return this._link;
            }

            set
            {
                // Only replacing the link object raises Link; changes made inside the current link
                // are not reported by this class.
                if (this._link != value)
                {
                    this._link = value;
                    this.RaisePropertyChanged(_linkPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Partenaire associé à la news
        /// </summary>
        [DataMember]
        public AdminPartner Partner
        {
            get
            {
                return this._partner;
            }

            set
            {
                // Likewise, swapping the partner raises Partner, including setting it to null,
                // while edits within the current partner object do not.
                if (this._partner != value)
                {
                    this._partner = value;
                    this.RaisePropertyChanged(_partnerPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Publication de la news
        /// </summary>
        [DataMember]
        public bool IsPublished
        {
            get
            {
                return this._isPublished;
            }

            set
            {
                // Toggling publication raises IsPublished, and setting the current value again
                // does nothing.
                if (this._isPublished != value)
                {
                    this._isPublished = value;
                    this.RaisePropertyChanged(_isPublishedPropertyChangedEventArgs);
                }
            }
        }
    }
}
