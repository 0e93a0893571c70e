/*
 * Extends the result row with a list of sub-match results and two separators, both "/" by default.
 * GetResultsTVP is overridden to put the sub-match values before the extra columns, total and
 * difference. Sub-match values are joined with SubMatchSeparator, both inside one sub-match and
 * between sub-matches. Separator divides that block from the rest and replaces the fixed "/" of
 * the base row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminMatchResultRowWithSubmatches : AdminMatchResultRow
    {
        private static readonly PropertyChangedEventArgs _separatorPropertyChangedEventArgs = new PropertyChangedEventArgs("Separator");
        private string _separator = "/";

        private static readonly PropertyChangedEventArgs _subMatchSeparatorPropertyChangedEventArgs = new PropertyChangedEventArgs("SubMatchSeparator");
        private string _subMatchSeparator = "/";

        private static readonly PropertyChangedEventArgs _subMatchResultListPropertyChangedEventArgs = new PropertyChangedEventArgs("SubMatchResultList");
        /// <summary>
        /// This list is independent of the SubMatchResultList inside each
        /// AdminMatchResultRowSubmatch; only the top level is read when building results.
        /// </summary>
        private List<AdminMatchResultRowSubmatch> _subMatchResultList;

        public AdminMatchResultRowWithSubmatches()
        {
            _subMatchResultList = new List<AdminMatchResultRowSubmatch>();
        }

        [DataMember]
        public string Separator
        {
            get { return _separator; }
            set { if (_separator != value) { _separator = value; RaisePropertyChanged(_separatorPropertyChangedEventArgs); } }
        }

        [DataMember]
        public string SubMatchSeparator
        {
            get { return _subMatchSeparator; }
            set { if (_subMatchSeparator != value) { _subMatchSeparator = value; RaisePropertyChanged(_subMatchSeparatorPropertyChangedEventArgs); } }
        }

        [DataMember]
        public List<AdminMatchResultRowSubmatch> SubMatchResultList
        {
            get { return _subMatchResultList; }
            set { if (_subMatchResultList != value) { _subMatchResultList = value; RaisePropertyChanged(_subMatchResultListPropertyChangedEventArgs); } }
        }

        /// <summary>
        /// Example with default separators: sub-matches holding values ["6","3"] and ["4"], no
        /// extra columns, TotalString "13", DiffString "2" give "6/3", then "6/3/4", then "6/3/4/",
        /// and finally "6/3/4/13/2".
        /// </summary>
        public override object[][] GetResultsTVP(AdminMatchResult matchResult)
        {
            var resultStrings = string.Empty;

            if (SubMatchResultList != null)
            {
                for (var i = 0; i < SubMatchResultList.Count; i++)
                {
                    if (SubMatchResultList[i].ResultStrings != null && SubMatchResultList[i].ResultStrings.Count > 0)
                    {
                        for (var j = 0; j < SubMatchResultList[i].ResultStrings.Count; j++)
                        {
                            // A null value concatenates as empty, so the default "Default"/null
                            // entry of a new sub-match adds an empty field.
                            resultStrings += SubMatchResultList[i].ResultStrings[j][1];
                            if (j != SubMatchResultList[i].ResultStrings.Count - 1)
                            {
                                resultStrings += _subMatchSeparator;
                            }
                        }
                    }
                    // The separator between sub-matches is written even after a sub-match with no
                    // strings, so each sub-match keeps a position in the joined string.
                    if (i != SubMatchResultList.Count - 1)
                    {
                        resultStrings += _subMatchSeparator;
                    }
                }
            }

            // Separator is added only when the sub-match block produced text. With no sub-matches,
            // or only one empty value, the string begins directly with the extra columns or the
            // total.
            if (resultStrings.Length > 0)
            {
                resultStrings += _separator;
            }

            if (ExtraColumns != null && ExtraColumns.Count > 0)
            {
                foreach (var strings in ExtraColumns)
                {
                    resultStrings = resultStrings + (strings[1] == null ? string.Empty : strings[1]) + _separator;
                }
            }

            resultStrings = resultStrings + (TotalString ?? string.Empty) + _separator + (DiffString ?? string.Empty);

            var results = new object[1][];
            switch (matchResult.Type)
            {
                case MatchType.Player:
                    // Unlike the base row, the last column is 0 here, not Points.
                    results[0] = new object[] { Player.NetsportId, Position, 0, resultStrings, 0, "", 0 };
                    break;
                case MatchType.Team:
                    results[0] = new object[] { Team.NetsportId, Position, 0, resultStrings, 0, "", 0 };
                    break;
            }
            return results;
        }
        
    }
}
