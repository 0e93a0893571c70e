/*
 * Pairs an entity found by URL with a flag telling whether it came from production; the
 * constructor sets both.
 */
using System.Runtime.Serialization;
using com.dranelio.oxygen.admin;

namespace com.dranelio.wcf.oxygen.admin
{
	[DataContract()]
	public class GetEntityByUrlResult
	{
		[DataMember()]
		public BaseOxygenContextualEntity Entity { get; set; }

		[DataMember()]
		public bool IsProduction { get; set; }

		public GetEntityByUrlResult(BaseOxygenContextualEntity entity, bool isProduction)
		{
			Entity = entity;
			IsProduction = isProduction;
		}
	}
}
