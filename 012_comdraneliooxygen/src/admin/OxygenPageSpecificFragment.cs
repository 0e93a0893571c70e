/*
 * Fragment known by its own name, whose per-domain overrides come from the specific-fragment rows.
 */
using System.Data;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenPageSpecificFragment : OxygenPageFragment
    {
        public OxygenPageSpecificFragment(string defaultName)
        {
            DefaultName = defaultName; 
        }

        /// <summary>
        /// Returns the domain's localized name or null; unlike GetName it never falls back to
        /// DefaultName.
        /// </summary>
        public override string GetOverridenName(int domainId)
        {
            string name = null;
            if (LocalizedNames.TryGetValue(domainId, out name))
            {
                return name;
            }
            return null; 
        }


        /// <summary>
        /// The pair holds a parameter key and the default name as its value.
        /// </summary>
        public override System.Tuple<string, string> GetQueryParameterLine()
        {
            return new System.Tuple<string, string>("PAG_FRAGMENT_CH", DefaultName);
        }
        
        /// <summary>
        /// Technical rows are ignored; each specific row adds its domain id with the lower-cased
        /// fragment name. Add throws on a domain id already present, including when this runs twice
        /// on the same instance.
        /// </summary>
        public override void FillLocalizedNames(DataRowCollection technicalFragments, DataRowCollection specificFragments)
        {
            // auto-injection des overridden fragments
            if (specificFragments != null && specificFragments.Count > 0)
            {
                foreach (DataRow row in specificFragments)
                {
                    LocalizedNames.Add((int)row["DMN_ID"], ((string)row["PAGE_FRAGMENT_CH"]).ToLower());
                } 
            }
        }
        
        /// <summary>
        /// Copies the name map entry by entry so the clone's dictionary is separate from this one.
        /// </summary>
        public override OxygenPageFragment Clone()
        {
            var clone = new OxygenPageSpecificFragment(DefaultName);
            foreach(var pair in LocalizedNames)
            {
                clone.LocalizedNames.Add(pair.Key, pair.Value);
            }
            return clone; 
        }
    }
}
