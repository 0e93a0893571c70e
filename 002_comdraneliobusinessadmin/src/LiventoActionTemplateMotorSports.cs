/*
 * Reads motor-sport race fields (five player slots, a lap number and a race name) from JSON and
 * substitutes them into a text template. The JSON constructor deserializes a temporary instance
 * with Newtonsoft.Json and copies every property onto this one. Generatecomment replaces
 * percent-delimited tokens with those values. XmlElement and DataMember names fix the lowercase
 * element and member names for XML and data-contract serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace com.dranelio.business.admin
{

    [XmlRoot("liventoactiontemplatemotorsports")]
    [DataContract(Name = "liventoactiontemplatemotorsports")]
    public class LiventoActionTemplateMotorSports
    {
        private string _player;
        private string _player1;
        private string _player2;
        private string _player3;
        private string _player4;
        private int _lap;
        private string _race;

        public LiventoActionTemplateMotorSports()
        {
        }

        /// <summary>
        /// The temporary object comes from the public parameterless constructor, so there is no
        /// recursion here; any member missing from the JSON arrives as null, or 0 for Lap, and is
        /// copied as such.
        /// </summary>
        public LiventoActionTemplateMotorSports(string jsondata)
        {
            var liveactiontemplatemotorsports = JsonConvert.DeserializeObject<LiventoActionTemplateMotorSports>(jsondata);
            Player = liveactiontemplatemotorsports.Player;
            Player1 = liveactiontemplatemotorsports.Player1;
            Player2 = liveactiontemplatemotorsports.Player2;
            Player3 = liveactiontemplatemotorsports.Player3;
            Player4 = liveactiontemplatemotorsports.Player4;
            Lap = liveactiontemplatemotorsports.Lap;
            Race = liveactiontemplatemotorsports.Race;
        }

        [XmlElement("player")]
        [DataMember(Name = "player")]
        public string Player
        {
            get { return _player; }
            set { _player = value; }
        }

        [XmlElement("player1")]
        [DataMember(Name = "player1")]
        public string Player1
        {
            get { return _player1; }
            set { _player1 = value; }
        }

        [XmlElement("player2")]
        [DataMember(Name = "player2")]
        public string Player2
        {
            get { return _player2; }
            set { _player2 = value; }
        }

        [XmlElement("player3")]
        [DataMember(Name = "player3")]
        public string Player3
        {
            get { return _player3; }
            set { _player3 = value; }
        }

        [XmlElement("player4")]
        [DataMember(Name = "player4")]
        public string Player4
        {
            get { return _player4; }
            set { _player4 = value; }
        }

        [XmlElement("lap")]
        [DataMember(Name = "lap")]
        public int Lap
        {
            get { return _lap; }
            set { _lap = value; }
        }

        [XmlElement("race")]
        [DataMember(Name = "race")]
        public string Race
        {
            get { return _race; }
            set { _race = value; }
        }

        /// <summary>
        /// Tokens are replaced in order, and "%player%" never matches inside "%player1%" to
        /// "%player4%" because the digit sits before the closing percent sign. Each value gets a
        /// trailing space and null becomes " ". Example: Player "A" and Lap 12 turn "%player% on
        /// lap %lap%" into "A  on lap 12 ". A null comment throws, since Replace is called on it.
        /// </summary>
        public string Generatecomment(string comment)
        {
            return comment
                .Replace("%player%", Player + " ")
                .Replace("%player1%", Player1 + " ")
                .Replace("%player2%", Player2 + " ")
                .Replace("%player3%", Player3 + " ")
                .Replace("%player4%", Player4 + " ")
                .Replace("%lap%", Lap + " ")
                .Replace("%race%", Race + " ");
        }
    }
}
