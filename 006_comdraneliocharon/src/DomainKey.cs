/*
 * Keeps the DomainKey name usable as a DropletKey: each constructor passes straight to the
 * matching DropletKey constructor and no members are added, so equality and Contains behave the
 * same.
 */
using System;
using com.dranelio.enums;
using Environment = com.dranelio.enums.Environment;

namespace com.dranelio.charon
{
    [Obsolete("Replaced by DropletKey")]
    public class DomainKey: DropletKey
    {
        public DomainKey()
        { }

        public DomainKey(Droplet droplet)
            : base(droplet)
        { }

        public DomainKey(Language? language, LanguageFamily? languageFamily, DropletType type, ContentType contentType, ContentSubtype contentSubtype, Brand brand, Environment environment) :
            base(language, languageFamily, type, contentType, contentSubtype, brand, environment)
        { }
    }
}
