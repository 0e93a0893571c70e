/*
 * Extends set scoring with per-set tie-break scores and an optional first-service side.
 * GetResultsTVP produces one row for each side, adding a padded tie-break string and a serve flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminSetAndTieBreakMatchResult : AdminSetMatchResult
    {
        /// <summary>
        /// Both tie-break dictionaries start empty and are keyed by set number, like the period
        /// scores. A set missing from either one is written as 00/00.
        /// </summary>
        public AdminSetAndTieBreakMatchResult()
        {
            TeamPlayer1TieBreakScore = new Dictionary<int, int>();
            TeamPlayer2TieBreakScore = new Dictionary<int, int>();
        }

        private static readonly PropertyChangedEventArgs _teamPlayer1TieBreakScorePropertyChangedEventArgs = new PropertyChangedEventArgs("TeamPlayer1TieBreakScore");
        private Dictionary<int, int> _teamPlayer1TieBreakScore;
        [DataMember]
        public Dictionary<int, int> TeamPlayer1TieBreakScore
        {
            get { return _teamPlayer1TieBreakScore; }
            set { if (_teamPlayer1TieBreakScore != value) { _teamPlayer1TieBreakScore = value; RaisePropertyChanged(_teamPlayer1TieBreakScorePropertyChangedEventArgs); } }
        }

        private static readonly PropertyChangedEventArgs _teamPlayer2TieBreakScorePropertyChangedEventArgs = new PropertyChangedEventArgs("TeamPlayer2TieBreakScore");
        private Dictionary<int, int> _teamPlayer2TieBreakScore;
        [DataMember]
        public Dictionary<int, int> TeamPlayer2TieBreakScore
        {
            get { return _teamPlayer2TieBreakScore; }
            set { if (_teamPlayer2TieBreakScore != value) { _teamPlayer2TieBreakScore = value; RaisePropertyChanged(_teamPlayer2TieBreakScorePropertyChangedEventArgs); } }
        }

        private static readonly PropertyChangedEventArgs _firstServiceTeamPlayerPropertyChangedEventArgs = new PropertyChangedEventArgs("FirstServiceTeamPlayer");
        private int? _firstServiceTeamPlayer;
        [DataMember]
        public int? FirstServiceTeamPlayer
        {
            get { return _firstServiceTeamPlayer; }
            set { if (_firstServiceTeamPlayer != value) { _firstServiceTeamPlayer = value; RaisePropertyChanged(_firstServiceTeamPlayerPropertyChangedEventArgs); } }
        }

        /// <summary>
        /// Each row holds: id, 1 or 2 for winner or loser, sets won, per-set scores joined with
        /// ".", 0, a score text, and a serve flag. The winner's row receives the set scores, such
        /// as "6/4 7/6". The loser's row receives the tie-break text, such as "T00/00 07/05 00/00
        /// 00/00 00/00 00/00".
        /// </summary>
        public override object[][] GetResultsTVP()
        {
            var results = new object[2][];

            var teamPlayer1Sets = 0;
            var teamPlayer2Sets = 0;
            var teamPlayerTotal = 0;

            var resultStringPlayer1 = String.Empty;
            var resultStringPlayer2 = String.Empty;

            // At most six sets are read. Counting stops at the first set missing from either side,
            // so sets after a gap add nothing to the wins, the ".” strings or teamPlayerTotal.
            for (int sets = 1; sets <= 6; sets++)
            {
                if (!TeamPlayer1PeriodScore.ContainsKey(sets) || !TeamPlayer2PeriodScore.ContainsKey(sets))
                {
                    break;
                }

                //get result                
                var p1Set = TeamPlayer1PeriodScore[sets];
                var p2Set = TeamPlayer2PeriodScore[sets];

                // A set with equal scores counts for neither side.
                if (p2Set > p1Set)
                {
                    teamPlayer2Sets++;
                }
                else if (p1Set > p2Set)
                {
                    teamPlayer1Sets++;
                }

                resultStringPlayer1 = resultStringPlayer1 + p1Set + ".";
                resultStringPlayer2 = resultStringPlayer2 + p2Set + ".";

                // teamPlayerTotal is the sum of both sides' game scores over the counted sets;
                // only its parity is used for the serve flag.
                teamPlayerTotal = teamPlayerTotal + p1Set + p2Set;
            }

            var tieString = string.Empty;
            var tieType = "T";
            // Equal set counts, including no sets at all, make side 1 the winner unless an
            // abandonment below overrides it.
            var isTeamPlayer1Winner = teamPlayer1Sets >= teamPlayer2Sets;

            var abandoned = TeamPlayerAbandonned;
            if (abandoned != null)
            {
                // The side that abandoned gets "A" appended to its result string and is made the
                // loser, whatever the set count.
                if (abandoned == (int)PlayerParticipant.Team1)
                {
                    resultStringPlayer1 = resultStringPlayer1 + "A";
                    isTeamPlayer1Winner = false;
                }
                else if (abandoned == (int)PlayerParticipant.Team2)
                {
                    resultStringPlayer2 = resultStringPlayer2 + "A";
                    isTeamPlayer1Winner = true;
                }
            }

            // Unlike the first loop, this loop does not stop at a gap. Set scores appear for every
            // set present on both sides, and a tie-break entry is written for all six set numbers.
            for (int sets = 1; sets <= 6; sets++)
            {
                if (TeamPlayer1PeriodScore.ContainsKey(sets) && TeamPlayer2PeriodScore.ContainsKey(sets))
                {
                    var p1Set = TeamPlayer1PeriodScore[sets];
                    var p2Set = TeamPlayer2PeriodScore[sets];

                    if (isTeamPlayer1Winner)
                    {
                        tieString = tieString + p1Set + "/" + p2Set + " ";
                    }
                    else
                    {
                        tieString = tieString + p2Set + "/" + p1Set + " ";
                    }
                }

                string p1Tie;
                string p2Tie;

                if (TeamPlayer1TieBreakScore.ContainsKey(sets) && TeamPlayer2TieBreakScore.ContainsKey(sets))
                {
                    p1Tie = TeamPlayer1TieBreakScore[sets].ToString();
                    p2Tie = TeamPlayer2TieBreakScore[sets].ToString();
                }
                else
                {
                    p1Tie = "0";
                    p2Tie = "0";
                }

                if (isTeamPlayer1Winner)
                {
                    // Values shorter than two characters get a leading "0": a tie-break of 7 to 5
                    // becomes "07/05", while 10 stays "10". Scores are always written winner
                    // first.
                    tieType = tieType + (p1Tie.Length < 2 ? "0" : "") + p1Tie + "/" + (p2Tie.Length < 2 ? "0" : "") + p2Tie + " ";
                }
                else
                {
                    tieType = tieType + (p2Tie.Length < 2 ? "0" : "") + p2Tie + "/" + (p1Tie.Length < 2 ? "0" : "") + p1Tie + " ";
                }
            }
            tieString = tieString.Trim();
            tieType = tieType.Trim();

            int? serving = null;
            if (FirstServiceTeamPlayer != null)
            {
                // Here & binds looser than + and %, so this is 2 - (F & m) / m with m =
                // teamPlayerTotal % 2 + 1. For F of 1 or 2, serving equals F when the total is
                // even and the other side when it is odd. Example: F = 1 with sets 6-4 and 7-6
                // gives a total of 23, m = 2, 1 & 2 = 0, so serving is 2.
                serving = 2 - ( (int) FirstServiceTeamPlayer & teamPlayerTotal % 2 + 1) / (teamPlayerTotal % 2 + 1);
            }

            // serving 1 puts 1 in side 1's row and 0 in side 2's row, and serving 2 does the
            // opposite. With no first-service value, both rows get 0.
            results[0] = new object[] { TeamPlayer1.NetsportId, isTeamPlayer1Winner ? 1 : 2, teamPlayer1Sets, resultStringPlayer1, 0, isTeamPlayer1Winner ? tieString : tieType, serving == null ? 0 : 2 - (int)serving };
            results[1] = new object[] { TeamPlayer2.NetsportId, isTeamPlayer1Winner ? 2 : 1, teamPlayer2Sets, resultStringPlayer2, 0, isTeamPlayer1Winner ? tieType : tieString, serving == null ? 0 : (int) serving - 1 };
            return results;
        }
    }
}
