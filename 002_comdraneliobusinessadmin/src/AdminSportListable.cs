/*
 * A sports listing entry, fixing the base listable's data type to AdminDataType.Sport.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract()]
    public class AdminSportListable : AdminEntityListable
    {
        public AdminSportListable()
            : base(AdminDataType.Sport)
        {
        }
    }
}
