/*
 * Binds the generic admin entity workflow to country entities, adding nothing to it.
 */
using com.dranelio.business.admin;

namespace com.dranelio.process.admin
{
    public class AdminCountryProcess : BaseAdminEntityProcess<AdminCountryEntity>
    {
        
    }
}
