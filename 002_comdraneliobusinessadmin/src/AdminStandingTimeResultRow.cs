/*
 * Reads one timed standing row from an XML fragment. FillFromXml parses the position as an integer
 * and keeps the time and the time gap as raw strings, assigning each through a setter that raises
 * PropertyChanged only when the value changes. Other child elements are read past and ignored.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Runtime.Serialization;

using com.dranelio.charon;

namespace com.dranelio.business.admin
{
    [DataContract()]
    public class AdminStandingTimeResultRow : AdminStandingResultRow
    {
        #region Atributes

        private static readonly PropertyChangedEventArgs _timePropertyChangedEventArgs =
            new PropertyChangedEventArgs("Time");
        private static readonly PropertyChangedEventArgs _timeDiffPropertyChangedEventArgs = 
            new PropertyChangedEventArgs("TimeDiff");

        private string _time;
        private string _timeDiff;

        #endregion
        #region Public Properties

        [DataMember]
        public string Time
        {
            get { return _time; }
            set
            {
                if (_time != value)
                {
                    _time = value;
                    RaisePropertyChanged(_timePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string TimeDiff
        {
            get { return _timeDiff; }
            set
            {
                if (_timeDiff != value)
                {
                    _timeDiff = value;
                    RaisePropertyChanged(_timeDiffPropertyChangedEventArgs);
                }
            }
        }

        #endregion
        #region Constructor

        public AdminStandingTimeResultRow()
        {

        }

        #endregion

        public override void FillFromXml(string xml)
        {
            XmlReader xmlReader =
                XmlReader.Create(new System.IO.StringReader(xml));

            // Reads only the first node: the XML declaration when one is present, otherwise the
            // row element itself. The loop's next Read then lands on the row element or on its
            // first child.
            xmlReader.Read(); // Ignore XML header

            while(xmlReader.Read() && xmlReader.NodeType != XmlNodeType.EndElement)
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    switch (xmlReader.Name)
                    {
                        case "position":
                            Position = Int32.Parse(xmlReader.ReadString());
                            break;
                        case "time":
                            // Stored exactly as read, with no parsing or check of the time format.
                            Time = xmlReader.ReadString();
                            break;
                        case "timediff":
                            TimeDiff = xmlReader.ReadString();
                            break;
                        default:
                            // The Depth check stops the row element itself, met at depth 0 when a
                            // declaration came first, from being swallowed by ReadString. Only
                            // nested unknown children with text are read past, so their end tags
                            // don't end the loop early.
                            if (xmlReader.Depth > 0 && !xmlReader.IsEmptyElement)
                            {
                                xmlReader.ReadString();
                            }
                            break;
                    }
                }
            }
        }
    }
}
