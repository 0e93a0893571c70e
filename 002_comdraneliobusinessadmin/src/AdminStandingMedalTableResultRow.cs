/*
 * Reads one medal-table standing row from an XML fragment and exposes its counts as
 * change-notifying properties. FillFromXml walks the row element's direct children, parses the
 * position and the total, gold, silver and bronze counts as integers, and assigns them through the
 * setters, so PropertyChanged fires only for values that differ from the current ones. Position is
 * set on the base row; unknown child elements are read past and ignored.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Runtime.Serialization;

using com.dranelio.charon;

namespace com.dranelio.business.admin
{
    [DataContract()]
    public class AdminStandingMedalTableResultRow : AdminStandingResultRow
    {
        #region Atributes
        
        /// <summary>
        /// One shared, immutable args object per property, so a setter raises PropertyChanged
        /// without allocating each time.
        /// </summary>
        private static readonly PropertyChangedEventArgs _totalMedalPropertyChangedEventArgs = 
            new PropertyChangedEventArgs("TotalMedal");
        private static readonly PropertyChangedEventArgs _goldMedalPropertyChangedEventArgs = 
            new PropertyChangedEventArgs("GoldMedal");
        private static readonly PropertyChangedEventArgs _silverMedalPropertyChangedEventArgs = 
            new PropertyChangedEventArgs("SilverMedal");
        private static readonly PropertyChangedEventArgs _bronzeMedalPropertyChangedEventArgs
            = new PropertyChangedEventArgs("BronzeMedal");

        private int _totalMedal;
        private int _goldMedal;
        private int _silverMedal;
        private int _bronzeMedal;

        #endregion
        #region Public Properties

        [DataMember]
        public int TotalMedal
        {
            get { return _totalMedal; }
            set
            {
                // Assigning the same count again raises no event, so reloading identical XML
                // notifies listeners only of values that changed.
                if (_totalMedal != value)
                {
                    _totalMedal = value;
                    RaisePropertyChanged(_totalMedalPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int GoldMedal
        {
            get { return _goldMedal; }
            set
            {
                if (_goldMedal != value)
                {
                    _goldMedal = value;
                    RaisePropertyChanged(_goldMedalPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int SilverMedal
        {
            get { return _silverMedal; }
            set
            {
                if (_silverMedal != value)
                {
                    _silverMedal = value;
                    RaisePropertyChanged(_silverMedalPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int BronzeMedal
        {
            get { return _bronzeMedal; }
            set
            {
                if (_bronzeMedal != value)
                {
                    _bronzeMedal = value;
                    RaisePropertyChanged(_bronzeMedalPropertyChangedEventArgs);
                }
            }
        }


        #endregion
        #region Constructor

        public AdminStandingMedalTableResultRow()
        {

        }

        #endregion

        /// <summary>
        /// Expects one row element whose children hold plain text: for example, a row containing
        /// position 3 and goldmedal 2 sets Position to 3 and GoldMedal to 2 and leaves the other
        /// counts unchanged.
        /// </summary>
        public override void FillFromXml(string xml)
        {
            XmlReader xmlReader =
                XmlReader.Create(new System.IO.StringReader(xml));

            // Moves past the XML declaration and any whitespace to the row element, with or
            // without a declaration, so the loop starts at the row's children.
            xmlReader.MoveToContent(); // Ignore XML header

            // ReadString consumes a child's text and leaves the reader on that child's end tag,
            // which the next Read steps past; so the first EndElement this condition sees is the
            // row's own closing tag. Whitespace and other non-element nodes between children fail
            // the Element test and are skipped.
            while(xmlReader.Read() && xmlReader.NodeType != XmlNodeType.EndElement)
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    switch (xmlReader.Name)
                    {
                        case "position":
                            // Int32.Parse throws FormatException on empty or non-integer text,
                            // such as an empty position element; fields assigned before that point
                            // keep their new values.
                            Position = Int32.Parse(xmlReader.ReadString());
                            break;
                        case "totalmedal":
                            TotalMedal = Int32.Parse(xmlReader.ReadString());
                            break;
                        case "goldmedal":
                            GoldMedal = Int32.Parse(xmlReader.ReadString());
                            break;
                        case "silvermedal":
                            SilverMedal = Int32.Parse(xmlReader.ReadString());
                            break;
                        case "bronzemedal":
                            BronzeMedal = Int32.Parse(xmlReader.ReadString());
                            break;
                        default:
                            // Unknown elements with text are read past so their end tag is not
                            // mistaken for the row's closing tag; empty elements produce no end
                            // tag and are left alone.
                            if (!xmlReader.IsEmptyElement)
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
