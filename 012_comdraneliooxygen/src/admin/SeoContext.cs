/*
 * Mutable holder for a page's SEO values: URL, title, description and keywords, each a plain
 * string with no checks.
 */
namespace com.dranelio.oxygen.admin
{
    public class SeoContext
    {
        private string _url;
        private string _title;
        private string _description;
        private string _keywords;

        public string Title { get { return _title; } set { _title = value; } }
        public string Description { get { return _description; } set { _description = value; } }
        /// <summary>
        /// Keywords is one string, not a list, unlike the keyword collections on searchable
        /// entities.
        /// </summary>
        public string Keywords { get { return _keywords; } set { _keywords = value; } }
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public SeoContext() { }

    }
}
