using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// One domain column of the dashboard; the cells of each row are keyed by its Id.
    /// </summary>
    [DataContract]
    public class DashboardDomain
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
