using System;
using System.Collections.Generic;
using System.Data;

using com.dranelio.enums;
using Environment = com.dranelio.enums.Environment;

namespace com.dranelio.charon
{
    /// <summary>
    /// Represents a row in the CH_DROPLET table.
    /// </summary>
    public class Droplet : Dictionarizable
    {
        /// <summary>
        /// Gets the name of the droplet.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the environment of the droplet.
        /// </summary>
        public Environment Environment { get; private set; }

        /// <summary>
        /// Gets the partner of the droplet.
        /// </summary>
        public Partner Partner { get; private set; }

        /// <summary>
        /// Gets the editorial partner of the droplet.
        /// </summary>
        public Partner EditorialPartner { get; private set; }

        /// <summary>
        /// Gets the language of the droplet.
        /// </summary>
        public Language? Language { get; private set; }

        /// <summary>
        /// Gets the language code of the droplet.
        /// </summary>
        public string LanguageCode { get; private set; }

        /// <summary>
        /// Gets the language family of the droplet.
        /// </summary>
        public LanguageFamily? LanguageFamily { get; private set; }

        /// <summary>
        /// Gets the type of the droplet.
        /// </summary>
        public DropletType Type { get; private set; }

        /// <summary>
        /// Gets the content type of the droplet.
        /// </summary>
        public ContentType ContentType { get; private set; }

        /// <summary>
        /// Gets the content subtype of the droplet.
        /// </summary>
        public ContentSubtype ContentSubtype { get; private set; }

        /// <summary>
        /// Gets the brand of the droplet.
        /// </summary>
        public Brand Brand { get; private set; }

        /// <summary>
        /// Gets if the droplet can be added to a menu.
        /// </summary>
        public bool UsedInMenus { get; private set; }

        /// <summary>
        /// Gets if the droplet can be customised from the Customisation page.
        /// </summary>
        public bool HomeCustomisable { get; private set; }

        /// <summary>
        /// Gets if the droplet displays on the breaking news channel.
        /// </summary>
        public bool HandlesBreakingNews { get; private set; }

        /// <summary>
        /// Gets if the droplet is the default droplet of it's language.
        /// </summary>
        public bool Default { get; private set; }

        /// <summary>
        /// Parameterless Constructor used for JSON deserialization.
        /// </summary>
        public Droplet()
        {
        }

