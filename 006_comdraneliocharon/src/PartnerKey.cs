/*
 * Key combining partner, language and environment, built either from a droplet or from explicit
 * values.
 */
using com.dranelio.enums;

namespace com.dranelio.charon
{
    public class PartnerKey
    {
        public Partner Partner { get; private set; }
        public Language Language { get; private set; }
        public Environment Environment { get; private set; }

        public PartnerKey(Droplet droplet)
        {
            Partner = droplet.Partner;
            // Language.Value throws InvalidOperationException when the droplet has no language, so
            // only droplets with a language can produce a key.
            Language = droplet.Language.Value;
            Environment = droplet.Environment;
        }

        public PartnerKey(Partner partner, Language language, Environment environment)
        {
            Partner = partner;
            Language = language;
            Environment = environment;
        }

        public override bool Equals(object obj)
        {
            PartnerKey target = obj as PartnerKey;
            if (target == null)
            {
                return false;
            }

            // object.Equals handles a null Partner on either side and otherwise calls Partner's
            // own Equals.
            return object.Equals(target.Partner, Partner) && target.Language == Language && target.Environment == Environment;
        }

        /// <summary>
        /// A null Partner adds nothing to the hash, and Equals still compares it with object.Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 17;
            if (Partner != null)
            {
                result = result * 23 + Partner.GetHashCode();
            }
            result = result * 23 + Language.GetHashCode();
            result = result * 23 + Environment.GetHashCode();
            return result;
        }
    }
}
