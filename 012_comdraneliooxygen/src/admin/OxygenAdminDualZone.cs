/*
 * Represents an admin zone that carries a second, nested DynamicZone alongside its own settings
 * and keeps the two in line. The external zone must be an ExternalDualZone. Setting the external
 * zone, CellName or Position also pushes the matching value into DynamicZone when one exists, so
 * DynamicZone has to be assigned before those setters run for it to receive them. Lookups by id
 * and the list of involved external zones cover the outer zone first and then the dynamic one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using com.dranelio.oxygen.common;
using com.dranelio.toolkit;
using E = com.dranelio;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
	[Serializable]
    [DataContract]
	public class OxygenAdminDualZone : OxygenAdminZone
	{
		public OxygenAdminDualZone()
			: base()
		{
		}

        /// <summary>
        /// The base constructor stores the outer external zone while DynamicZone is still null, so
        /// nothing is forwarded yet. The dynamic zone is then built from the dual zone's
        /// DynamicZone through CreateInstance, which may itself return a dual zone.
        /// </summary>
        public OxygenAdminDualZone(ExternalDualZone externalZone)
			: base(externalZone)
		{
			if (externalZone.DynamicZone != null)
			{
				this.DynamicZone = OxygenAdminZone.CreateInstance(externalZone.DynamicZone);
			}
		}

		public OxygenAdminDualZone(OxygenAdminDualZone source)
        : this()
		{
			// DynamicZone is created before any other property is copied, so the CellName,
			// Position and ExternalZone setters below overwrite its values with the source's outer
			// ones.
			if (source.DynamicZone != null)
			{
				this.DynamicZone = new OxygenAdminZone(source.DynamicZone);
			}
			
			this.CellName = source.CellName;
			this.CustomName = source.CustomName;
			this.Id = source.Id;
			this.Name = source.Name;
			this.Position = source.Position;
			this.ExternalZone = source.ExternalZone;
			foreach (var prop in source.FixedPropertiesValues)
			{
				this.FixedPropertiesValues.Add(new ExternalZoneProperty(prop));
			}
			this.IsContextOverriden = source.IsContextOverriden;
			if (this.IsContextOverriden)
			{
				foreach (var contextCategory in source.Context)
				{
					this.Context.Add(contextCategory);
				}
			}
		}

        [DataMember]
		public OxygenAdminZone DynamicZone { get; set; }

		private ExternalDualZone _externalZone;
        [DataMember]
		public override ExternalZone ExternalZone
		{
			get
			{
				return _externalZone;
			}
			// A null value is accepted and also clears the dynamic zone's external zone. Any zone
			// that is not dual throws ArgumentException.
			set
			{
				ExternalDualZone externalDualZone = value as ExternalDualZone;
				if (externalDualZone == null && value != null)
				{
					throw new ArgumentException("The ExternalZone of an OxygenDualZone must be dual", "value");
				}

				_externalZone = externalDualZone;
				if (DynamicZone != null)
				{
					DynamicZone.ExternalZone = externalDualZone != null ? externalDualZone.DynamicZone : null;
				}
			}
		}

        private string _cellName;
		[DataMember]
		public override string CellName
		{
			get { return _cellName; }
			set
			{
				_cellName = value;
				if (DynamicZone != null)
				{
					DynamicZone.CellName = value;
				}
			}
		}

		private int _position;
        [DataMember]
		public override int Position
		{
			get { return _position; }
			set 
			{
				_position = value;
				if (DynamicZone != null)
				{
					DynamicZone.Position = value;
				}
			}
		}

		public override List<ExternalZone> GetExternalZonesInvolved()
		{
			List<ExternalZone> zonesInvolved = base.GetExternalZonesInvolved();

			// Example: with an outer dual zone, the result is the outer zone from the base call
			// followed by that zone's DynamicZone.
			if (_externalZone != null)
			{
				zonesInvolved.Add(_externalZone.DynamicZone);
			}

			return zonesInvolved;
		}

		public override OxygenAdminZone GetZone(int id)
		{
			OxygenAdminZone found = base.GetZone(id);
			// DynamicZone is searched only when this zone's own Id does not match. The search
			// recurses if DynamicZone is itself dual.
			if (found == null && DynamicZone != null)
			{
				found = DynamicZone.GetZone(id);
			}

			return found;
		}
	
	}
}
