using System;
using System.Runtime.Serialization;
using com.dranelio.charon;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// An entity that refers a partner for publication.
    /// </summary>
    [DataContract]
    public class AdminPublicationPartner
    {
        /// <summary>
        /// The refered partner.
        /// </summary>
        [DataMember]
        private AdminPartner _partner;

        /// <summary>
        /// The name of the partner.
        /// </summary>
        [DataMember]
        private string _name;

        /// <summary>
        /// The default visibility.
        /// </summary>
        [DataMember]
        private Visibility _defaultVisibility;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="partner"></param>
        /// <param name="name"></param>
        /// <param name="defaultVisibility"></param>
        public AdminPublicationPartner(AdminPartner partner, string name, Visibility defaultVisibility)
        {
            // None of the arguments are checked, so a null partner is accepted here and is handled
            // explicitly by Equals and GetHashCode.
            _partner = partner;
            _name = name;
            _defaultVisibility = defaultVisibility;
        }

        /// <summary>
        /// Returns the partner.
        /// </summary>
        public AdminPartner Partner
        {
            get { return _partner; }
        }

        /// <summary>
        /// Returns the name of the partner.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Returns the default visibility.
        /// </summary>
        public Visibility DefaultVisibility
        {
            get { return _defaultVisibility; }
        }

        /// <summary>
        /// Specifies whether two <see cref="AdminPublicationPartner"/> objects are equal.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>If the object is a <see cref="AdminPublicationPartner"/> and refers a partner with the same code as the current instance.</returns>
        public override bool Equals(object obj)
        {
            // Equality depends only on the referred partner's code; the name and default
            // visibility are ignored, so two entries differing only in those compare equal.
            AdminPublicationPartner partner = obj as AdminPublicationPartner;
            // Two instances both lacking a partner compare equal, while one with a partner and one
            // without never do.
            if (partner != null)
                if (partner.Partner != null)
                    if (Partner != null)
                        return Partner.Code.Equals(partner.Partner.Code);
                    else
                        return false;
                else
                    if (Partner == null)
                        return true;
                    else
                        return false;
            // Null or any object that is not an AdminPublicationPartner is never equal.
            return false;
        }

        /// <summary>
        /// Returns the hash code of the partner code.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // Without a partner a constant is returned, so all partnerless instances, which
            // Equals calls equal, share one hash code.
            if (Partner == null)
                return 0;
            else
                return Partner.Code.GetHashCode();
        }
    }
}
