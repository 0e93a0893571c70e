/*
 * Exception that holds properties whose name clashes, and sums up the distinct domains they belong
 * to in one message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// Exception thrown when a Property conflict is detected in a Domain
    /// </summary>
    [SerializableAttribute]
    public class OxygenPropertyNameConflictException : Exception
    {
        public OxygenPropertyNameConflictException(List<OxygenAdminProperty> properties)
        {
            PropertiesInConflict = properties;
        }

        /// <summary>
        /// Gets or sets Properties in conflict
        /// </summary>
        public List<OxygenAdminProperty> PropertiesInConflict { get; set; }

        public override string Message
        {
            get
            {
                StringBuilder domains = new StringBuilder();

                // Keyed by domain id, so the first name seen for an id is kept and later repeats
                // of that id are ignored.
                var domainsTable = new Hashtable();
                PropertiesInConflict.ForEach(o =>
                {
                    foreach (var d in o.Domains)
                    {
                        if (!domainsTable.ContainsKey(d.Id))
                            domainsTable.Add(d.Id, d.Name);
                    }
                });

                int i = 0;
                String resultDomain = "";
                // Builds a comma-separated list such as "A(2), B(5)" for domains 2 and 5;
                // Hashtable enumeration order is not insertion order, so the order of the domains
                // is unspecified.
                foreach (DictionaryEntry d in domainsTable)
                {
                    if (i > 0)
                    {
                        resultDomain += ", ";
                    }
                    resultDomain = string.Format("{0}{1}({2})", resultDomain, d.Value, d.Key);
                    i++;
                }

                // The name shown comes from the first property only, so the list must hold at
                // least one entry or the indexing throws.
                string propertyName = PropertiesInConflict[0].Name;
                domains.AppendFormat("\"{0}\" in domain(s) ({1})", propertyName, resultDomain);
                return "The property name come into conflict with the domain(s) : " + domains.ToString();
            }
        }
    }
}
