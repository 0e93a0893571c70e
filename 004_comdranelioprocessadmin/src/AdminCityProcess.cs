/*
 * Admin process for city entities; all behaviour comes from the generic base.
 */
using com.dranelio.business.admin;

namespace com.dranelio.process.admin
{
    public class AdminCityProcess : BaseAdminEntityProcess<AdminCityEntity>
    {
    }
}
