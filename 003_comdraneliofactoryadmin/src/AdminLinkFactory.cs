/*
 * Turns a URL string into a BaseAdminLink. For an absolute URL, the host is looked up to get a
 * Context (language and partner). Its path segments are then used up from the front:
 * ParseContextPath takes the sport-hierarchy entities, ParseContentPath takes one keyed fragment
 * and ParsePage takes the .shtml page, with GetEntityFromUrlFragments doing each lookup and
 * removing what it matched. A relative URL with a .aspx page is read from its query string
 * instead: langueid, site and the entity keys. Any URL that cannot give a Context-based link falls
 * back to a raw link whose database and friendly URLs are the same string.
 */
using System;
using System.Collections.Generic;
using com.dranelio.toolkit;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.factory.admin.utils.links;
namespace com.dranelio.factory.admin
{
    public class AdminLinkFactory
    {
        /// <summary>
        /// The result is never null, because every branch that builds no link ends in a raw link.
        /// </summary>
        public BaseAdminLink GetLinkFromUrl(string url)
        {
            BaseAdminLink link = null;

            Uri uriResult=null;
            // TryCreate with RelativeOrAbsolute accepts both forms; when it fails, link stays null
            // and the input becomes a raw link at the end.
            if (Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uriResult))
            {
                if (uriResult.IsAbsoluteUri)
                {
                    Context linkContext = ParseHost(uriResult);
                    // An unknown host gives a raw link built from AbsoluteUri, the normalised form
                    // of the URL, rather than from the input string.
                    if (linkContext == null)
                    {
                        link = new BaseAdminLink();
                        link.LinkType = new BaseLinkType();
                        link.DatabaseUrl = uriResult.AbsoluteUri;
                        link.FriendlyUrl = uriResult.AbsoluteUri;
                    }
                    else
                    {
                        string[] fragments = uriResult.Segments;
                        List<string> fragmentsList = new List<string>(fragments.Length + 1);
                        
                        if (fragments.Length > 0)
                        {
                            for (int i = 0; i < fragments.Length; i++)
                            {
                                string frag = fragments[i].TrimEnd("/".ToCharArray());
                                if (!string.IsNullOrEmpty(frag))
                                {
                                    fragmentsList.Add(frag);
                                }
                            }
                            
                            //add the home page
                            if (fragments[fragments.Length - 1].IndexOf(".shtml") <= 0)
                            {
                                string home = fragmentsList.Count == 0 ? "home" : "sport";
                                switch (linkContext.Partner.Code)
                                {
                                    case "csm":
                                        home = fragmentsList.Count == 0 ? "tvhome" : home;
                                        break;
                                }
                                fragmentsList.Add(home + ".shtml");
                            }
                        }

                        // Order matters here: ParseContextPath removes entity fragments from the
                        // front, then ParseContentPath may remove one keyed fragment, so what is
                        // left is expected to be the page alone.
                        ParseContextPath(linkContext, fragmentsList);
                        ParseContentPath(linkContext, fragmentsList);
                        // A link is built only when exactly one fragment remains or either named
                        // live-stream fragment is present, and only if ParsePage set a page; the
                        // last fragment is always taken as the page. Otherwise link stays null and
                        // the original url is returned raw.
                        if (fragmentsList.Count == 1 || (fragmentsList != null && fragmentsList.Contains("french-open-live-stream") || fragmentsList.Contains("roland-garros-live-stream")))
                        {
                            ParsePage(linkContext, fragmentsList[fragmentsList.Count - 1]);
                            if(!string.IsNullOrEmpty(linkContext.Page))
                                link = linkContext.GetLink();
                        }

                    }
                }
                else
                {
                    //local url
                    int qsIndex = url.IndexOf(".aspx");
                    // The page is the text before ".aspx" and the query is everything after those
                    // five characters; for "news.aspx?a=1", qsIndex is 4, the page is "news" and
                    // the collection gets "?a=1". With no ".aspx", or one at index 0, link stays
                    // null and a raw link results.
                    if (qsIndex > 0)
                    {
                        string page = url.Substring(0, qsIndex);
                        QueryStringCollection qsCollection = new QueryStringCollection(url.Substring(qsIndex + 5,
                                                                                                      url.Length -
                                                                                                      (qsIndex + 5)));
                        // "langueid" is required here; a missing or non-numeric value gives a
                        // raw link.
                        int languageId;
                        if (!int.TryParse(qsCollection["langueid"], out languageId))
                        {
                            return CreateRawLink(url);
                        }
                        // Used keys are removed so that only keys that were not recognised end up
                        // in QueryString.
                        qsCollection.Remove("langueid");
                        string partnerCode = qsCollection["site"];
                        if (partnerCode == null)
                        {
                            partnerCode = string.Empty;
                        }
                        else
                        {
                            qsCollection.Remove("site");
                        }

                        // Partner codes are matched in lower case; a missing site gives the empty
                        // code, which must itself be a registered partner.
                        if (!AdminPublicationFactory.AdminPartners.ContainsKey(partnerCode.ToLower()))
                        {
                            return CreateRawLink(url);
                        }

                        Context linkContext =
                            new Context((AdminLanguage) languageId, AdminPublicationFactory.AdminPartners[partnerCode.ToLower()], string.Empty);
                        linkContext.Page = page;

                        //we need to go through those 2 times because we are removin item from the qsCollection and causes an exception in the enumerator
                        List<string> keys = new List<string>();
                        foreach (string s in qsCollection.Keys)
                        {
                            keys.Add(s);
                        }

                        // Each key known to Context.QueryKeysCache becomes an entity reference of
                        // the mapped data type; int.Parse throws on a non-numeric value, so such
                        // input raises an exception instead of giving a raw link.
                        foreach (string key in keys)
                        {
                            if (Context.QueryKeysCache.ContainsKey(key))
                            {
                                int netsportId = int.Parse(qsCollection[key]);
                                linkContext.AddElement(
                                    new AdminEntityReference(Context.QueryKeysCache[key]){ NetsportId = netsportId});
                                qsCollection.Remove(key);
                            }
                        }
                       
                        if (qsCollection.Keys.Count > 0)
                        {
                            //there was qs that we could not parse
                            linkContext.QueryString = qsCollection.ToString();
                        }
                       
                        link = linkContext.GetLink();
                    }
                }
            }

