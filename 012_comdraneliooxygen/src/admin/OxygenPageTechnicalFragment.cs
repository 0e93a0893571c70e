/*
 * Fragment known by a numeric id, whose localized names come from the technical-fragment rows but
 * are never reported as overrides.
 */
using System.Data;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenPageTechnicalFragment : OxygenPageFragment
    {
        [DataMember]
        public int FragmentId { get; private set; }
        
        public OxygenPageTechnicalFragment(int id)
        {
            FragmentId = id; 
        }

        public OxygenPageTechnicalFragment(int id, string internalName) : this(id)
        {
            DefaultName = internalName; 
        }
        
        /// <summary>
        /// Always null, so GetDomainsDataTable gets no override for a technical fragment even when
        /// LocalizedNames has entries; GetName still uses them.
        /// </summary>
        public override string GetOverridenName(int domainId)
        {
            return null; 
        }

        /// <summary>
        /// The id goes out as text, e.g. FragmentId 12 gives the value "12".
        /// </summary>
        public override System.Tuple<string, string> GetQueryParameterLine()
        {
            return new System.Tuple<string, string>("FRA_ID", FragmentId.ToString());
        }
        
        /// <summary>
        /// Only technical rows are read; each adds its domain id and lower-cased localized name,
        /// and a repeated domain id makes Add throw.
        /// </summary>
        public override void FillLocalizedNames(DataRowCollection technicalFragments, DataRowCollection specificFragments)
        {
            // auto-injection of domain overridden name
            if (technicalFragments != null && technicalFragments.Count > 0)
            {
                foreach (DataRow row in technicalFragments)
                {
                    LocalizedNames.Add((int)row["DMN_ID"], ((string)row["FRA_LOCALIZED_NAME_CH"]).ToLower()); 
                }
            }
        }

        /// <summary>
        /// The clone keeps id and default name and gets its own copy of the name map.
        /// </summary>
        public override OxygenPageFragment Clone()
        {
            var clone = new OxygenPageTechnicalFragment(FragmentId, DefaultName);
            foreach(var pair in LocalizedNames)
            {
                clone.LocalizedNames.Add(pair.Key, pair.Value);
            }
            return clone;
        }
    }
}
