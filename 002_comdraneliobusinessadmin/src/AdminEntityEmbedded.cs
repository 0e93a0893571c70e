/*
 * Holds the legend and thumbnail of an embedded item on top of the localized base entity, and
 * supports IEditableObject: BeginEdit snapshots Legend, LocalizedName and Thumbnail into EditCopy,
 * CancelEdit writes them back, and EndEdit discards the snapshot.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract()]
    public class AdminEntityEmbedded : AdminEntityLocalized, IAdminEmbedded, IEditableObject
    {
        public AdminEntityEmbedded(AdminDataType dataType, AdminLanguage language)
            : base(dataType, language)
        {
        }

        private String _legend;
        private static PropertyChangedEventArgs _legendPropertyChangedEventArgs = new PropertyChangedEventArgs("Legend");
        [DataMember()]
        public String Legend
        {
            get { return _legend; }
            set
            {
                if (_legend != value)
                {
                    _legend = value;
                    RaisePropertyChanged(_legendPropertyChangedEventArgs);
                }
            }
        }

        private String _thumbnail;
        private static PropertyChangedEventArgs _thumbnailPropertyChangedEventArgs = new PropertyChangedEventArgs("Thumbnail");
        [DataMember()]
        public String Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                if (_thumbnail != value)
                {
                    _thumbnail = value;
                    RaisePropertyChanged(_thumbnailPropertyChangedEventArgs);
                }
            }
        }



        #region IEditableObject Members

        public AdminEntityEmbedded EditCopy { get; private set; }

        /// <summary>
        /// Values go straight into the copy's backing fields, so building the snapshot raises no
        /// PropertyChanged. A second BeginEdit overwrites the earlier snapshot with the current
        /// values.
        /// </summary>
        public void BeginEdit()
        {
            EditCopy = new AdminEntityEmbedded(DataType, Language);
            EditCopy._legend = Legend;
            EditCopy._localizedName = LocalizedName;
            EditCopy._thumbnail = Thumbnail;
        }

        /// <summary>
        /// Restores through the backing fields, so listeners get no PropertyChanged for the
        /// reverted values. Without a prior BeginEdit this only leaves EditCopy null.
        /// </summary>
        public void CancelEdit()
        {
            if (EditCopy != null)
            {
                _legend = EditCopy.Legend;
                _localizedName = EditCopy.LocalizedName;
                _thumbnail = EditCopy.Thumbnail;
            }
            EditCopy = null;
        }

        /// <summary>
        /// Keeps the edited values and drops the snapshot, so a later CancelEdit changes nothing.
        /// </summary>
        public void EndEdit()
        {
            EditCopy = null;
        }

        #endregion
    }
}
