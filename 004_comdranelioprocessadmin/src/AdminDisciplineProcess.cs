/*
 * Binds the generic admin entity workflow to discipline entities, adding nothing to it.
 */
using com.dranelio.business.admin;

namespace com.dranelio.process.admin
{
    public class AdminDisciplineProcess : BaseAdminEntityProcess<AdminDisciplineEntity>
    {
         
    }
}
