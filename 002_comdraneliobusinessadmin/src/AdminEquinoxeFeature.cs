/*
 * Models a feature as an identifier, a name, a description, an optional data type and an
 * observable collection of AdminEquinoxeFeatureProperty items, all serialized as a data contract.
 * Each setter calls the inherited RaisePropertyChanged only when the new value differs, and it
 * passes an event-args instance cached once per property. The string indexer searches that
 * collection by property name, ignoring case.
 */
using System;
using System.ComponentModel; 
using System.Linq;
using System.Runtime.Serialization; 
using System.Collections.ObjectModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// A feature groups a set of named feature properties
    /// </summary>
    [DataContract]
    public class AdminEquinoxeFeature : BaseAdminPropertyChanged
    {
        /// <summary>
        /// Created once and shared by every instance, so raising this notification allocates
        /// nothing per change.
        /// </summary>
        private static readonly PropertyChangedEventArgs _FeatureIdPropertyChangedEventArgs = new PropertyChangedEventArgs("FeatureId");
        private int _FeatureId;
        [DataMember]
        public int FeatureId
        {
            get { return _FeatureId; }
            set { if (_FeatureId != value) { _FeatureId = value; RaisePropertyChanged(_FeatureIdPropertyChangedEventArgs); } }
        }

        private static readonly PropertyChangedEventArgs _NamePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            // String != compares text, so assigning an equal string raises no notification.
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

        private static readonly PropertyChangedEventArgs _DataTypePropertyChangedEventArgs = new PropertyChangedEventArgs("DataType");
        private AdminDataType? _DataType;
        [DataMember]
        public AdminDataType? DataType
        {
            get { return _DataType; }
            // This is a lifted comparison on the nullable enum: null to null raises nothing, while
            // moving between null and any value raises one notification.
            set { if (_DataType != value) { _DataType = value; RaisePropertyChanged(_DataTypePropertyChangedEventArgs); } }
        }

        private static readonly PropertyChangedEventArgs _PropertiesPropertyChangedEventArgs = new PropertyChangedEventArgs("Properties");
        private ObservableCollection<AdminEquinoxeFeatureProperty> _Properties;
        [DataMember]
        public ObservableCollection<AdminEquinoxeFeatureProperty> Properties
        {
            get { return _Properties; }
            // Only replacing the whole collection raises this; adding or removing items is
            // reported by the ObservableCollection itself.
            set { if (_Properties != value) { _Properties = value; RaisePropertyChanged(_PropertiesPropertyChangedEventArgs); } }
        }

        /// <summary>
        /// feature's constructor
        /// initialize the list of all properties
        /// </summary>
        public AdminEquinoxeFeature()
        {
            // A new feature starts with an empty collection that the indexer can search at once;
            // DataContractSerializer does not run this constructor, so deserialized instances get
            // the collection from the data.
            Properties = new ObservableCollection<AdminEquinoxeFeatureProperty>();
        }

        /// <summary>
        /// returns the feature property with the given name, ignoring case
        /// </summary>
        public AdminEquinoxeFeatureProperty this[string arg]
        {
            get
            {
                // Returns the first match in collection order, or null when nothing matches; for
                // example, "Color" finds a property named "COLOR", and if two names differ only in
                // case the earlier item wins.
                return Properties.FirstOrDefault(efp => efp.Name.Equals(arg, StringComparison.InvariantCultureIgnoreCase));
            }
        }
    }
}
