/*
 * Ties the generic admin entity process to AdminLabelEntity and declares no members of its own.
 */
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.process.admin.utils;

namespace com.dranelio.process.admin
{
    public class AdminLabelProcess : BaseAdminEntityProcess<AdminLabelEntity>
    {
    }
}
