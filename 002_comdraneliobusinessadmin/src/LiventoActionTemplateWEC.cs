/*
 * Holds five player names, a lap number and a race name used to fill a motor-racing action
 * comment. The JSON constructor deserializes a temporary instance keyed by the DataMember names
 * and copies all seven values over. Generatecomment then swaps the matching placeholders in a
 * template for those values.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Newtonsoft.Json;



namespace com.dranelio.business.admin
{
    [XmlRoot("liventoactiontemplatwec")]
    [DataContract(Name = "liventoactiontemplatewec")]
    public class LiventoActionTemplateWEC
    {
        #region fields

        private string _player, _player1, _player2, _player3, _player4;
        private int _lap;
        private string _race;

        #endregion

        #region Initialisation

        public LiventoActionTemplateWEC()
        { }

        public LiventoActionTemplateWEC(string jsondata)
        {
                // Json.NET cannot fill this instance from inside its own constructor, so it
                // creates a separate one and each property is copied. Keys missing from the JSON
                // leave their values at null or 0.
                var settingContent = JsonConvert.DeserializeObject<LiventoActionTemplateWEC>(jsondata);

                this.Player = settingContent.Player;
                this.Player1 = settingContent.Player1;
                this.Player2 = settingContent.Player2;
                this.Player3 = settingContent.Player3;
                this.Player4 = settingContent.Player4;
                this.Lap = settingContent.Lap;
                this.Race = settingContent.Race;
        }

        #endregion

        #region PublicMembers

        [XmlElement("player")]
        [DataMember(Name = "player")]
        public string Player
        {
            get { return _player; }
            set { this._player = value; }
        }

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

        [XmlElement("player3")]
        [DataMember(Name = "player3")]
        public string Player3
        {
            get { return _player3; }
            set { this._player3 = value; }
        }

        [XmlElement("player4")]
        [DataMember(Name = "player4")]
        public string Player4
        {
            get { return _player4; }

            set { this._player4 = value; }
        }

        /// <summary>
        /// Serialized as "lap"; an absent key leaves it at 0, which Generatecomment renders as "0
        /// ".
        /// </summary>
        [XmlElement("lap")]
        [DataMember(Name = "lap")]
        public int Lap
        {
            get { return _lap; }

            set { this._lap = value; }
        }

        [XmlElement("race")]
        [DataMember(Name = "race")]
        public string Race
        {
            get { return _race; }
            set { this._race = value; }
        }

        #endregion

        #region PublicMethod
        public string Generatecomment(string comment)
        {
            // %player% is replaced first without touching %player1% to %player4%, because the
            // closing % must follow directly. Each value gets a trailing space; for example,
            // "%player1% leads on lap %lap%" with Player1 "A" and Lap 12 gives "A  leads on lap 12
            // ".
            string comment2 = comment.Replace("%player%", this.Player + " ")
                .Replace("%player1%", this.Player1 + " ")
                .Replace("%player2%", this.Player2 + " ")
                .Replace("%player3%", this.Player3 + " ")
                .Replace("%player4%", this.Player4 + " ")
                .Replace("%lap%", this.Lap + " ")
                .Replace("%race%", this.Race + " ");

            return comment2;

        }
        #endregion
    }
}
