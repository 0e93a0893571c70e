using com.dranelio.url.v6;
using com.dranelio.oxygen.common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using com.dranelio.logging;
using System.Xml;
using com.dranelio.charon;

namespace com.dranelio.oxygen.admin
{
	/// <summary>
	/// Defines a dual zone in a ODF.
	/// </summary>
	[XmlRoot("dualzone"), Serializable]
	public class OxygenServerDualZone: OxygenServerZone
	{
		#region attributes
		/// <summary>
		/// see property <seealso cref="DynamicZone"/>
		/// </summary>
		private OxygenServerZone dynamicZone;

		/// <summary>
		/// see property <seealso cref="Context"/>
		/// </summary>
		private Context _context;

		/// <summary>
		/// see property <seealso cref="ExternalZone"/>
		/// </summary>
		private ExternalDualZone _externalZone;

		/// <summary>
		/// see property <seealso cref="CellName"/>
		/// </summary>
		private string _cellName;

		/// <summary>
		/// see property <seealso cref="Position"/>
		/// </summary>
		private int _position;

		/// <summary>
		/// see property <seealso cref="Domain"/>
		/// </summary>
		private OxygenCharonDomain _domain;

		/// <summary>
		/// see property <seealso cref="OxygenDomainId"/>
		/// </summary>
		private int _oxygenDomainId;
		private string _pageUrl;
		#endregion

		#region public properties
		/// <summary>
		/// Get or set the dynamic zone of the dual zone
		/// </summary>
		[XmlElement("dynamiczone")]
		public OxygenServerZone DynamicZone
		{
			get { return dynamicZone; }
			set
			{
				// Every path that sets the inner zone gets the dynamic flag here, including the
				// copy constructor. Values such as Context or CellName held before are not pushed
				// into a newly assigned zone; they reach it only when set again.
				dynamicZone = value;
				if (dynamicZone != null)
				{
					dynamicZone.IsDynamic = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value that determines the zone's Url context.
		/// </summary>
		[XmlIgnore()]
		public override Context Context
		{
			get { return _context; }
			set
			{
				_context = value;
				// This and the setters below forward to the dynamic zone only while one exists.
				if (DynamicZone != null)
				{
					DynamicZone.Context = value;
				}
			}
		}

		/// <summary>
		/// Get or set the favorite cookies (used by sport director for filtering programs, venues and competitions)
		/// </summary>
		[XmlArray("cookies")]
		[XmlArrayItem("cookie")]
		public List<string> Cookies { get; set; }

		/// <summary>
		/// Gets or sets a value that determines the zone's external zone.
		/// </summary>
		[XmlIgnore()]
		public override ExternalZone ExternalZone
		{
			get { return _externalZone; }
			set
			{
				ExternalDualZone zone = value as ExternalDualZone;
				// Only an ExternalDualZone is accepted. Null is allowed and clears the link
				// without throwing.
				if (zone == null && value != null)
				{
					throw new ArgumentException("The ExternalZone of an OxygenDualZone must be dual", "value");
				}
				this._externalZone = zone;
				// On null, the dynamic zone and Cookies keep their current values.
				if (zone == null)
					return;

				// An existing dynamic zone is kept and only relinked, so its own settings survive.
				// Otherwise one is built from the external dynamic part with this zone's mime
				// type.
				if (this.DynamicZone != null)
					this.DynamicZone.ExternalZone = zone.DynamicZone;
				else
					this.DynamicZone = OxygenServerZone.CreateInstance(zone.DynamicZone, this.MimeType);

				// The list is copied, so later changes to the external zone's cookies don't reach
				// this zone. An empty list is still copied but logged. A null list leaves Cookies
				// as it was.
				if (zone.Cookies != null)
				{
					this.Cookies = new List<string>(zone.Cookies);
					if (zone.Cookies.Count == 0)
					{
						Log.Error("Cookies are missing for dual zone " + zone.Name);
					}
				}
				else
				{
					Log.Error("Cookies are missing for dual zone " + zone.Name);
				}
			}
		}

		/// <summary>
		/// The Cell Name
		/// </summary>
		[XmlIgnore()]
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

		/// <summary>
		/// The position in the cell
		/// </summary>
		[XmlIgnore()]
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

		/// <summary>
		/// Defines whether a zone is dynamic or nt
		/// </summary>
		[XmlIgnore()]
		public override bool IsDynamic
		{
			// A dual zone always reports itself as not dynamic and ignores assignments. Only its
			// inner part is dynamic.
			get { return false; }
			set { return; }
		}

		/// <summary>
		/// The domain of the zone.
		/// </summary>
		[XmlIgnore()]
		public override OxygenCharonDomain Domain
		{
			get { return _domain; }
			set
			{
				_domain = value;
				if (DynamicZone != null)
					DynamicZone.Domain = value;
			}
		}

		/// <summary>
		/// The hbs id of the external zone's domain. 
		/// </summary>
		[XmlIgnore()]
		public override int OxygenDomainId
		{
			get { return _oxygenDomainId; }
			set
			{
				_oxygenDomainId = value;
				if (DynamicZone != null)
					this.DynamicZone.OxygenDomainId = value;
			}
		}

		[XmlIgnore()]
		public override string PageUrl
		{
			get { return _pageUrl; }
			set
			{
				_pageUrl = value;
				if (DynamicZone != null)
					this.DynamicZone.PageUrl = value;
			}
		}
		#endregion

		#region constructors
		/// <summary>
		/// Constructor of the class
		/// </summary>
		public OxygenServerDualZone()
		{
		}

		/// <summary>
		/// Constructor of the class
		/// </summary>
		/// <param name="externalZone">the external zone mapped to this dual zone</param>
		/// <param name="mime">the mime type.</param>
		public OxygenServerDualZone(ExternalZone externalZone, MimeType mime)
			: base(externalZone, mime)
		{
		}

		public OxygenServerDualZone(OxygenServerDualZone source)
			: base(source)
		{
			// This goes through the DynamicZone setter, so the copied inner zone is flagged
			// dynamic too.
			if (source.DynamicZone != null)
				this.DynamicZone = new OxygenServerZone(source.DynamicZone);
		}
		#endregion
	}
}
