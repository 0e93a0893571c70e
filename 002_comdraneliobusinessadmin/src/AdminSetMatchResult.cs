/*
 * Stores the set scores of both sides, keyed by set number. GetResultsTVP turns them into two
 * rows, one per side, with the sets won, the per-set scores and, in the winner's row only, a
 * winner-first score text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminSetMatchResult : Admin1vs1MatchResult
    {
        /// <summary>
        /// Both dictionaries start empty. GetResultsTVP looks up sets 1 to 6 as keys, so scores are
        /// expected under those numbers.
        /// </summary>
        public AdminSetMatchResult()
        {
            TeamPlayer1PeriodScore = new Dictionary<int, int>();
            TeamPlayer2PeriodScore = new Dictionary<int, int>();
        }

        private static readonly PropertyChangedEventArgs _teamPlayer1PeriodScorePropertyChangedEventArgs = new PropertyChangedEventArgs("TeamPlayer1PeriodScore");
        private Dictionary<int, int> _teamPlayer1PeriodScore;
        [DataMember]
        public Dictionary<int, int> TeamPlayer1PeriodScore
        {
            get { return _teamPlayer1PeriodScore; }
            set { if (_teamPlayer1PeriodScore != value) { _teamPlayer1PeriodScore = value; RaisePropertyChanged(_teamPlayer1PeriodScorePropertyChangedEventArgs); } }
        }

        private static readonly PropertyChangedEventArgs _teamPlayer2PeriodScorePropertyChangedEventArgs = new PropertyChangedEventArgs("TeamPlayer2PeriodScore");
        private Dictionary<int, int> _teamPlayer2PeriodScore;
        [DataMember]
        public Dictionary<int, int> TeamPlayer2PeriodScore
        {
            get { return _teamPlayer2PeriodScore; }
            set { if (_teamPlayer2PeriodScore != value) { _teamPlayer2PeriodScore = value; RaisePropertyChanged(_teamPlayer2PeriodScorePropertyChangedEventArgs); } }
        }

        /// <summary>
        /// Example: side 1 {1:6, 2:3, 3:6} and side 2 {1:4, 2:6, 3:2} give 2 and 1 sets won and
        /// strings "6.3.6." and "4.6.2.". Side 1 wins, and its row gets "6/4 3/6 6/2" while side
        /// 2's row gets an empty string.
        /// </summary>
        public override object[][] GetResultsTVP()
        {
            var results = new object[2][];

            var teamPlayer1Sets = 0;
            var teamPlayer2Sets = 0;

            var resultPlayer1 = string.Empty;
            var resultPlayer2 = string.Empty;

            for (var sets = 1; sets <= 6; sets++)
            {
                // Counting stops at the first set number missing from either side, so a set 3 that
                // follows a missing set 2 is not counted.
                if (!TeamPlayer1PeriodScore.ContainsKey(sets) || !TeamPlayer2PeriodScore.ContainsKey(sets))
                {
                    break;
                }

                var p1Set = TeamPlayer1PeriodScore[sets];
                var p2Set = TeamPlayer2PeriodScore[sets];

                // Equal scores in a set count for neither side.
                if (p2Set > p1Set)
                {
                    teamPlayer2Sets++;
                }
                else if (p1Set > p2Set)
                {
                    teamPlayer1Sets++;
                }
                resultPlayer1 = resultPlayer1 + p1Set + ".";
                resultPlayer2 = resultPlayer2 + p2Set + ".";
            }

            var tie = string.Empty;
            // Equal set counts, including none at all, make side 1 the winner unless an
            // abandonment overrides it.
            var isTeamPlayer1Winner = teamPlayer1Sets >= teamPlayer2Sets;

            var abandoned = TeamPlayerAbandonned;
            if(abandoned != null)
            {
                // The abandoning side gets "A" appended to its string and is made the loser,
                // regardless of sets won.
                if (TeamPlayerAbandonned == (int) PlayerParticipant.Team1)
                {
                    resultPlayer1 = resultPlayer1 + "A";
                    isTeamPlayer1Winner = false;
                }
                else if (TeamPlayerAbandonned == (int) PlayerParticipant.Team2)
                {
                    resultPlayer2 = resultPlayer2 + "A";
                    isTeamPlayer1Winner = true;
                }
            }

            // This loop skips gaps instead of stopping, so the score text can include sets the
            // counting loop never reached.
            for (var sets = 1; sets <= 6; sets++)
            {
                if (TeamPlayer1PeriodScore.ContainsKey(sets) && TeamPlayer2PeriodScore.ContainsKey(sets))
                {
                    var p1Set = TeamPlayer1PeriodScore[sets];
                    var p2Set = TeamPlayer2PeriodScore[sets];

                    if (isTeamPlayer1Winner)
                    {
                        tie = tie + p1Set + "/" + p2Set + " ";
                    }
                    else
                    {
                        tie = tie + p2Set + "/" + p1Set + " ";
                    }
                }
            }
            tie = tie.Trim();

            // The rank column is 1 for the winner and 2 for the loser, and the last column is
            // always 0 in this class.
            results[0] = new object[] { TeamPlayer1.NetsportId, isTeamPlayer1Winner ? 1 : 2, teamPlayer1Sets, resultPlayer1, 0, isTeamPlayer1Winner ? tie : string.Empty, 0 };
            results[1] = new object[] { TeamPlayer2.NetsportId, isTeamPlayer1Winner ? 2 : 1, teamPlayer2Sets, resultPlayer2, 0, isTeamPlayer1Winner ? string.Empty : tie, 0 };
            return results;
        }
    }
}
