/*
 * Binds the generic admin entity workflow to agency entities, adding nothing to it.
 */
using com.dranelio.business.admin;

namespace com.dranelio.process.admin
{
    public class AdminAgencyProcess : BaseAdminEntityProcess<AdminAgencyEntity>
    {
        
    }
}
