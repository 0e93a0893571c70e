using System;

namespace com.dranelio.oxygen.admin.exceptions
{
	/// <summary>
	/// Exception thrown when updating an entity and its version is not last or not equal to zero when a creation
	/// </summary>
	[Serializable]
	public class OxygenLastVersionConflictException : Exception
	{
		/// <summary>
		/// Carries no data. The caller learns only that the version was stale, or was nonzero on
		/// creation.
		/// </summary>
		public OxygenLastVersionConflictException() 
            : base()
		{ 
		}
	}
}
