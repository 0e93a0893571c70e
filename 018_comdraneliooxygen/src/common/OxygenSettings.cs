/*
 * Stores the client's layout preferences, currently one bookmark flag, and converts them to and
 * from an XML string through Settings so they can be saved with the user. The getter writes an
 * AppSettings root with one child element per preference, and the setter reads the same shape
 * back. Only the flag's own property setter raises PropertyChanged; loading through Settings
 * writes the field directly, so bindings are not notified then.
 */
using com.dranelio.enums;
using com.dranelio.oxygen.helper;
using System.ComponentModel;
using System.Xml.Linq;

namespace com.dranelio.oxygen.common
{
    public class OxygenSettings : INotifyPropertyChanged
    {
        #region Constructors
        public OxygenSettings()
        {
        }
        #endregion

        #region Members
        private bool _addToFastSearchHistoricAutoInBookmarks;
        #endregion

        #region Interface
        public event PropertyChangedEventHandler PropertyChanged;
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public string Settings
        {
            get
            {
                var xelement = new XElement("AppSettings");
                var add = new XElement("AddToFastSearchHistoricAutoInBookmarks");
                // bool.ToString writes "True" or "False", which bool.Parse in the setter reads
                // back.
                add.Value = _addToFastSearchHistoricAutoInBookmarks.ToString();
                xelement.Add(add);

                return xelement.ToString();
            }
            set
            {
                // A null string changes nothing; malformed XML makes XElement.Parse throw, and
                // non-boolean element text makes bool.Parse throw a FormatException.
                if (value == null) return;
                var xelementSettings = XElement.Parse(value);
                // Reads from the root when it is AppSettings, else from an AppSettings element under
                // the root; any absent element keeps the current value.
                var xelementAppSettings = xelementSettings.Name == "AppSettings"
                    ? xelementSettings
                    : xelementSettings.Element("AppSettings");
                if (xelementAppSettings != null)
                {
                    var addToFastSearchHistoricAutoInBookmarks =
                        xelementAppSettings.Element("AddToFastSearchHistoricAutoInBookmarks");
                    if (addToFastSearchHistoricAutoInBookmarks != null)
                        _addToFastSearchHistoricAutoInBookmarks = bool.Parse(addToFastSearchHistoricAutoInBookmarks.Value);
                }
            }
        }

        public bool AddToFastSearchHistoricAutoInBookmarks
        {
            get { return _addToFastSearchHistoricAutoInBookmarks; }
            set
            {
                _addToFastSearchHistoricAutoInBookmarks = value;
                FirePropertyChanged("AddToFastSearchHistoricAutoInBookmarks");
            }
        }
    }

}
