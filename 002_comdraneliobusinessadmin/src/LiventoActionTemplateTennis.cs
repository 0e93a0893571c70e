/*
 * Holds two player names, a period number, a score and a period label used to fill a tennis action
 * comment. The JSON constructor deserializes by the DataMember keys, copies the values over, then
 * sets the label. Generatecomment substitutes these values into a template.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace com.dranelio.business.admin
{
    [XmlRoot("liventoactiontemplatetennis")]
    [DataContract(Name = "liventoactiontemplatetennis")]
    public class LiventoActionTemplateTennis
    {
        #region fields

        private string _player1, _player2;
        private int _periodId;
        private string _score;

        #endregion

        #region Initialisation

        public LiventoActionTemplateTennis()
        { }

        /// <summary>
        /// languageid is not read, and PeriodNameString is set to a fixed text. Because it has no
        /// DataMember attribute, Json.NET neither reads nor writes it on this DataContract type.
        /// </summary>
        public LiventoActionTemplateTennis(string jsondata, int languageid)
        {
            var settingContent = JsonConvert.DeserializeObject<LiventoActionTemplateTennis>(jsondata);

            this.Player1 = settingContent.Player1;
            this.Player2 = settingContent.Player2;
            this.PeriodName = settingContent.PeriodName;
            this.Score = settingContent.Score;
            this.PeriodNameString = "TestPeriodTennis";
        }

        #endregion

        #region PublicMembers

        [XmlElement("player1")]
        [DataMember(Name = "player1")]
        public string Player1
        {
            get { return _player1; }

            set { this._player1 = value; }
        }

        [XmlElement("player2")]
        [DataMember(Name = "player2")]
        public string Player2
        {
            get { return _player2; }

            set { this._player2 = value; }
        }

        [XmlElement("periodname")]
        [DataMember(Name = "periodname")]
        public int PeriodName
        {
            get { return _periodId; }

            set { this._periodId = value; }
        }

        [XmlElement("score")]
        [DataMember(Name = "score")]
        public string Score
        {
            get { return _score; }
            set { this._score = value; }
        }

        //calculated field
        public string PeriodNameString { get; set; }

        #endregion

        #region PublicMethod
        public string Generatecomment(string comment)
        {
            // %period% takes the PeriodNameString label, not the integer PeriodName. For example,
            // "%player1% wins %score%" with Player1 "A" and Score "6-4" gives "A  wins 6-4 ".
            string comment2 = comment.Replace("%player1%", this.Player1 + " ")
                .Replace("%player2%", this.Player2 + " ")
                .Replace("%period%", this.PeriodNameString + " ")
                .Replace("%score%", this.Score + " ");

            return comment2;

        }
        #endregion
    }
}
