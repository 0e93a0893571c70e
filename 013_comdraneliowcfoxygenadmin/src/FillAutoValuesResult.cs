/*
 * Result of a fill-auto-values call: values keyed by property definition id, and values keyed by a
 * zone plus property definition pair.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.oxygen.common;

namespace com.dranelio.wcf.oxygen.admin
{
	[DataContract()]
	public class FillAutoValuesResult
	{
		public FillAutoValuesResult()
		{
			// The constructor runs only for instances built in code; deserialization skips
			// constructors, so deserialized collections come from the message.
			PropDefAutoValuesCollection = new Dictionary<int, string>();
			PropZoneValueCollection = new Dictionary<ZonePropKey, string>();
		}

		[DataMember()]
		public Dictionary<int, string> PropDefAutoValuesCollection { get; set; }

		[DataMember()]
		public Dictionary<ZonePropKey, string> PropZoneValueCollection { get; set; }

		[DataContract()]
		public class ZonePropKey
		{
			public ZonePropKey(ExternalZoneKey zoneKey, int propDefId)
			{
				ExternalZoneKey = zoneKey;
				ExternalZonePropDefId = propDefId;
			}

			[DataMember()]
			public ExternalZoneKey ExternalZoneKey;

			[DataMember()]
			public int ExternalZonePropDefId;

			public override int GetHashCode()
			{
				// Example: a zone key hash of 10 and id 3 give 70 + 39 = 109. ExternalZoneKey must
				// be non-null to hash, and neither field should change while the key sits in a
				// dictionary.
				return ExternalZoneKey.GetHashCode() * 7 + 13 * ExternalZonePropDefId.GetHashCode();
			}

			public override bool Equals(object obj)
			{
				var key = obj as ZonePropKey;

				return key != null &&
				       ExternalZonePropDefId == key.ExternalZonePropDefId &&
				       ExternalZoneKey.Equals(key.ExternalZoneKey);
			}
		}
	}
}
