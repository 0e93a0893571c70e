/*
 * Gives channel entities the shared admin entity process, adding nothing of its own.
 */
using com.dranelio.business.admin;

namespace com.dranelio.process.admin
{
    public class AdminChannelProcess : BaseAdminEntityProcess<AdminChannelEntity>
    {
    }
}
