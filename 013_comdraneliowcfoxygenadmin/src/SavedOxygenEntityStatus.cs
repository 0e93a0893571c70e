/*
 * Three named outcomes for saving an Oxygen entity, numbered 0, 1 and 2 in declaration order.
 */
namespace com.dranelio.wcf.oxygen.admin
{
    public enum SavedOxygenEntityStatus
    {
        Successful,
        Locked,
        Modified
    }
}