        /// <summary>
        /// Partial constructor used when creating objects in BO.
        /// </summary>
        /// <param name="id">Id of the droplet</param>
        /// <param name="name">Name of the droplet</param>
        /// <param name="key">Key of the droplet</param>
        /// <param name="partner">Point of sale</param>
        public Droplet(Int32 id, String name, DropletKey key, Partner partner = null)
            : base(id)
        {
            // The key and partner are both optional; with no key the enum fields keep their
            // defaults and LanguageCode stays null.
            Name = name;

            if (key != null)
            {
                Environment = key.Environment;
                Language = key.Language;
                LanguageFamily = key.LanguageFamily;
                LanguageCode = this.GetLanguageCode(Language);
                Type = key.Type;
                ContentType = key.ContentType;
                ContentSubtype = key.ContentSubtype;
                Brand = key.Brand;
            }

            if (partner != null)
            {
                // The partner is copied rather than shared, so later changes to the caller's
                // instance do not reach this droplet.
                Partner = new Partner(partner);
            }
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public Droplet(Droplet source)
            : base(source)
        {
            this.Name = source.Name;
            this.Environment = source.Environment;
            if (source.Partner != null)
            {
                // Partners are deep-copied so the copy shares no Partner instance with the source.
                this.Partner = new Partner(source.Partner);
            }
            if (source.EditorialPartner != null)
            {
                this.EditorialPartner = new Partner(source.EditorialPartner);
            }
            this.Language = source.Language;
            this.LanguageFamily = source.LanguageFamily;
            this.LanguageCode = source.LanguageCode;
            this.Type = source.Type;
            this.ContentType = source.ContentType;
            this.ContentSubtype = source.ContentSubtype;
            this.Brand = source.Brand;
            this.UsedInMenus = source.UsedInMenus;
            this.HomeCustomisable = source.HomeCustomisable;
            this.HandlesBreakingNews = source.HandlesBreakingNews;
            this.Default = source.Default;
        }

        /// <summary>
        /// Fills a newly instanciated object with the information found in the given row.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="row"></param>
        /// <param name="cache"></param>
        /// <param name="linksCollection"></param>
        internal override void Fill(String key, DataRow row, StyxCache cache, List<DataRowCollection> linksCollection)
        {
            // The base fill runs first so that Id and the other inherited members are set before
            // the droplet's own columns are read.
            base.Fill(key, row, cache, linksCollection);

            // Add environment
            this.Environment = (Environment)row["ENV_ID"];

            this.Name = (String)row["DRP_NAME_CH"];

            // Add partner
            Partner partner;
            // A partner id that is null or absent from the partner cache leaves Partner null
            // rather than failing, so partners must be loaded before droplets.
            if (row["PAR_ID"] != DBNull.Value && cache.Partners.TryGetValue((Int32)row["PAR_ID"], out partner))
            {
                Partner = partner;
            }

            // Add editorial partner
            Partner editorialPartner;
            // The same rule as for Partner: a missing or unknown id leaves EditorialPartner null.
            if (row["EDITORIAL_PAR_ID"] != DBNull.Value && cache.Partners.TryGetValue((Int32)row["EDITORIAL_PAR_ID"], out editorialPartner))
            {
                this.EditorialPartner = editorialPartner;
            }
            
            // Add language
            if (row["LAN_ID"] != DBNull.Value)
            {
                // LanguageCode is derived here from the language, so the two stay in step; when
                // LAN_ID is null both stay unset.
                this.Language = (Language)row["LAN_ID"];
                this.LanguageCode = this.GetLanguageCode(this.Language);
            }
            
            // Add language family
            if (row["LAF_ID"] != DBNull.Value)
            {
                this.LanguageFamily = (LanguageFamily)row["LAF_ID"];
            }
            
            this.Type = (DropletType)row["DRT_ID"];
            // COT_ID is unboxed as long before the enum cast because an unboxing cast must match
            // the boxed type exactly; a column of another integer type would throw here.
            this.ContentType = (ContentType)(long)row["COT_ID"];
            this.ContentSubtype = (ContentSubtype)row["CST_ID"];
            this.Brand = (Brand)row["BRD_ID"];
            
            // These flag columns must be non-null booleans; a DBNull value throws an
            // InvalidCastException.
            this.UsedInMenus = (Boolean)row["DRP_MENU_BL"];
            this.HomeCustomisable = (Boolean)row["DRP_HOMECUSTOMISATION_BL"];
            this.HandlesBreakingNews = (Boolean)row["DRP_BREAKING_NEWS_BL"];
            this.Default = (Boolean)row["DRP_DEFAULT_BL"];
        }

        /// <summary>
        /// Returns the Name of the droplet.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Creates a key for cache access.
        /// </summary>
        /// <returns></returns>
        public DropletKey GetKey()
        {
            return new DropletKey(this);
        }

        /// <summary>
        /// Equality is by Id alone, so two droplets with the same Id are equal even if other fields
        /// differ; GetHashCode below follows the same rule.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool returnValue = false;
            Droplet droplet = obj as Droplet;
            if (droplet != null)
            {
                returnValue = this.Id == droplet.Id;
            }

            return returnValue;
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        /// <summary>
        /// Maps a language to its two-letter code, for example Svenska to "sv"; a null language or
        /// one not listed returns null.
        /// </summary>
        public string GetLanguageCode(Language? language)
        {
            if (language == com.dranelio.enums.Language.German)
            {
                return "de";
            }

            if (language == com.dranelio.enums.Language.French)
            {
                return "fr";
            }

            if (language == com.dranelio.enums.Language.Italian)
            {
                return "it";
            }

            if (language == com.dranelio.enums.Language.Dutch)
            {
                return "nl";
            }

            if (language == com.dranelio.enums.Language.Finnish)
            {
                return "fi";
            }

            if (language == com.dranelio.enums.Language.Danish)
            {
                return "da";
            }

            if (language == com.dranelio.enums.Language.Spanish)
            {
                return "es";
            }

            if (language == com.dranelio.enums.Language.Polish)
            {
                return "pl";
            }

            if (language == com.dranelio.enums.Language.Russian)
            {
                return "ru";
            }

            if (language == com.dranelio.enums.Language.Turkish)
            {
                return "tr";
            }

            if (language == com.dranelio.enums.Language.Norwegian)
            {
                return "no";
            }

            if (language == com.dranelio.enums.Language.Swedish)
            {
                return "sv";
            }

            if (language == com.dranelio.enums.Language.Romanian)
            {
                return "ro";
            }

            if (language == com.dranelio.enums.Language.Hungarian)
            {
                return "hu";
            }

            if (language == com.dranelio.enums.Language.Czech)
            {
                return "cs";
            }

            if (language == com.dranelio.enums.Language.Bulgarian)
            {
                return "bg";
            }

            if (language == com.dranelio.enums.Language.Serbian)
            {
                return "sr";
            }

            if (language == com.dranelio.enums.Language.Portuguese)
            {
                return "pt";
            }

            if (language == com.dranelio.enums.Language.English)
            {
                return "en";
            }

            return null;
        }
    }
}
