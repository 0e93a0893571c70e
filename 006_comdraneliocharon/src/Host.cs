/*
 * Holds a host's scheme, name and CORS flag together with its URL redirections, context
 * redirections and fragment associations. Fill reads the host row and two linked tables, resolving
 * redirections and fragments by id from the shared cache and skipping ids the cache lacks, so
 * those must be cached first. Context redirections start empty here and are added by
 * ContextRedirection.Fill, then ordered by SortContextRedirections. The other methods derive the
 * root domain, build URLs and pick a fragment name by level.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using com.dranelio.caching;
using com.dranelio.enums;
using System;
using System.Web;

namespace com.dranelio.charon
{
    public class Host : Dictionarizable
    {
        public string HostName { get; private set; }
        public Protocol Protocol { get; private set; }
        public bool CorsEnabled { get; private set; }

        public List<UrlRedirection> UrlRedirections { get; private set; }
        public List<ContextRedirection> ContextRedirections { get; private set; }
        public List<FragmentAssociation> Fragments { get; private set; }

        public Host()
        { }

        public Host(Protocol protocol, string hostName, bool corsEnabled = false)
        {
            Protocol = protocol;
            HostName = hostName;
            CorsEnabled = corsEnabled;
            UrlRedirections = new List<UrlRedirection>();
            ContextRedirections = new List<ContextRedirection>();
            Fragments = new List<FragmentAssociation>();
        }

        public Host(Host source)
            : base(source)
        {
            HostName = source.HostName;
            Protocol = source.Protocol;
            CorsEnabled = source.CorsEnabled;
            UrlRedirections = source.UrlRedirections.Select(url => new UrlRedirection(url)).ToList();
            ContextRedirections = source.ContextRedirections.Select(context => new ContextRedirection(context)).ToList();
            Fragments = source.Fragments.Select(fragment => new FragmentAssociation(fragment)).ToList();
        }

        internal override void Fill(string key, DataRow row, StyxCache cache, List<DataRowCollection> linksCollection)
        {
            base.Fill(key, row, cache, linksCollection);

            HostName = (string)row["DOM_HOST_CH"];
            Protocol = (Protocol)row["PRO_ID"];
            CorsEnabled = (bool)row["DOM_CORS_BL"];
            ContextRedirections = new List<ContextRedirection>();
            UrlRedirections = new List<UrlRedirection>();
            // Linked table 0 holds URL redirection ids and linked table 1 holds fragment ids with
            // levels; a null collection counts as no links.
            if (linksCollection[0] != null)
            {
                UrlRedirection urlRedirection;
                foreach (DataRow urdRow in linksCollection[0])
                {
                    if (cache.UrlRedirections.TryGetValue((int)urdRow["URD_ID"], out urlRedirection))
                    {
                        UrlRedirections.Add(urlRedirection);
                    }
                }
            }

            Fragments = new List<FragmentAssociation>();
            if (linksCollection[1] != null)
            {
                Fragment fragment;
                FragmentAssociation fragmentAssociation;
                foreach (DataRow frgRow in linksCollection[1])
                {
                    if (cache.Fragments.TryGetValue((int)frgRow["FRG_ID"], out fragment))
                    {
                        fragmentAssociation = new FragmentAssociation(fragment, (int)frgRow["FRG_LEVEL_NU"]);
                        Fragments.Add(fragmentAssociation);
                    }
                }
            }
        }

        internal void SortContextRedirections()
        {
            if (ContextRedirections == null || ContextRedirections.Count == 0) return;
            // OrderBy is stable, so redirections sharing an Order keep their insertion order.
            ContextRedirections = ContextRedirections.OrderBy(crd => crd.Order).ToList();
        }

        public HostKey GetKey()
        {
            return new HostKey(this);
        }

	    public string GetRootHost()
	    {
		    string rootHost = String.Empty;
		    string[] parts = HostName.Split('.');

		    int j = parts.Length;
		    while (j > 1 && parts[j - 1].Length < 4)
		    {
			    rootHost = "." + parts[j - 1] + rootHost;
			    j--;
		    }

		    rootHost = "." + parts[j - 1] + rootHost;
	
		    return rootHost;

	    }

        public string GetUrl()
        {
            return GetUrl(false);
        }

        /// <summary>
        /// The scheme is the Protocol member's name plus Uri.SchemeDelimiter, or just // when
        /// withoutScheme is set; AppendTrailingSlash adds a slash only when HostName lacks one.
        /// </summary>
        public string GetUrl(bool appendTrailingSlash, bool withoutScheme = false)
        {
            return string.Concat(withoutScheme ? "//" : Protocol + Uri.SchemeDelimiter, 
                appendTrailingSlash ? VirtualPathUtility.AppendTrailingSlash(HostName) : HostName);
        }

        /// <summary>
        /// Inserts a slash only when relativeUrl lacks a leading one, so for host a.com both x and
        /// /x end in a.com/x; a null or empty value gives the bare host URL.
        /// </summary>
        public string GetUrl(string relativeUrl, bool withoutScheme = false)
        {
            if (string.IsNullOrEmpty(relativeUrl))
            {
                return GetUrl(false, withoutScheme);
            }
            return GetUrl(!relativeUrl.StartsWith("/"), withoutScheme) + relativeUrl;
        }

        /// <summary>
        /// Takes the association with the highest Level not above level, the last added on ties;
        /// for example levels 0, 2 and 5 with level 3 give level 2. Returns null when none
        /// qualifies.
        /// </summary>
        public string GetFragmentName(int level)
        {
            if (Fragments != null && Fragments.Count > 0)
            {
                var fragmentAssociation = Fragments.Where(f => f.Level <= level).OrderBy(f => f.Level).LastOrDefault();
                if(fragmentAssociation != null)
                {
                    return fragmentAssociation.Fragment.Name;
                }
            }

            return null;
        }

        public override string ToString()
        {
            return HostName;
        }
    }
}
