/*
 * Describes a parsed page address: its page name, extension, query string, entity context and any
 * fragments left unrecognised, plus the domain it belongs to. The constructor resolves the domain
 * through the shared cache, trying a partner lookup first and two fixed live-content lookups after
 * it, and each assignment passes the Domain setter's check. Match reads that domain's context
 * redirections and returns the first whose page and entity rules fit a given context, so it gives
 * null while no Domain is set.
 */
using com.dranelio.charon;
using com.dranelio.enums;

namespace com.dranelio.url.v6
{
    using System;
    using com.dranelio.toolkit;

    public class ESUri
    {
        #region Properties

        public UrlType UrlType { get; internal set; }

        public Protocol Scheme
        {
            // Without a domain the scheme falls back to https; otherwise the domain decides, with
            // http passed as its default.
            get
            {
                return Domain != null
                               ? Domain.GetProtocol(Protocol.http)
                               : Protocol.https;
            }
            internal set
            {
            }
        }

        public string PublicUrl { get; internal set; }

        public string PageName { get; internal set; }

        public string Extension { get; internal set; }

        private Domain _domain;

        public Domain Domain
        {
            get { return _domain; }
            internal set
            {
                // A null domain is allowed, but a domain lacking a Language or LanguageFamily is
                // rejected, so each cache lookup in the constructor can throw here.
                if (value != null && (value.Language == null || value.LanguageFamily == null))
                {
                    throw new ArgumentException(string.Format("ESUri's domains cannot have null Language or LanguageFamily ({0})", value.GetHostName(Protocol.http)));
                }
                _domain = value;
            }
        }

        public QueryStringCollection QueryString { get; internal set; }
        
        public string[] UnknownFragments { get; internal set; }

        public Context Context { get; internal set; }
        
        public bool ContainsOldFragments { get; internal set; }

        #endregion Properties

        public ESUri()
        {
            this.QueryString = new QueryStringCollection();
            this.Context = new Context();
            this.ContainsOldFragments = false;
        }

        public ESUri(string pageName, string extension, Language language, string partnerCode)
            : this()
        {
            // This one partner code is folded into the empty code before the cache lookup.
            if (partnerCode == "oli")
            {
                partnerCode = string.Empty;
            }
            
            PageName = pageName;
            Extension = extension;

            Domain = StyxCacheManager.Cache.GetDomain(partnerCode, language, (com.dranelio.enums.Environment) (-1));
            // When no domain matches the partner and language, two live-droplet lookups in this
            // language follow, TVResults and then Photo; if both fail Domain stays null.
            if (Domain == null)
            {
                Domain = StyxCacheManager.Cache.GetDomain(language, DropletType.Live, ContentType.TVResults, 0, Brand.Dranelio,
                                                          (com.dranelio.enums.Environment)(-1), LanguageFamily.OTT, null);
                if (Domain == null)
                {
                    Domain = StyxCacheManager.Cache.GetDomain(language, DropletType.Live, ContentType.Photo, 0, Brand.Dranelio,
                                                              (com.dranelio.enums.Environment) (-1), LanguageFamily.OTT, null);
                }
            }
        }
        
        internal int IndexOfFirstUnknownFragment()
        {
            // Returns the index of the first fragment that is neither null nor empty, or -1 when
            // there is none; for { "", null, "x" } it returns 2.
            int indexOfFirstUnknownFragment = -1;

            if (UnknownFragments != null && UnknownFragments.Length > 0)
            {
                for (int iFragment = 0; iFragment < UnknownFragments.Length; iFragment++)
                {
                    if (!string.IsNullOrEmpty(UnknownFragments[iFragment]))
                    {
                        indexOfFirstUnknownFragment = iFragment;
                        break;
                    }
                }
            }

            return indexOfFirstUnknownFragment;
        }
        
        internal ContextRedirection Match(Context context)
        {
            ContextRedirection result = null;

            var redirections = Domain != null ? Domain.GetContextRedirections(Protocol.http) : null;
            if (Domain != null && redirections != null && redirections.Count > 0)
            {
                var pageName = PageName ?? string.Empty;
                foreach (ContextRedirection redirection in redirections)
                {
                    // A redirection with no page applies to every page; otherwise page names
                    // compare ignoring case, with a null PageName treated as empty.
                    if (string.IsNullOrEmpty(redirection.Page) || pageName.Equals(redirection.Page, StringComparison.OrdinalIgnoreCase))
                    {
                        bool doesContextMatch = true;
                        foreach (Entity entity in redirection.Context)
                        {
                            // An entity counts as present if the context or its AdditionnalInfos
                            // holds a reference with the same Type and Id.
                            var contextIncludesEntity =
                                context.Find(r => r.Type == entity.Type && r.Id == entity.Id) != null
                                || context.AdditionnalInfos.Find(r => r.Type == entity.Type && r.Id == entity.Id) != null;

                            // Entities flagged Matches must be present and the others must be
                            // absent; one failure rejects this redirection.
                            if (entity.Matches && !contextIncludesEntity
                                || !entity.Matches && contextIncludesEntity)
                            {
                                doesContextMatch = false;
                                break;
                            }
                        }

                        // Redirections are tried in list order and the first full match wins.
                        if (doesContextMatch)
                        {
                            result = redirection;
                            break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
