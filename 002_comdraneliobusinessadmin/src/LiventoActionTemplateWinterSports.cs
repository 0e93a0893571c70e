/*
 * Holds one player name that fills the %player% placeholder of a winter-sports action comment; the
 * JSON constructor reads it from the "player" key through a temporary deserialized instance.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Newtonsoft.Json;


namespace com.dranelio.business.admin
{
    [XmlRoot("liventoactiontemplatwintersports")]
    [DataContract(Name = "liventoactiontemplatwintersports")]
    public class LiventoActionTemplateWinterSports
    {
        #region fields

        private string _player;

        #endregion

        #region Initialisation

        public LiventoActionTemplateWinterSports()
        { }

        public LiventoActionTemplateWinterSports(string jsondata)
        {
                var settingContent = JsonConvert.DeserializeObject<LiventoActionTemplateWinterSports>(jsondata);

                this.Player = settingContent.Player;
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

        #endregion

        #region PublicMethod
        public string Generatecomment(string comment)
        {
            // Only %player% is substituted, and any other placeholder stays in the text as
            // written. A null Player yields a single space.
            string comment2 = comment.Replace("%player%", this.Player + " ");

            return comment2;

        }
        #endregion
    }
}
