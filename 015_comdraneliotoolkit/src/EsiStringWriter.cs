/*
 * A StringWriter whose ToString output has every xmlns attribute removed from ESI elements before
 * the text is returned. The buffer itself keeps the original text, so the stripping is repeated on
 * each ToString call. An optional encoding passed to the constructors only changes what the
 * Encoding property reports.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// StringWriter removing namespace attributes from ESI nodes. Akamai XML Parser doesn't support them.
    /// </summary>
    public class EsiStringWriter : StringWriter
    {
        private const string ESI_NODE = "<esi:";
        private const string NS_ATT = "xmlns";
        private const string NODE_END = "/>";

        /// <summary>
        /// Null unless a constructor taking an Encoding set it; the Encoding property then falls
        /// back to the base value.
        /// </summary>
        private Encoding _encoding;

        public EsiStringWriter()
            : base()
        {
        }

        public EsiStringWriter(IFormatProvider formatProvider)
            : base(formatProvider)
        {
        }

        public EsiStringWriter(StringBuilder sb)
            : base(sb)
        {
        }

        public EsiStringWriter(StringBuilder sb, IFormatProvider formatProvider)
            : base(sb, formatProvider)
        {
        }

        public EsiStringWriter(Encoding encoding)
            : this(new StringBuilder(), System.Globalization.CultureInfo.CurrentCulture, encoding)
        { }

        public EsiStringWriter(IFormatProvider formatProvider, Encoding encoding)
            : this(new StringBuilder(), formatProvider, encoding)
        { }

        public EsiStringWriter(StringBuilder sb, Encoding encoding)
            : this(sb, System.Globalization.CultureInfo.CurrentCulture, encoding)
        { }

        public EsiStringWriter(StringBuilder sb, IFormatProvider formatProvider, Encoding encoding)
            : base(sb, formatProvider)
        {
            _encoding = encoding;
        }

        public override Encoding Encoding
        {
            get
            {
                return _encoding == null ? base.Encoding : _encoding;
            }
        }

        public override string ToString()
        {
            string value = base.ToString();

            ValidateForAkamaiParser(ref value);

            return value;
        }

        /// <summary>
        /// For each "&lt;esi:" element, removes every xmlns attribute, from its name through its
        /// closing quote, that lies before the element's "/&gt;". For example, &lt;esi:include
        /// xmlns:esi="u" src="a"/&gt; becomes &lt;esi:include  src="a"/&gt;.
        /// </summary>
        private void ValidateForAkamaiParser(ref string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                int index = value.IndexOf(ESI_NODE);

                while (index >= 0)
                {
                    int indexClose = value.IndexOf(NODE_END, index);

                    // A missing "/>" makes the search run to the end of the string.
                    if (indexClose == -1)
                        indexClose = (value.Length - 1);

                    // Limiting the count to indexClose - index keeps the search inside this
                    // element, so xmlns attributes on other elements stay in place.
                    int indexNs = value.IndexOf(NS_ATT, index, indexClose - index);

                    while (indexNs > 0)
                    {
                        int i = value.IndexOf("=\"", indexNs);
                        int n = value.IndexOf('"', i + 2);

                        value = value.Remove(indexNs, (n + 1) - indexNs);

                        // Moving indexClose back by the removed length keeps it pointing at the
                        // same "/>" in the shortened string.
                        indexClose -= (n + 1) - indexNs;

                        indexNs = value.IndexOf(NS_ATT, index, (indexClose + 1) - index);
                    }

                    // Resuming from this element's end finds the next ESI element, and the loop
                    // ends when none remains.
                    index = value.IndexOf(ESI_NODE, indexClose);
                }
            }
        }
    }
}
