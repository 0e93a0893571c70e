/*
 * Request wrapper for saving an entity of type T, carrying the entity, the acting user and two
 * flags.
 */
using System;
using com.dranelio.oxygen;
using com.dranelio.business.admin;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace com.dranelio.wcf.oxygen.admin
{
	[DataContract()]
	public class SaveOxygenEntityParameters<T> where T : IOxygenEntity
	{
		private T _oxygenEntity;

		[DataMember()]
		public T OxygenEntity
		{
			get { return _oxygenEntity; }
			set
			{
				// Both constructors go through this setter, so a null entity throws
				// ArgumentNullException before User is assigned.
				if (value == null)
					throw new ArgumentNullException("value");

				_oxygenEntity = value;
			}
		}

		[DataMember()]
		public bool ForceSave { get; set; }

		[DataMember()]
		public AdminUserListable User { get; set; }

		[DataMember()]
		public bool CheckModificationInfo { get; set; }

		public SaveOxygenEntityParameters(T adminOxygen, AdminUserListable user)
		{
			// Defaults to true only for constructed instances; deserialization skips constructors
			// and takes the flag from the message.
			CheckModificationInfo = true;
			OxygenEntity = adminOxygen;
			User = user;
		}

		public SaveOxygenEntityParameters(T adminOxygen, bool forceSave, AdminUserListable user)
		{
			CheckModificationInfo = true;
			OxygenEntity = adminOxygen;
			ForceSave = forceSave;
			User = user;
		}
	}
}
