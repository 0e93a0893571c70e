/*
 * Result of a save: a status and the returned entity.
 */
using System.Runtime.Serialization;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
	[DataContract()]
	public class SaveOxygenEntityResult<T> where T : IOxygenEntity
	{
		[DataMember()]
		public SavedOxygenEntityStatus Status { get; set; }

		[DataMember()]
		public T OxygenEntity { get; set; }

		/// <summary>
		/// Leaves Status at the enum's zero value; the other constructor sets Successful.
		/// </summary>
		public SaveOxygenEntityResult() { }

		public SaveOxygenEntityResult(T oxygenEntity)
		{
			Status = SavedOxygenEntityStatus.Successful;
			OxygenEntity = oxygenEntity;
		}
	}
}
