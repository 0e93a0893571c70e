using System.Configuration;
using System.Text.RegularExpressions;

namespace com.dranelio.twilight.shared
{
    /// <summary>
    /// One redirect rule from configuration. Name, Pattern and Replacement are required; Permanent
    /// and StringMode default to false.
    /// </summary>
    public class RedirectElement : ConfigurationElement
    {
        /// <summary>
        /// Cached once built; later changes to Pattern or StringMode neither rebuild nor clear it.
        /// </summary>
        private Regex _regex;

        /// <summary>
        /// Name of the rule
        /// </summary>
        [ConfigurationProperty("Name", IsRequired = true)]
        public string Name
        {
            get { return (string)this["Name"]; }
            set { this["Name"] = value; }
        }

        /// <summary>
        /// Source URL
        /// </summary>
        [ConfigurationProperty("Pattern", IsRequired = true)]
        public string Pattern
        {
            get { return (string)this["Pattern"]; }
            set { this["Pattern"] = value; }
        }

        /// <summary>
        /// Destination URL
        /// </summary>
        [ConfigurationProperty("Replacement", IsRequired = true)]
        public string Replacement
        {
            get { return (string)this["Replacement"]; }
            set { this["Replacement"] = value; }
        }

        /// <summary>
        /// Defines whether it is a permanent redirection
        /// </summary>
        [ConfigurationProperty("Permanent", DefaultValue = false)]
        public bool Permanent
        {
            get { return (bool)this["Permanent"]; }
            set { this["Permanent"] = value; }
        }

        /// <summary>
        /// Defines whether the rule will be based on a ReqularExpression
        /// or will the mode be strictly the equivalence of the request URL
        /// </summary>
        [ConfigurationProperty("StringMode", DefaultValue = false)]
        public bool StringMode
        {
            get { return (bool)this["StringMode"]; }
            set { this["StringMode"] = value; }
        }

        public Regex Regex
        {
            get 
            {
                // Built once on first read and then reused. An invalid Pattern throws here, not
                // when configuration loads. In string mode no regex is built and null is returned.
                if (_regex == null && !this.StringMode)
                {
                    //Create a regex with a pattern and compile it to make it run faster.
                    _regex = new Regex(this.Pattern, RegexOptions.Compiled);
                }

                return _regex; 
            }
        }
    }
}
