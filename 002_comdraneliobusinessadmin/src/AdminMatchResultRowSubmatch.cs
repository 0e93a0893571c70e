/*
 * Describes one sub-match result: a netsport id, an optional external id, a name and a list of
 * string arrays whose element 1 AdminMatchResultRowWithSubmatches.GetResultsTVP joins into the
 * row's result string. Each node can hold further nodes of the same type in SubMatchResultList.
 * Setters raise PropertyChanged only when the value changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminMatchResultRowSubmatch : BaseAdminPropertyChanged
    {
        private static readonly PropertyChangedEventArgs _subMatchResultListPropertyChangedEventArgs = new PropertyChangedEventArgs("SubMatchResultList");
        /// <summary>
        /// Nested nodes are only stored here; AdminMatchResultRowWithSubmatches.GetResultsTVP reads
        /// the ResultStrings of its top-level list only.
        /// </summary>
        private List<AdminMatchResultRowSubmatch> _subMatchResultList;

        private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");
        private int _netsportId;

        private static readonly PropertyChangedEventArgs _externalIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ExternalId");
        private int? _externalId;

        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private string _name;

        /// <summary>
        /// The event args carry the name "ResultStrings", matching the property, although the
        /// field's own name is singular.
        /// </summary>
        private static readonly PropertyChangedEventArgs _resultStringPropertyChangedEventArgs = new PropertyChangedEventArgs("ResultStrings");
        private List<string[]> _resultStrings;

        /// <summary>
        /// ResultStrings is seeded with one entry whose value is null. A fresh sub-match therefore
        /// adds one empty field to the joined result string, rather than none.
        /// </summary>
        public AdminMatchResultRowSubmatch()
        {
            _subMatchResultList = new List<AdminMatchResultRowSubmatch>();
            _resultStrings = new List<string[]>();
            _resultStrings.Add(new string[] { "Default", null });
        }

        [DataMember]
        public List<AdminMatchResultRowSubmatch> SubMatchResultList
        {
            get { return _subMatchResultList; }
            // The list setter compares references, so replacing the list with another one of
            // identical contents still notifies.
            set { if (_subMatchResultList != value) { _subMatchResultList = value; RaisePropertyChanged(_subMatchResultListPropertyChangedEventArgs); } }
        }

        [DataMember]
        public int NetsportId
        {
            get { return _netsportId; }
            set { if (_netsportId != value) { _netsportId = value; RaisePropertyChanged(_netsportIdPropertyChangedEventArgs); } }
        }

        [DataMember]
        public int? ExternalId
        {
            get { return _externalId; }
            // Lifted != on int? treats null and a number as different and two nulls as equal, so
            // clearing an already-null id raises nothing.
            set { if (_externalId != value) { _externalId = value; RaisePropertyChanged(_externalIdPropertyChangedEventArgs); } }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { if (_name != value) { _name = value; RaisePropertyChanged(_namePropertyChangedEventArgs); } }
        }

        [DataMember]
        public List<string[]> ResultStrings
        {
            get { return _resultStrings; }
            set { if (_resultStrings != value) { _resultStrings = value; RaisePropertyChanged(_resultStringPropertyChangedEventArgs); } }
        }
        
    }
}
