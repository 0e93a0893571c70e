/*
 * Plain generic holder pairing an admin entity with its identifier at an external data provider.
 * It has no data contract attributes and no validation.
 */
namespace com.dranelio.business.admin
{
    public class AdminExternalEntity<T> where T : IAdminEntity
    {
        #region Public Properties

        public T Entity
        {
            get;
            set;
        }

        public string ExternalId
        {
            get;
            set;
        }

        public AdminDataProvider ExternalProvider
        {
            get;
            set;
        }

        #endregion

        #region Public Methods and Operators

        public override string ToString()
        {
            // A null Entity is printed as the text null instead of throwing.
            return "ExternalId: " + ExternalId + " ExternalProvider: " + ExternalProvider + " Entity: " + (Entity != null ? Entity.ToString() : "null");
        }

        #endregion
    }
}
