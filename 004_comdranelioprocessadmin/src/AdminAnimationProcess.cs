/*
 * Gives animation entities the shared admin entity process, adding nothing of its own.
 */
using com.dranelio.business.admin;

namespace com.dranelio.process.admin
{
    public class AdminAnimationProcess : BaseAdminEntityProcess<AdminAnimationEntity>
    {
    }
}
