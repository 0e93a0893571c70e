/*
 * Holds a page fragment's id, its default name and its names per domain id. A name lookup returns
 * the localized name when one exists.
 */
using System.Collections.Generic;
using System.Data;

namespace com.dranelio.oxygen.common
{
    public class PageFragment
    {
        public string DefaultName { get; set; }
        public int FragmentId { get; private set; }
        public Dictionary<int, string> LocalizedNames { get; private set; }

        public PageFragment(int id, string internalName)
        {
            FragmentId = id;
            DefaultName = internalName;
            LocalizedNames = new Dictionary<int, string>();
        }

        /// <summary>
        /// For example, with LocalizedNames {3: "accueil"}, domain 3 returns "accueil" and any
        /// other domain returns DefaultName.
        /// </summary>
        public string GetName(int domainId)
        {
            string result;
            if (LocalizedNames.TryGetValue(domainId, out result))
            {
                return result;
            }
            return DefaultName;
        }

        /// <summary>
        /// Adds one lower-cased name per technical fragment row, keyed by its DMN_ID.
        /// Dictionary.Add throws on a domain already present, so each row's domain must be new to
        /// this fragment.
        /// </summary>
        public void FillLocalizedNames(DataRowCollection technicalFragments, DataRowCollection specificFragments)
        {
            //TECHNICAL FRAGMENTS
            if (technicalFragments != null && technicalFragments.Count > 0)
            {
                foreach (DataRow row in technicalFragments)
                {
                    LocalizedNames.Add((int)row["DMN_ID"], ((string)row["FRA_LOCALIZED_NAME_CH"]).ToLower());
                }
            }
        }
    }
}
