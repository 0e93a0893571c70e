namespace com.dranelio.business.admin {
    using System;
    using System.Collections.Generic;
    using enums = com.dranelio.enums;
    using com.dranelio.url.v6;
    using System.Runtime.Serialization;
    using com.dranelio.charon;
    using com.dranelio.toolkit;

    /// <summary>
    /// Contains informations about ESUriInfo.
    /// </summary>
    [DataContract]
    public class ESUriInfo
    {
        /// <summary>
        /// Gets or sets the DnsDomain.
        /// </summary>
        [DataMember]
        public DnsDomain DnsDomain { get; set; }

        /// <summary>
        /// Gets or sets a the Scheme.
        /// </summary>
        [DataMember]
        public enums::Protocol Scheme { get; set; }

        /// <summary>
        /// Gets or sets a the TypeUrl.
        /// </summary>
        [DataMember]
        public UrlType TypeUrl { get; set; }

        /// <summary>
        /// Gets or sets a the List of Context.
        /// </summary>
        [DataMember]
        public List<IAdminLocalized> Context { get; set; }

        /// <summary>
        /// Gets or sets a the PageName of the Url.
        /// </summary>
        [DataMember]
        public string PageName { get; set; }

        /// <summary>
        /// Gets or sets a the Extension of the Url.
        /// </summary>
        [DataMember]
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets a the QueryString of the Url.
        /// </summary>
        [DataMember]
        public string QueryString { get; set; }

        /// <summary>
        /// Gets or sets a the list of UnknownFragments in the Url.
        /// </summary>
        [DataMember]
        public string[] UnknownFragments { get; set; }

        /// <summary>
        /// Gets or sets a the public Url being normalized.
        /// </summary>
        [DataMember]
        public string PublicUrl { get; set; }

        /// <summary>
        /// Gets or sets a the CanonicalUrl.
        /// </summary>
        [DataMember]
        public string CanonicalUrl { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ESUriInfo"/> class.
        /// </summary>
        public ESUriInfo()
        {
            // Context starts out as an empty list and Scheme starts as HTTP, so an instance built
            // without a source still has a usable list. The copying constructor later overwrites
            // Scheme.
            Context = new List<IAdminLocalized>();
            Scheme = enums::Protocol.http;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ESUriInfo"/> class.
        /// </summary>
        /// <param name="eSUri">The <see cref="ESUri"/>.</param>
        public ESUriInfo(ESUri eSUri)
            : this()
        {
            this.DnsDomain = new DnsDomain()
            {
                Language = eSUri.Domain.Language.Value,
                PartnerCode = eSUri.Domain.Partner.Code,
            };

            if (eSUri != null) {
                foreach (IContextReference context in eSUri.Context) {
                    // Each context reference becomes a localized entity in the domain's language,
                    // with its type cast straight to AdminDataType; TypeNu and AdminDataType, and
                    // Language and AdminLanguage, share their numeric values.
                    AdminEntityLocalized ctx = new AdminEntityLocalized(
                        (AdminDataType)context.Type,
                        (AdminLanguage)eSUri.Domain.Language.Value);
                    ctx.NetsportId = context.Id;
                    Context.Add(ctx);
                }
            }

            if (eSUri.UnknownFragments != null) {
                // The fragments are copied element by element, so later changes to either array do
                // not show up in the other.
                this.UnknownFragments = new string[eSUri.UnknownFragments.Length];
                for (int i = 0; i < eSUri.UnknownFragments.Length; i++) {
                    this.UnknownFragments[i] = eSUri.UnknownFragments[i];
                }
            }
            this.PageName = eSUri.PageName;
            this.Extension = eSUri.Extension;
            // The query string is kept as text and is parsed again in ToESuri.
            this.QueryString = eSUri.QueryString.ToString();
            this.Scheme = eSUri.Scheme;
            this.TypeUrl = eSUri.UrlType;
            this.PublicUrl = eSUri.PublicUrl;
        }

        /// <summary>
        /// Converts this instance to an <see cref="ESUri"/>.
        /// </summary>
        /// <returns>An <see cref="ESUri"/>.</returns>
        public ESUri ToESuri() {
            ESUri result = new ESUri();

            if (Context != null)
            {
                foreach (IAdminLocalized ctx in Context)
                {
                    EntityContextReference newCtx = new EntityContextReference((enums::TypeNu)ctx.DataType, ctx.NetsportId);
                    result.Context.Add(newCtx);
                }
            }

            if (this.DnsDomain != null) 
            {
                // The domain is looked up from the cache by partner code and language with an
                // Unknown environment. A null DnsDomain leaves Domain at whatever the new ESUri
                // holds by default.
                result.Domain = StyxCacheManager.Cache.GetDomain(this.DnsDomain.PartnerCode, (enums::Language)this.DnsDomain.Language, enums::Environment.NotSet);
            }

            if (this.UnknownFragments != null) {
                result.UnknownFragments = new string[UnknownFragments.Length];
                for (int i = 0; i < UnknownFragments.Length; i++) {
                    result.UnknownFragments[i] = UnknownFragments[i];
                }
            }
            result.PageName = this.PageName;
            result.Extension = this.Extension;
            result.Scheme = this.Scheme;
            result.UrlType = this.TypeUrl;
            result.PublicUrl = this.PublicUrl;

            // The stored text is parsed back into keys and values and added one by one to the
            // result's own collection.
            QueryStringCollection qs = new QueryStringCollection(this.QueryString);
            foreach (string key in qs.AllKeys) {
                result.QueryString.Add(key, qs[key]);
            }

            return result;
        }
    }
}
