/*
 * Narrows the zone drop rules to head zones. After the base checks pass, an OxygenAdminZone is
 * accepted when its ExternalZone is a head zone, and an ExternalZone when it is a head zone.
 * Everything else is refused.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class ZonesExternalHeadDropTargetAdvisor : ZonesExternalDropTargetAdvisor
    {
        #region Overriden methods

        public override bool IsValidDataObject(object obj)
        {
            if (base.IsValidDataObject(obj))
            {
                OxygenAdminZone z = obj as OxygenAdminZone;
                if (z != null)
                {
                    if (z.ExternalZone.IsHead)
                        return true;
                }
                else
                {
                    ExternalZone ez = obj as ExternalZone;
                    if (ez != null && ez.IsHead)
                        return true;
                }
            }

            return false;
        }

        #endregion Overriden methods
    }
}
