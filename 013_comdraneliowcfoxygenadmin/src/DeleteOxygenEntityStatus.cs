/*
 * Outcome of deleting an entity: Successful is 0, Locked is 1.
 */
namespace com.dranelio.wcf.oxygen.admin
{
	public enum DeleteOxygenEntityStatus
	{
		Successful,
		Locked
	}
}
