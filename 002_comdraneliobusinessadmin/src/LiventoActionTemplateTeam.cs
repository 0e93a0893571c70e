/*
 * Holds the names, period and time that fill the placeholders of a team-sport action comment. The
 * values come from a JSON string whose keys follow the DataMember names (player, team1, period,
 * time and so on), because Json.NET honors DataContract attributes. The constructors deserialize
 * into a temporary instance and copy the fields across. Generatecomment substitutes the values
 * into a template, and buildLiventoActionTemplateJson writes the current values back out as JSON.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace com.dranelio.business.admin
{
    [XmlRoot("liventoactiontemplateteam")]
    [DataContract(Name = "liventoactiontemplateteam")]
    public class LiventoActionTemplateTeam
    {
        #region fields

        private string _player, _player1, _player2, _team, _team1, _team2; 
        private int _periodId;
        private string _time;
        private string _periodenamestring;

        #endregion

        #region Initialisation

        public LiventoActionTemplateTeam()
        { }

        /// <summary>
        /// Alternative constructor to use an existing json string to initialize this object's inner properties.
        /// </summary>
        /// <param name="jsondata">The json data.</param>
        public LiventoActionTemplateTeam(string jsondata)
        {
            // Json.NET builds a separate instance through the parameterless constructor; its
            // values are copied over because a constructor cannot replace this. Periodenamestring
            // is not copied, so it stays null after this constructor.
            var settingContent = JsonConvert.DeserializeObject<LiventoActionTemplateTeam>(jsondata);

            this.Team = settingContent.Team;
            this.Team1 = settingContent.Team1;
            this.Team2 = settingContent.Team2;
            this.Player = settingContent.Player;
            this.Player1 = settingContent.Player1;
            this.Player2 = settingContent.Player2;
            this.PeriodName = settingContent.PeriodName;
            this.Time = settingContent.Time;
        }

        /// <summary>
        /// languageid is not read; Periodenamestring is set to a fixed text whatever the JSON held.
        /// </summary>
        public LiventoActionTemplateTeam(string jsondata, int languageid)
        {
            var settingContent = JsonConvert.DeserializeObject<LiventoActionTemplateTeam>(jsondata);

            this.Team = settingContent.Team;
            this.Team1 = settingContent.Team1;
            this.Team2 = settingContent.Team2;
            this.Player = settingContent.Player;
            this.Player1 = settingContent.Player1;
            this.Player2 = settingContent.Player2;
            this.PeriodName = settingContent.PeriodName;
            this.Time = settingContent.Time;
            this.Periodenamestring = "TestPeriodTeam";
        }

        #endregion

        #region PublicMembers

        /// <summary>
        /// Gets or sets the player.
        /// </summary>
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

        [XmlElement("team")]
        [DataMember(Name = "team")]
        public string Team
        {
            get { return _team; }

            set { this._team = value; }
        }

        [XmlElement("team1")]
        [DataMember(Name = "team1")]
        public string Team1
        {
            get { return _team1; }

            set { this._team1 = value; }
        }

        [XmlElement("team2")]
        [DataMember(Name = "team2")]
        public string Team2
        {
            get { return _team2; }

            set { this._team2 = value; }
        }

        /// <summary>
        /// Serialized under the key "period" although the property is PeriodName; it holds the
        /// integer kept in _periodId.
        /// </summary>
        [XmlElement("period")]
        [DataMember(Name = "period")]
        public int PeriodName
        {
            get { return _periodId; }

            set { this._periodId = value; }
        }
        [XmlElement("time")]
        [DataMember(Name = "time")]
        public string Time
        {
            get { return _time; }

            set { this._time = value; }
        }
        [XmlElement("periodenamestring")]
        [DataMember(Name = "periodenamestring")]
        public string Periodenamestring
        {
            get { return _periodenamestring; }

            set { this._periodenamestring = value; }
        }
        #endregion

        #region Serialization
        public string buildLiventoActionTemplateJson()
        {
            // Periodenamestring is a DataMember too, so it is written under "periodenamestring"
            // alongside the placeholder values.
            return JsonConvert.SerializeObject(this);
        }
        #endregion

        #region PublicMethod
        public string Generatecomment(string comment)
        {
            // Each value gets a trailing space, and the time an apostrophe plus a space, so
            // adjacent tokens stay apart; a null value becomes just that suffix. Replacing %team%
            // first does not touch %team1%, which does not contain %team%. Example: "%player%
            // scores at %time%" with Player "P" and Time "45" gives "P  scores at 45' ". Matching
            // is ordinal and case-sensitive, and %period% is not substituted here.
            string comment2 = comment.Replace("%team%", this.Team + " ").Replace("%team1%", this.Team1 + " ")
                .Replace("%team2%", this.Team2 + " ")
                .Replace("%player%", this.Player + " ")
                .Replace("%player1%", this.Player1 + " ")
                .Replace("%player2%", this.Player2 + " ")
                .Replace("%time%", this.Time + "' ");

            return comment2;

        }
        #endregion
    }
}
