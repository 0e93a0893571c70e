/*
 * Holds one row of a match result: a team and a player reference, a total and a difference string,
 * a position, points and a list of extra columns. Every setter raises PropertyChanged through the
 * base class only when the new value differs from the stored one. GetResultsTVP flattens the row
 * into a single object array for the given match. It joins the extra-column values, the total and
 * the difference with "/" and takes the id from Team or Player according to the match type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminMatchResultRow : BaseAdminPropertyChanged
    {
        /// <summary>
        /// Each property's event args are built once in a static field and shared by all instances,
        /// so setters allocate nothing when they notify.
        /// </summary>
        private static readonly PropertyChangedEventArgs _teamPropertyChangedEventArgs = new PropertyChangedEventArgs("Team");
        private IAdminLocalized _team;
        
        private static readonly PropertyChangedEventArgs _playerPropertyChangedEventArgs = new PropertyChangedEventArgs("Player");
        private IAdminLocalized _player;
        
        private static readonly PropertyChangedEventArgs _totalStringPropertyChangedEventArgs = new PropertyChangedEventArgs("TotalString");
        private string _totalString;
        
        private static readonly PropertyChangedEventArgs _diffStringPropertyChangedEventArgs = new PropertyChangedEventArgs("DiffString");
        private string _diffString;
        
        private static readonly PropertyChangedEventArgs _positionPropertyChangedEventArgs = new PropertyChangedEventArgs("Position");
        /// <summary>
        /// Position starts at 999, not 0, so a row whose position is never assigned still carries
        /// 999 into GetResultsTVP.
        /// </summary>
        private int _position = 999;

        private static readonly PropertyChangedEventArgs _pointsPropertyChangedEventArgs = new PropertyChangedEventArgs("Points");
        private double _points;

        private static readonly PropertyChangedEventArgs _extraColumnsPropertyChangedEventArgs = new PropertyChangedEventArgs("ExtraColumns");
        private List<string[]> _extraColumns;
        
        /// <summary>
        /// ExtraColumns starts as an empty list, but its setter accepts null, and GetResultsTVP
        /// checks for that.
        /// </summary>
        public AdminMatchResultRow()
        {
            _extraColumns = new List<string[]>();
        }
        
        [DataMember]
        public IAdminLocalized Team
        {
            get { return _team; }
            // For an interface-typed property, != compares references, so assigning an equal but
            // distinct object still raises the notification.
            set { if (_team != value) { _team = value; RaisePropertyChanged(_teamPropertyChangedEventArgs); } }
        }

        [DataMember]
        public IAdminLocalized Player
        {
            get { return _player; }
            set { if (_player != value) { _player = value; RaisePropertyChanged(_playerPropertyChangedEventArgs); } }
        }

        [DataMember]
        public string TotalString
        {
            get { return _totalString; }
            // String != compares contents, so assigning the same text again raises nothing.
            set { if (_totalString != value) { _totalString = value; RaisePropertyChanged(_totalStringPropertyChangedEventArgs); } }
        }

        [DataMember]
        public string DiffString
        {
            get { return _diffString; }
            set { if (_diffString != value) { _diffString = value; RaisePropertyChanged(_diffStringPropertyChangedEventArgs); } }
        }

        [DataMember]
        public int Position
        {
            get { return _position; }
            set { if (_position != value) { _position = value; RaisePropertyChanged(_positionPropertyChangedEventArgs); } }
        }
        
        [DataMember]
        public double Points
        {
            get { return _points; }
            // NaN never equals itself, so assigning NaN raises the notification every time, even
            // when the field already holds NaN.
            set { if (_points != value) { _points = value; RaisePropertyChanged(_pointsPropertyChangedEventArgs); } }
        }

        [DataMember]
        public List<string[]> ExtraColumns
        {
            get { return _extraColumns; }
            set { if (_extraColumns != value) { _extraColumns = value; RaisePropertyChanged(_extraColumnsPropertyChangedEventArgs); } }
        }

        /// <summary>
        /// Example: ExtraColumns [["a","6"],["b",null]], TotalString "12", DiffString null gives
        /// "6/" then "6//" then "6//12/". The null extra value keeps its slot as an empty field.
        /// </summary>
        public virtual object[][] GetResultsTVP(AdminMatchResult matchResult)
        {
            var resultStrings = string.Empty;

            if (ExtraColumns != null && ExtraColumns.Count > 0)
            {
                foreach (var strings in ExtraColumns)
                {
                    // Only element 1 of each array is read, so every array needs at least two
                    // elements; a null value becomes empty but keeps its trailing "/".
                    resultStrings = resultStrings + (strings[1] == null ? string.Empty : strings[1]) + "/";
                }
            }

            resultStrings = resultStrings + (TotalString ?? string.Empty) + "/" + (DiffString ?? string.Empty);

            var results = new object[1][];
            // For any type other than Player or Team, results[0] stays null and the returned array
            // holds one null row. The chosen Player or Team must be non-null.
            switch (matchResult.Type)
            {
                case MatchType.Player:
                    // The row holds, in order: id, position, 0, the joined string, 0, an empty
                    // string and Points.
                    results[0] = new object[] { Player.NetsportId, Position, 0, resultStrings, 0, "", Points };
                    break;
                case MatchType.Team:
                    results[0] = new object[] { Team.NetsportId, Position, 0, resultStrings, 0, "", Points };
                    break;
            }
            return results;
        }

        /// <summary>
        /// Player and Team are printed only when set. A null TotalString concatenates as empty
        /// text.
        /// </summary>
        public override string ToString()
        {
            string s = "Position: " + _position;
            if (_player != null)
                s += " Player: " + _player;
            if (_team != null)
                s += " Team: " + _team;
            s += " TotalString: " + _totalString;
            return s;
        }
         

    }
}
