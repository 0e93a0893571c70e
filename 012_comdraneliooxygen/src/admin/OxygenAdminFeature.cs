/*
 * Holds a feature record (an integer id, a name, a description and an optional data type) as a
 * data-contract object whose setters notify listeners through the inherited RaisePropertyChanged.
 * Each property follows the same pattern. A static event-args instance is created once for its
 * name, and a backing field holds the value. The setter stores the value and raises the event only
 * when the new value differs from the stored one, so assigning the same value twice notifies once.
 */
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.data;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminFeature: com.dranelio.business.admin.BaseAdminPropertyChanged
    {
        public OxygenAdminFeature()
        {
        }

        /// <summary>
        /// One instance is shared by every object, so raising the change for FeatureId allocates
        /// nothing, and listeners receive exactly this name string.
        /// </summary>
        private static readonly System.ComponentModel.PropertyChangedEventArgs _FeatureIdPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("FeatureId");
        private int _FeatureId;
        [DataMember]
        public int FeatureId
        {
            get
            {
                return this._FeatureId;
            }
            set
            {
                if( this._FeatureId != value )
                {
                    this._FeatureId = value;
                    this.RaisePropertyChanged(_FeatureIdPropertyChangedEventArgs);
                }
            }
        }

        private static readonly System.ComponentModel.PropertyChangedEventArgs _NamePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Name");
        private string _Name;
        [DataMember]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                // The comparison of string values is by content, so assigning an equal but
                // distinct string raises no event.
                if( this._Name != value )
                {
                    this._Name = value;
                    this.RaisePropertyChanged(_NamePropertyChangedEventArgs);
                }
            }
        }

        private static readonly System.ComponentModel.PropertyChangedEventArgs _DescriptionPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Description");
        private string _Description;
        [DataMember]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if( this._Description != value )
                {
                    this._Description = value;
                    this.RaisePropertyChanged(_DescriptionPropertyChangedEventArgs);
                }
            }
        }

        private static readonly System.ComponentModel.PropertyChangedEventArgs _DataTypePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("DataType");
        /// <summary>
        /// This field is nullable, so null means no data type is chosen. The setter's != is the
        /// lifted comparison: it treats two nulls as equal and treats null against a value as a
        /// change.
        /// </summary>
        private OxygenDataType? _DataType;
        [DataMember]
        public OxygenDataType? DataType
        {
            get
            {
                return this._DataType;
            }
            set
            {
                if( this._DataType != value )
                {
                    this._DataType = value;
                    this.RaisePropertyChanged(_DataTypePropertyChangedEventArgs);
                }
            }
        }
    }
}
