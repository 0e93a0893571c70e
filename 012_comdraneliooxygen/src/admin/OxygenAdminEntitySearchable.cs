using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using com.dranelio.business.admin;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// Classe représentant une entité pouvant être indéxée par notre moteur de recherche
    /// </summary>

    [DataContract]
    public class OxygenAdminEntitySearchable : BaseOxygenAdminEntity, IOxygenSearchable
    {


        /// <summary>
        /// constructeur
        /// </summary>

        public OxygenAdminEntitySearchable(OxygenDataType dataType, AdminUserDate modificationInfo) : base(dataType)
        {
            // Only this constructor sets ModificationInfo; the parameterless one leaves it null.
            ModificationInfo = modificationInfo;
            Keywords = new ObservableCollection<AdminKeyword>();
        }

        public OxygenAdminEntitySearchable()
        {
            // Keywords is never null after construction, though its public setter can still
            // replace it.
            Keywords = new ObservableCollection<AdminKeyword>();
        }

        [DataMember]
        public AdminUserDate ModificationInfo
        {
            get;
            set;
        }


        /// <summary>
        /// Collection des mots clés de l'entité
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords { get; set; }


    }
}
