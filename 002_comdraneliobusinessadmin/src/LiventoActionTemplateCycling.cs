/*
 * Reads cycling race fields from JSON and substitutes them into a text template. The JSON
 * constructor deserializes a temporary instance with Newtonsoft.Json and copies each property
 * across. Generatecomment then swaps each percent-delimited token in the given text for the
 * matching value. The XmlElement and DataMember attributes give the lowercase names used by XML
 * and data-contract serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace com.dranelio.business.admin
{

    [XmlRoot("liventoactiontemplatecycling")]
    [DataContract(Name = "liventoactiontemplatecycling")]
    public class LiventoActionTemplateCycling
    {
        private string _player;
        private string _player1;
        private string _player2;
        private string _player3;
        private int _km;
        private string _race;
        private string _passage;
      
        public LiventoActionTemplateCycling()
        {
        }

        /// <summary>
        /// Newtonsoft.Json builds the temporary instance through the public parameterless
        /// constructor, so this one does not call itself; members absent from the JSON keep their
        /// defaults, null for strings and 0 for Km, and those defaults are copied too.
        /// </summary>
        public LiventoActionTemplateCycling(string jsondata)
        {
            var liveactiontemplatecycling = JsonConvert.DeserializeObject<LiventoActionTemplateCycling>(jsondata);
            Player = liveactiontemplatecycling.Player;
            Player1 = liveactiontemplatecycling.Player1;
            Player2 = liveactiontemplatecycling.Player2;
            Player3 = liveactiontemplatecycling.Player3;
            Km = liveactiontemplatecycling.Km;
            Race = liveactiontemplatecycling.Race;
            Passage = liveactiontemplatecycling.Passage;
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

        [XmlElement("km")]
        [DataMember(Name = "km")]
        public int Km
        {
            get { return _km; }
            set { _km = value; }
        }

        [XmlElement("race")]
        [DataMember(Name = "race")]
        public string Race
        {
            get { return _race; }
            set { _race = value; }
        }

        [XmlElement("passage")]
        [DataMember(Name = "passage")]
        public string Passage
        {
            get { return _passage; }
            set { _passage = value; }
        }

        /// <summary>
        /// Each value is inserted with a trailing space, and a null value becomes a single space.
        /// Example: with Race "Stage" and Km 42, "%race% after %km%" becomes "Stage  after 42 ".
        /// Passage fills the %genericfield% token. Replace matches ordinally and case-sensitively,
        /// so "%Km%" stays as written.
        /// </summary>
        public string Generatecomment(string comment)
        {
            return comment
                .Replace("%player%", Player + " ")
                .Replace("%player1%", Player1 + " ")
                .Replace("%player2%", Player2 + " ")
                .Replace("%player3%", Player3 + " ")
                .Replace("%km%", Km + " ")
                .Replace("%race%", Race + " ")
                .Replace("%genericfield%", Passage + " ");
        }
    }
}
