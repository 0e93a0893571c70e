/*
 * Describes one named property of a feature by identifier, name and description, serialized as a
 * data contract, and reports changes through the inherited RaisePropertyChanged.
 * AdminEquinoxeFeature keeps these in its Properties collection and finds them by Name, ignoring
 * case.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminEquinoxeFeatureProperty : BaseAdminPropertyChanged
    {
        private static readonly PropertyChangedEventArgs _FeaturePropertyIdPropertyChangedEventArgs = new PropertyChangedEventArgs("FeaturePropertyId");
        private int _FeaturePropertyId;
        [DataMember]
        public int FeaturePropertyId
        {
            get { return _FeaturePropertyId; }
            // The notification fires only when the identifier actually changes.
            set { if (_FeaturePropertyId != value) { _FeaturePropertyId = value; RaisePropertyChanged(_FeaturePropertyIdPropertyChangedEventArgs); } }
        }
        
        private static readonly PropertyChangedEventArgs _NamePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            // Name is the key that the feature's indexer matches on, so renaming a property
            // changes which lookups find it.
            set { if (_Name != value) { _Name = value; RaisePropertyChanged(_NamePropertyChangedEventArgs); } }
        }
        
        private static readonly PropertyChangedEventArgs _DescriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("Description");
        private string _Description;
        [DataMember]
        public string Description
        {
            get { return _Description; }
            set { if (_Description != value) { _Description = value; RaisePropertyChanged(_DescriptionPropertyChangedEventArgs); } }
        }  
    }
}
