using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace com.dranelio.toolkit.wpf.controls.generic
{
    /// <summary>
    /// Filter of a list view's items by a text: Parse reads the text, FilterCallback says whether an
    /// item stays (a subclass matches the fields of its items with Matches).
    /// </summary>
    public abstract class GridViewCustomFilter
    {
        /// <summary>The text last parsed.</summary>
        protected string _filterText;

        /// <summary>The distinct words of the text.</summary>
        protected List<string> _filterTextCollection;

        public virtual void Parse(string text)
        {
            _filterText = text;
            _filterTextCollection = StringUtil.Tokenize(text, false);
        }

        /// <summary>
        /// True when the text holds every word of the filter, whatever the case; false for a null
        /// text or before any Parse.
        /// </summary>
        public bool Matches(string text)
        {
            if (_filterTextCollection == null || text == null)
                return false;

            string lowered = text.ToLower(CultureInfo.CurrentCulture);
            return _filterTextCollection.All(word => lowered.Contains(word.ToLower(CultureInfo.CurrentCulture)));
        }

        /// <summary>Whether the item stays in the view.</summary>
        public abstract bool FilterCallback(object item);
    }
}
