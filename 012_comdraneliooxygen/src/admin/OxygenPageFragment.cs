/*
 * Abstract page fragment with a default name and per-domain localized names keyed by domain id.
 * Subclasses fill those names from database rows, give a query parameter pair, report overrides
 * and clone themselves.
 */
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public abstract class OxygenPageFragment
    {
        [DataMember]
        public string DefaultName { get; set; }

        [DataMember]
        public Dictionary<int, string> LocalizedNames { get; private set; }

        public OxygenPageFragment()
        {
            LocalizedNames = new Dictionary<int, string>(); 
        }

        public abstract string GetOverridenName(int domainId);

        /// <summary>
        /// Returns the localized name for the domain if there is one, else DefaultName; e.g. with
        /// {3: "home"}, domain 3 gives "home" and domain 5 gives the default.
        /// </summary>
        public string GetName(int domainId)
        {
            string res;
            if(LocalizedNames.TryGetValue(domainId, out res))
            {
                return res; 
            }
            return DefaultName; 
        }

        public abstract System.Tuple<string, string> GetQueryParameterLine(); 

        public abstract void FillLocalizedNames(DataRowCollection technicalFragments, DataRowCollection specificFragments);

        public abstract OxygenPageFragment Clone(); 

    }
}