            //if link is still null, asume url is a raw database url
            if (link == null)
            {
                // Both URLs are the input string as given, so relative URLs and absolute URLs that
                // cannot be resolved come back unchanged.
                link = new BaseAdminLink();
                link.LinkType = new BaseLinkType();
                link.DatabaseUrl = link.FriendlyUrl = url;
            }

            return link;
        }

        /// <summary>
        /// Same raw shape as the final fallback, used for the early returns in the .aspx branch.
        /// </summary>
        private BaseAdminLink CreateRawLink(string url)
        {
            BaseAdminLink link = new BaseAdminLink();
            link.LinkType = new BaseLinkType();
            link.DatabaseUrl = link.FriendlyUrl = url;
            return link;
        }

        /// <summary>
        /// Looks up the host in Domain; null means an unknown host. The URI's query, including its
        /// leading "?" when there is one, is passed to the Context.
        /// </summary>
        private Context ParseHost(Uri uriResult)
        {
            Context linkContext = null;
            Domain d = Domain.GetDomain(uriResult.Host);
            if (d != null)
            {
                linkContext = new Context(d.Language, d.Partner, uriResult.Query);
            }
            return linkContext;
        }

      
        /// <summary>
        /// Matches at most one chain of entities from the front of the list: a family alone, or a
        /// sport followed by an event, a competition, or a recurring event and/or a season, then
        /// optionally a team. The sport's NetsportId narrows the later lookups, and each match
        /// removes its fragments so the next lookup sees the following fragment at index 0. If no
        /// family or sport matches, nothing is used up.
        /// </summary>
        private void ParseContextPath(Context linkContext, List<string> fragments)
        {
            if (fragments.Count > 0)
            {
                //first we check if there is a family in the URL
                IAdminReference reference = GetEntityFromUrlFragments(fragments, AdminDataType.Family, -1, linkContext.Language);
                
                if (reference != null)
                {
                    linkContext.AddElement(reference);
                }
                else
                {
                    //Continue with check of additional (optional) entities
                    reference = GetEntityFromUrlFragments(fragments, AdminDataType.Sport, -1, linkContext.Language);

                    if (reference != null)
                    {
                        int sportId = reference.NetsportId;
                        linkContext.AddElement(reference);

                        reference = GetEntityFromUrlFragments(fragments, AdminDataType.Event, sportId, linkContext.Language);

                        if (reference != null)
                        {
                            linkContext.AddElement(reference);
                        }
                        else
                        {
                            reference = GetEntityFromUrlFragments(fragments, AdminDataType.Competition, sportId, linkContext.Language);
                            if (reference != null)
                            {
                                linkContext.AddElement(reference);
                            }
                            else
                            {
                                reference = GetEntityFromUrlFragments(fragments, AdminDataType.RecurringEvent, sportId, linkContext.Language);
                                if (reference != null)
                                {
                                    linkContext.AddElement(reference);
                                }
                                reference = GetEntityFromUrlFragments(fragments, AdminDataType.Season, sportId, linkContext.Language);
                                if (reference != null)
                                {
                                    linkContext.AddElement(reference);
                                }
                            }
                        }

                        // The team lookup runs whatever the event, competition, recurring event or
                        // season checks matched.
                        reference = GetEntityFromUrlFragments(fragments, AdminDataType.Team, sportId, linkContext.Language);

                        if (reference != null)
                        {
                            linkContext.AddElement(reference);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when at least one fragment would remain afterwards, so the page fragment is
        /// never taken. The first FragmentKeys entry whose TryParseKey succeeds removes the
        /// fragment. An underscore at any position counts here, while ParsePage needs one after the
        /// first character.
        /// </summary>
        private void ParseContentPath(Context linkContext, List<string> fragments)
        {
            if(fragments.Count>1 && fragments[0].IndexOf("_")>= 0)
            {
                //local entity key
                string fragment = fragments[0];
                foreach(KeyValuePair<string, AdminDataType> key in linkContext.FragmentKeys)
                {
                    if(linkContext.TryParseKey(key, ref fragment))
                    {
                        fragments.RemoveAt(0);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Every PageKeys entry is tried in turn without stopping, and each may rewrite
        /// pageFragment through ref. The page is whatever comes before the last ".shtml", so
        /// "home.shtml" gives "home"; with no ".shtml" after index 0, Page is not set here.
        /// </summary>
        private void ParsePage(Context linkContext, string pageFragment)
        {
            if (pageFragment.IndexOf("_") > 0)
            {
                //local entity key
                foreach (KeyValuePair<string, AdminDataType> key in linkContext.PageKeys)
                {
                    linkContext.TryParseKey(key, ref pageFragment);
                }
            }

            int extIndex = pageFragment.LastIndexOf(".shtml");
            if (extIndex > 0)
            {
                linkContext.Page = pageFragment.Remove(extIndex);
            }
        }
        
        /// <summary>
        /// Reads urlFragments[0] before any check, so the list must not be empty. Each lookup
        /// returns -1 for no match. On a match, the fragments used are removed from the front and a
        /// reference with that NetsportId is returned; otherwise the result is null and the list is
        /// left unchanged.
        /// </summary>
        private IAdminReference GetEntityFromUrlFragments(List<string> urlFragments, AdminDataType fragmentDataType, int sportId, AdminLanguage language)
        {
            string fragment = urlFragments[0];
            int fragmentId = -1;
            IAdminReference refEntity = null;

            switch (fragmentDataType)
            {
                case AdminDataType.Family:
                    fragmentId = AdminFactoryHelper.AdminFamilyF.GetEntityByUrlFragment(fragment, language);
                    break;
                case AdminDataType.Sport:
                    fragmentId = AdminFactoryHelper.AdminSportF.GetEntityByUrlFragment(fragment, language);
                    break;
                case AdminDataType.Competition:
                    fragmentId = AdminFactoryHelper.AdminCompetitionF.GetEntityByUrlFragment(fragment, language);
                    break;
                case AdminDataType.RecurringEvent:
                    fragmentId = AdminFactoryHelper.AdminRecurringEventF.GetEntityByUrlFragment(urlFragments[0], sportId, language);
                    break;
                case AdminDataType.Season:
                    fragmentId = AdminFactoryHelper.AdminSeasonF.GetEntityByUrlFragment(urlFragments[0]);
                    break;
                // An event spans two fragments, the event fragment followed by a season. The
                // season's id scopes the event lookup, and both fragments are removed on success.
                case AdminDataType.Event:
                    if (urlFragments.Count > 1)
                    {
                        fragmentId = AdminFactoryHelper.AdminSeasonF.GetEntityByUrlFragment(urlFragments[1]);
                        if (fragmentId != -1)
                        {
                            fragmentId = AdminFactoryHelper.AdminEventF.GetEntityByUrlFragment(urlFragments[0], fragmentId, sportId, language);
                        }
                    }
                    break;
                // A team also spans two fragments: a prefix equal, ignoring case, to the
                // language's team prefix, then the team fragment.
                case AdminDataType.Team:
                    if (urlFragments.Count > 1 && AdminFactoryHelper.AdminTeamF.GetTeamUrlPrefix(language).Equals(urlFragments[0], StringComparison.InvariantCultureIgnoreCase))
                    {
                        fragmentId = AdminFactoryHelper.AdminTeamF.GetEntityByUrlFragment(urlFragments[1], sportId, language);
                    }
                    break;
            }

            if (fragmentId != -1)
            {
                refEntity = new AdminEntityReference(fragmentDataType){NetsportId = fragmentId};
                switch (fragmentDataType)
                {
                    case AdminDataType.Family:
                    case AdminDataType.Sport:
                    case AdminDataType.Competition:
                    case AdminDataType.RecurringEvent:
                    case AdminDataType.Season:
                        urlFragments.RemoveAt(0);
                        break;
                    case AdminDataType.Team:
                    case AdminDataType.Event:
                        urlFragments.RemoveRange(0, 2);
                        break;
                }
            }

            return refEntity;
        }

    }
}
