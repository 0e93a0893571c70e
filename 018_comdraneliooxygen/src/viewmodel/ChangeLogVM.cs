namespace com.dranelio.oxygen.viewmodel
{
    using com.dranelio.oxygen.admin;
    using System;


    /// <summary>
    /// Part of the Change Log and its ViewModel handling has been taken out and 
    /// into its own class to make handling more organized
    /// </summary>
    public class ChangeLogVM : BaseOxygenViewModel
    {
        #region Private fields

        private String _LogDate;
        private String _LogPublishDate;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Log Version Number
        /// </summary>
        public int LogVersion { get; set; }
        /// <summary>
        /// Gets or sets the Log Change Message Text
        /// </summary>
        public String LogMessage { get; set; }
        /// <summary>
        /// Gets or sets the Log Date
        /// </summary>
        public String LogDate 
        { 
            get { return _LogDate; }
            set
            {
                // A null date is stored as an empty string so the bound view never receives null.
                if (value == null)
                    _LogDate = String.Empty;
                else
                    _LogDate = value;
            }
        }
        /// <summary>
        /// Gets or sets the Log Change User Name
        /// </summary>
        public String LogUser { get; set; }
        /// <summary>
        /// Gets or sets the Publish Date
        /// </summary>
        public String LogPublishDate
        {
            get { return _LogPublishDate; }
            set
            {
                // Null is replaced by an empty string, matching LogDate, so an unpublished entry
                // shows a blank cell.
                if (value == null)
                    _LogPublishDate = String.Empty;
                else
                    _LogPublishDate = value;
            }
        }
        /// <summary>
        /// Gets or sets whether version entry has been deleted
        /// </summary>
        public bool IsDeleted { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Create a Change Log ViewModel Object from the Log
        /// </summary>
        /// <param name="log"></param>
        public ChangeLogVM(ChangeLog log)
        {
            LogVersion = log.Version;
            LogMessage = log.Message;
            IsDeleted = log.Deleted;
            // The log date comes from the user stamp, formatted to the minute, e.g. 2015/03/07
            // 14:05, so seconds are dropped.
            LogDate = log.User.Date.ToString("yyyy/MM/dd HH:mm");
            LogUser = log.User.User.InternalName;
            // The backing field is written directly here; both branches already produce a non-null
            // string, so the setter's null check adds nothing.
            if (log.PublishDate != null)
                _LogPublishDate = log.PublishDate.Value.ToString("yyyy/MM/dd HH:mm");
            else
                _LogPublishDate = String.Empty;
        }

        #endregion
    }
}
