using com.dranelio.charon;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// An entity that refers a partner (Customer, Publication Partner...).
    /// </summary>
    [DataContract]
    public class AdminPartner
    {
        /// <summary>
        /// The name of the partner.
        /// </summary>
        [DataMember]
        private string _name;

        /// <summary>
        /// The code of the partner.
        /// </summary>
        [DataMember]
        private string _code;

        /// <summary>
        /// Indicates that the partner is using home customisation (HOT_TAGS, PARTNER_ARTICLES...).
        /// </summary>
        [DataMember]
        private bool _homeCustomisation;

        /// <summary>
        /// Indicates that the partner is accepting Breaking News.
        /// </summary>
        [DataMember]
        private bool _breakingNewsAccepted;

        /// <summary>
        /// Default constructor
        /// </summary>
        internal AdminPartner()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="code"></param>
        public AdminPartner(string name, string code, bool homeCustomisation, bool breakingNewsAccepted)
        {
            // Nothing is validated, so a null code is accepted; GetHashCode will then throw and
            // Equals will treat two null-coded partners as equal.
            _name = name;
            _code = code;
            _homeCustomisation = homeCustomisation;
            _breakingNewsAccepted = breakingNewsAccepted;
        }

        /// <summary>
        /// Returns the name of the partner.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Returns the code of the partner (TN, PT...).
        /// </summary>
        public string Code
        {
            get { return _code; }
        }

        /// <summary>
        /// Returns whether the partner is using home customisation (HOT_TAGS, PARTNER_ARTICLES...).
        /// </summary>
        public bool HomeCustomisation
        {
            get { return _homeCustomisation; }
        }

        /// <summary>
        /// Returns whether the partner is accepting Breaking News.
        /// </summary>
        public bool BreakingNewsAccepted
        {
            get { return _breakingNewsAccepted; }
        }

        /// <summary>
        /// Specifies whether two <see cref="AdminPartner"/> objects are equal.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>If the object is a <see cref="AdminPartner"/> and has the same code of the current instance.</returns>
        public override bool Equals(object obj)
        {
            AdminPartner partner = obj as AdminPartner;

            // The string == operator compares by value and ordinally, so codes differing only in
            // case count as different partners; name and flags play no part in equality.
            if (partner == null || partner.Code != Code)
                return false;

            // Two partners with the same code but different names or flags are equal and hash
            // alike, so a set or dictionary keeps only whichever one was added first.
            return true;
        }

        /// <summary>
        /// Returns the hash code of the partner code.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // The hash uses the code alone to stay consistent with Equals; a null code throws
            // NullReferenceException, as can happen for an instance made by the internal
            // constructor or deserialised without a code.
            return Code.GetHashCode();
        }

        /// <summary>
        /// Returns a human readable representation of the partner.
        /// </summary>
        /// <returns>The string representation.</returns>
        public override string ToString()
        {
            // Only the code is shown, matching the identity used by Equals, with the name left
            // out.
            return string.Format("Partner: '{0}'", Code);
        }
    }
}
