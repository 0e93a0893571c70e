/*
 * Holds an identifier and a name for a promotion container as a plain data contract, and raises no
 * change notifications.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPromotionContainer
    {
        /// <summary>
        /// DataMember is placed on the private fields, so the serialized member names are the field
        /// names and not the property names.
        /// </summary>
        [DataMember]
        private int _netsportId;
        [DataMember]
        private string _name;

        public AdminPromotionContainer()
        {
        }

        public AdminPromotionContainer(int netsportId, string name)
        {
            _netsportId = netsportId;
            _name = name;
        }

        public int NetsportId
        {
            get
            {
                return this._netsportId;
            }
            set
            {
                this._netsportId = value;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
    }
}
