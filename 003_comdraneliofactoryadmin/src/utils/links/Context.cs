using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using com.dranelio.business.admin;

namespace com.dranelio.factory.admin.utils.links
{
    /// <summary>
    /// What a site address says once parsed: its language and partner, the entities named by its
    /// path or query string, its page and the query string left over. GetLink turns it into the
    /// database address of the link ("page.aspx?langueid=..&amp;site=..&amp;storyid=..").
    /// </summary>
    class Context
    {
        /// <summary>
        /// Query string keys that name an entity id ("storyid=123").
        /// </summary>
        internal static readonly Dictionary<string, AdminDataType> QueryKeysCache = new Dictionary<string, AdminDataType>
        {
            { "familyid", AdminDataType.Family },
            { "sportid", AdminDataType.Sport },
            { "eventid", AdminDataType.Event },
            { "competitionid", AdminDataType.Competition },
            { "recurringeventid", AdminDataType.RecurringEvent },
            { "seasonid", AdminDataType.Season },
            { "teamid", AdminDataType.Team },
            { "playerid", AdminDataType.Player },
            { "roundid", AdminDataType.Round },
            { "storyid", AdminDataType.Story },
            { "videoid", AdminDataType.Video },
            { "matchid", AdminDataType.Match },
            { "slideshowid", AdminDataType.Slideshow },
            { "channelid", AdminDataType.Ply_Channel },
        };

        /// <summary>
        /// Keys that a path fragment ends with to name an entity of the context ("tennis_spo22").
        /// </summary>
        private static readonly Dictionary<string, AdminDataType> s_fragmentKeys = new Dictionary<string, AdminDataType>
        {
            { "fam", AdminDataType.Family },
            { "spo", AdminDataType.Sport },
            { "evt", AdminDataType.Event },
            { "com", AdminDataType.Competition },
            { "erx", AdminDataType.RecurringEvent },
            { "sea", AdminDataType.Season },
            { "tea", AdminDataType.Team },
            { "pla", AdminDataType.Player },
            { "rou", AdminDataType.Round },
        };

        /// <summary>
        /// Keys that a page fragment ends with to name the content shown ("story_sto123.shtml").
        /// </summary>
        private static readonly Dictionary<string, AdminDataType> s_pageKeys = new Dictionary<string, AdminDataType>
        {
            { "sto", AdminDataType.Story },
            { "vid", AdminDataType.Video },
            { "mtc", AdminDataType.Match },
            { "sli", AdminDataType.Slideshow },
            { "chn", AdminDataType.Ply_Channel },
        };

        private readonly List<IAdminReference> _elements = new List<IAdminReference>();

        public Context(AdminLanguage language, AdminPartner partner, string queryString)
        {
            Language = language;
            Partner = partner;
            QueryString = queryString;
            Page = string.Empty;
        }

        public AdminLanguage Language { get; private set; }
        public AdminPartner Partner { get; private set; }
        public string Page { get; set; }
        private string _queryString;
        public string QueryString
        {
            get { return _queryString; }
            set { _queryString = string.IsNullOrEmpty(value) ? string.Empty : value.TrimStart('?'); }
        }

        public IEnumerable<KeyValuePair<string, AdminDataType>> FragmentKeys
        {
            get { return s_fragmentKeys; }
        }

        public IEnumerable<KeyValuePair<string, AdminDataType>> PageKeys
        {
            get { return s_pageKeys; }
        }

        public IList<IAdminReference> Elements
        {
            get { return _elements.AsReadOnly(); }
        }

        public void AddElement(IAdminReference element)
        {
            _elements.Add(element);
        }

        /// <summary>
        /// When the fragment holds "_" + key + an id ("story_sto123"), adds the entity of that id,
        /// takes the key out of the fragment ("story") and returns true.
        /// </summary>
        public bool TryParseKey(KeyValuePair<string, AdminDataType> key, ref string fragment)
        {
            Match match = Regex.Match(fragment, "_" + Regex.Escape(key.Key) + @"(\d+)", RegexOptions.IgnoreCase);
            if (!match.Success)
                return false;

            AddElement(new AdminEntityReference(key.Value) { NetsportId = int.Parse(match.Groups[1].Value) });
            fragment = fragment.Remove(match.Index, match.Length);
            return true;
        }

        /// <summary>
        /// The link of this context: the database address made of the page, language, partner and
        /// entity ids (then the query string left over), typed after the last entity that a link
        /// type exists for (a story, a video...), else an internal link.
        /// </summary>
        public BaseAdminLink GetLink()
        {
            var url = new StringBuilder();
            url.Append(Page).Append(BaseAdminLink.DYNAMIC_EXTENSION);
            url.Append("?langueid=").Append((int)Language);
            if (Partner != null && !string.IsNullOrEmpty(Partner.Code))
                url.Append("&site=").Append(Partner.Code);

            IAdminReference linkedEntity = null;
            foreach (IAdminReference element in _elements)
            {
                url.Append('&').Append(GetQueryKey(element.DataType)).Append('=').Append(element.NetsportId);
                if (BaseAdminLink.CanConvertToAdminLinkType(element.DataType))
                    linkedEntity = element;
            }
            if (!string.IsNullOrEmpty(QueryString))
                url.Append('&').Append(QueryString);

            BaseAdminLink link = linkedEntity != null ? new BaseAdminLink(linkedEntity) : new BaseAdminLink { LinkType = new BaseLinkType(AdminLinkType.Internal) };
            link.DatabaseUrl = url.ToString();
            link.FriendlyUrl = link.DatabaseUrl;
            link.Page = Page;
            return link;
        }

        private static string GetQueryKey(AdminDataType dataType)
        {
            foreach (KeyValuePair<string, AdminDataType> key in QueryKeysCache)
            {
                if (key.Value == dataType)
                    return key.Key;
            }
            return dataType.ToString().ToLowerInvariant() + "id";
        }
    }
}
