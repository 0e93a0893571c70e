/*
 * Carries one match score notification as a flat data contract: ids for the match, sport and both
 * sides, each side's score with a free-text detail string, a status code and a creation date.
 * Every property is a DataMember, so all twelve travel when serialized.
 */
using System;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract()]
    public class AdminNotificationMatchScore
    {
        public AdminNotificationMatchScore()
        {
        }

        [DataMember()]
        public int Id { get; set; }

        [DataMember()]
        public int MatchId { get; set; }

        [DataMember()]
        public int SportId { get; set; }

        [DataMember()]
        public int MatchType { get; set; }

        [DataMember()]
        public int HomeRefId { get; set; }

        [DataMember()]
        public int HomeScore { get; set; }

        [DataMember()]
        public string HomeScoreDetails { get; set; }

        [DataMember()]
        public int AwayRefId { get; set; }

        [DataMember()]
        public int AwayScore { get; set; }

        [DataMember()]
        public string AwayScoreDetails { get; set; }

        [DataMember()]
        public int MatchStatus { get; set; }

        [DataMember()]
        public DateTime CreationDate { get; set; }
    }
}
