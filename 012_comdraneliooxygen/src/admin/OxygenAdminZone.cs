/*
 * Holds the editable admin settings of one zone: its external zone, cell name, position, custom
 * name, fixed property values, context and partner code, with change notifications for some of
 * them. Two factory methods choose between this type and OxygenAdminDualZone from the runtime type
 * of their argument: one builds from an external zone, the other copies an existing zone.
 * ExternalZone, CellName and Position are virtual so a dual zone can forward them to its nested
 * zone, and the constructors assign them through the properties so those overrides run.
 * GetExternalZonesInvolved and GetZone are the overridable hooks a dual zone extends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.oxygen.common;
using com.dranelio.url.v6;

namespace com.dranelio.oxygen.admin
{
    [Serializable]
    [DataContract]
    public class OxygenAdminZone : BaseOxygenAdminEntity
    {
        private string customName;
        private bool isContextOverriden;
        private string partnerCode;

        /// <summary>
        /// Starts with an empty FixedPropertiesValues collection and an empty Context, so the copy
        /// constructor and callers can add to them without null checks.
        /// </summary>
        public OxygenAdminZone()
            : base(OxygenDataType.Zone)
        {
            FixedPropertiesValues = new ObservableCollection<ExternalZoneProperty>();
            Context = new Context();
        }

        protected OxygenAdminZone(ExternalZone externalZone)
            : this()
        {
            ExternalZone = externalZone;
        }

        /// <summary>
        /// An ExternalDualZone yields an OxygenAdminDualZone; any other external zone, null
        /// included, yields a plain zone.
        /// </summary>
        public static OxygenAdminZone CreateInstance(ExternalZone ezone)
        {
            var dualZone = ezone as ExternalDualZone;
            if (dualZone != null)
            {
                return new OxygenAdminDualZone(dualZone);
            }

            return new OxygenAdminZone(ezone);
        }

        /// <summary>
        /// Chooses the copy constructor from the runtime type of hzone, so a dual zone keeps its
        /// nested DynamicZone. A null hzone fails when the plain copy constructor reads its
        /// properties.
        /// </summary>
        public static OxygenAdminZone Clone(OxygenAdminZone hzone)
        {
            var dualZone = hzone as OxygenAdminDualZone;
            if (dualZone != null)
            {
                return new OxygenAdminDualZone(dualZone);
            }

            return new OxygenAdminZone(hzone);
        }

        public OxygenAdminZone(OxygenAdminZone source)
        : this()
        {
            CellName = source.CellName;
            CustomName = source.CustomName;
            Id = source.Id;
            Name = source.Name;
            Position = source.Position;
            ExternalZone = source.ExternalZone;
            // Each fixed property is re-created through the ExternalZoneProperty copy constructor.
            // The context categories below are added as they are, and only when the source
            // overrides its context.
            foreach (var prop in source.FixedPropertiesValues)
            {
                FixedPropertiesValues.Add(new ExternalZoneProperty(prop));
            }
            IsContextOverriden = source.IsContextOverriden;
            if (IsContextOverriden)
            {
                foreach (var contextCategory in source.Context)
                {
                    Context.Add(contextCategory);
                }
            }
            PartnerCode = source.PartnerCode;
        }

        #region Public Properties

        [DataMember]
        public virtual ExternalZone ExternalZone { get; set; }

        [DataMember]
        public virtual string CellName { get; set; }

        [DataMember]
        public virtual int Position { get; set; }

        [DataMember]
        public string CustomName
        {
            get
            {
                return customName;
            }
            set
            {
                // Assigning the same value raises no PropertyChanged event; IsContextOverriden and
                // PartnerCode behave the same way.
                if (value == customName)
                    return;
                customName = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("CustomName"));
            }
        }

        [DataMember]
        public ObservableCollection<ExternalZoneProperty> FixedPropertiesValues { get; set; }

        [DataMember]
        public Context Context { get; set; }

        [DataMember]
        public bool IsContextOverriden
        {
            get
            {
                return isContextOverriden;
            }
            set
            {
                if (value == isContextOverriden)
                    return;
                isContextOverriden = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("IsContextOverriden"));
            }
        }

        [DataMember]
        public string PartnerCode
        {
            get
            {
                return partnerCode;
            }
            set
            {
                if (value == partnerCode)
                    return;
                partnerCode = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("PartnerCode"));
            }
        }

        #endregion
        
        public virtual List<ExternalZone> GetExternalZonesInvolved()
        {
            List<ExternalZone> zonesInvolved = new List<ExternalZone>();

            // Returns a new list on each call, holding zero or one element.
            if (ExternalZone != null)
            {
                zonesInvolved.Add(ExternalZone);
            }

            return zonesInvolved;
        }

        public virtual OxygenAdminZone GetZone(int id)
        {
            OxygenAdminZone foundZone = null;

            // Returns this zone on an id match and null otherwise, since a plain zone has no
            // nested zones to search.
            if (Id == id)
            {
                foundZone = this;
            }

            return foundZone;
        }
    }
}
