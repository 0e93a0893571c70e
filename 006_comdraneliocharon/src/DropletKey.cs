/*
 * Identifies a droplet by language, language family, type, content type, content subtype, brand
 * and environment, for use both as a dictionary key and as a pattern. Equals and GetHashCode
 * compare all seven values exactly, while Contains treats NotSet, and null for the two nullable
 * fields, in its argument as a wildcard.
 */
using com.dranelio.enums;

namespace com.dranelio.charon
{
    public class DropletKey
    {
        public Language? Language { get; set; }
        public LanguageFamily? LanguageFamily { get; set; }
        public DropletType Type { get; set; }
        public ContentType ContentType { get; set; }
        public ContentSubtype ContentSubtype { get; set; }
        public Brand Brand { get; set; }
        public Environment Environment { get; set; }
        
        /// <summary>
        /// Every field starts at NotSet, so a default key passed to Contains matches any key.
        /// </summary>
        public DropletKey()
        {
            Language = com.dranelio.enums.Language.NotSet;
            LanguageFamily = enums.LanguageFamily.NotSet;
            Type = DropletType.NotSet;
            ContentType = ContentType.NotSet;
            ContentSubtype = ContentSubtype.NotSet;
            Brand = Brand.NotSet;
            Environment = Environment.NotSet;
        }

        /// <summary>
        /// Language and LanguageFamily stay null when the droplet's value is null, unlike the
        /// parameterless constructor, which uses NotSet; Equals treats null and NotSet as
        /// different.
        /// </summary>
        public DropletKey(Droplet droplet)
        {
            if(droplet.Language.HasValue)
            {
                Language = droplet.Language.Value;
            }
            if(droplet.LanguageFamily.HasValue)
            {
                LanguageFamily = droplet.LanguageFamily.Value;
            }
            Type = droplet.Type;
            ContentType = droplet.ContentType;
            ContentSubtype = droplet.ContentSubtype;
            Brand = droplet.Brand;
            Environment = droplet.Environment;
        }

        public DropletKey(Language? language, LanguageFamily? languageFamily, DropletType type, ContentType contentType, ContentSubtype contentSubtype, 
            Brand brand, Environment environment)
        {
            Language = language;
            LanguageFamily = languageFamily;
            Type = type;
            ContentType = contentType;
            ContentSubtype = contentSubtype;
            Brand = brand;
            Environment = environment;
        }

        /// <summary>
        /// True when every field set in key equals this key's field; only the argument's NotSet or
        /// null fields are skipped, not this key's. Example: a key with only Brand set matches
        /// every key of that brand, whatever its language.
        /// </summary>
        public bool Contains(DropletKey key)
        {
            if (key.Language.HasValue && key.Language != com.dranelio.enums.Language.NotSet && key.Language != Language)
            {
                return false;
            }
            if (key.LanguageFamily.HasValue && key.LanguageFamily != enums.LanguageFamily.NotSet && key.LanguageFamily != LanguageFamily)
            {
                return false;
            }
            if(key.Type != DropletType.NotSet && key.Type != Type)
            {
                return false;
            }
            if (key.ContentType != ContentType.NotSet && key.ContentType != ContentType)
            {
                return false;
            }
            if(key.ContentSubtype != ContentSubtype.NotSet && key.ContentSubtype != ContentSubtype)
            {
                return false;
            }
            if(key.Brand != Brand.NotSet && key.Brand != Brand)
            {
                return false;
            }
            if(key.Environment != Environment.NotSet && key.Environment != Environment)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike Contains, NotSet and null are ordinary values here, so a key with Language null
        /// does not equal one with Language NotSet.
        /// </summary>
        public override bool Equals(object obj)
        {
            DropletKey target = obj as DropletKey;
            if (target == null)
            {
                return false;
            }

            return target.Language == Language &&
                target.LanguageFamily == LanguageFamily &&
                target.Type == Type &&
                target.ContentType == ContentType &&
                target.ContentSubtype == ContentSubtype &&
                target.Brand == Brand &&
                target.Environment == Environment;
        }

        /// <summary>
        /// Combines all seven fields that Equals compares, so equal keys hash alike; a null
        /// nullable field contributes 0, and overflow wraps in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 17;
            result = result * 23 + Language.GetHashCode();
            result = result * 23 + LanguageFamily.GetHashCode();
            result = result * 23 + Type.GetHashCode();
            result = result * 23 + ContentType.GetHashCode();
            result = result * 23 + ContentSubtype.GetHashCode();
            result = result * 23 + Brand.GetHashCode();
            result = result * 23 + Environment.GetHashCode();
            return result;
        }
    }
}
