using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// Category of an Oxygen domain; an id of -1 stands for no category.
    /// </summary>
    [DataContract]
    public class OxygenDomainCategory
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        public OxygenDomainCategory(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
