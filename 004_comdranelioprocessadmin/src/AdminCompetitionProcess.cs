/*
 * Binds the generic admin entity workflow to competition entities, adding nothing to it.
 */
using com.dranelio.business.admin;

namespace com.dranelio.process.admin
{
    public class AdminCompetitionProcess : BaseAdminEntityProcess<AdminCompetitionEntity>
    {
         
    }
}
