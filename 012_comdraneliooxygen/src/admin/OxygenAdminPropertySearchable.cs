/*
 * Base for properties, linking each one to at most one definition: either a domain definition or
 * an external zone definition. The two setters guard each other. Each throws ArgumentException
 * when a non-null value is assigned while the other definition is already set, and each always
 * accepts null so a definition can be cleared. To switch kinds, clear the current definition
 * first. IsDomainProperty reports which kind is in use.
 */
using com.dranelio.business.admin;
using com.dranelio.oxygen.common;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminPropertySearchable : BaseOxygenDomanialEntity
    {
        private OxygenAdminPropertyDefinition _propertyDefinition;

        private ExternalZonePropertyDefinition _zonePropertyDefinition;

        [DataMember]
        public OxygenAdminPropertyDefinition PropertyDefinition
        {
            get
            {
                return _propertyDefinition;
            }

            set
            {
                // Every accepted assignment raises the events, even when the same value is
                // assigned again. IsDomainProperty is announced too because it is derived from
                // this field.
                if (ZonePropertyDefinition == null || value == null)
                {
                    _propertyDefinition = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs(nameof(PropertyDefinition)));
                    RaisePropertyChanged(new PropertyChangedEventArgs(nameof(IsDomainProperty)));
                }
                else
                    throw new System.ArgumentException("A Property Cannot have two Definition, choose a DomainPropertyDefinition or a ZonePopertyDefinition");
            }
        }

        [DataMember]
        public ExternalZonePropertyDefinition ZonePropertyDefinition
        {
            get
            {
                return _zonePropertyDefinition;
            }

            set
            {
                // Mirrors the check in PropertyDefinition, so serialized data carrying both
                // definitions throws when the second one is set.
                if (PropertyDefinition == null || value == null)
                {
                    _zonePropertyDefinition = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs(nameof(ZonePropertyDefinition)));
                }
                else
                    throw new System.ArgumentException("A Property Cannot have two Definition, choose a DomainPropertyDefinition or a ZonePopertyDefinition");
            }
        }

        public bool IsDomainProperty
        {
            get { return PropertyDefinition != null; }
        }

        public OxygenAdminPropertySearchable(AdminUserDate modificationInfo)
            : base(OxygenDataType.Property, modificationInfo)
        {
            this.ModificationInfo = modificationInfo;

            this.Keywords = new ObservableCollection<AdminKeyword>();

            this.ChangeLogs = new List<ChangeLog>();
        }

        /// <summary>
        /// Only Keywords is created here; ChangeLogs and ModificationInfo are left as the base
        /// leaves them.
        /// </summary>
        public OxygenAdminPropertySearchable()
        {
            this.Keywords = new ObservableCollection<AdminKeyword>();
        }
    }
}
