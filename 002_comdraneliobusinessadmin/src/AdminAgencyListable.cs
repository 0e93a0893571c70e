/*
 * A listable entity whose constructor fixes its data type to Agency through the base class.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminAgencyListable : AdminEntityListable
    {
        public AdminAgencyListable()
            : base(AdminDataType.Agency)
        { }
    }
}
