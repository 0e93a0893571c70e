/*
 * Caches every page fragment, keyed by fragment id, in one dictionary loaded from the Oxygen
 * database through the PS_TECHNICAL_FRAGMENTS stored procedure. The single instance is created
 * lazily with double-checked locking and passes its loader to the CacheManager base.
 * GetPageFragment reads the cached dictionary through the base's Item and resolves a fragment id
 * and domain id to a name.
 */
using System.Collections.Generic;
using System.Data;
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.oxygen.common
{
    public class PageFragmentCacheManager : CacheManager<Dictionary<int, PageFragment>>
    {
        private static PageFragmentCacheManager _instance;
        private static readonly object _lock = new object();

        private const string PS_TECHNICAL_FRAGMENTS = "PS_TECHNICAL_FRAGMENTS";

        public static PageFragmentCacheManager Instance
        {
            get
            {
                // The outer check avoids taking the lock once the instance exists. The inner check
                // stops two threads that both saw null from each building one.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if(_instance == null)
                            _instance = new PageFragmentCacheManager();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain the manager.
        /// </summary>
        PageFragmentCacheManager() : base(getAllPageFragments)
        {
        }

        /// <summary>
        /// Returns null when nothing is cached or the fragment id is unknown. A known fragment
        /// falls back to its default name for a domain without a localized one.
        /// </summary>
        public string GetPageFragment(int fragmentId, int oxygenDomainId)
        {
            string result = null;
            if (Item != null)
            {
                PageFragment pageFragment = null;
                if (Item.TryGetValue(fragmentId, out pageFragment))
                {
                    result = pageFragment.GetName(oxygenDomainId);                    
                }
            }
            return result;
        }
        
        static Dictionary<int, PageFragment> getAllPageFragments()
        {
            Dictionary<int, PageFragment> pageFragments = new Dictionary<int, PageFragment>();
            // Expects the first result table to list fragments (FRA_ID, FRA_INTERNAL_NAME_CH) and
            // the second to list their localized names per domain (FRA_ID, DMN_ID,
            // FRA_LOCALIZED_NAME_CH).
            DataSet dataSet = new Query().GetDataSetFromSP(Database.Oxygen, PS_TECHNICAL_FRAGMENTS);
            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                //retrieve necessary informations for the cache
                foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                {
                    int pageFragmentId = (int)dataRow["FRA_ID"];
                    PageFragment pageFragment = new PageFragment(pageFragmentId, (string)dataRow["FRA_INTERNAL_NAME_CH"]);
                    // Add throws on a repeated FRA_ID, so the procedure must return each fragment
                    // once.
                    pageFragments.Add(pageFragmentId, pageFragment);
                }

                // Retrieve localized names
                foreach (DataRow dataRow in dataSet.Tables[1].Rows)
                {
                    int pageFragmentId = (int)dataRow["FRA_ID"];
                    PageFragment pageFragment = null;
                    // Localized rows for fragments absent from the first table are skipped. These
                    // names keep their case, unlike the names added by
                    // PageFragment.FillLocalizedNames, which are lower-cased.
                    if (pageFragments.TryGetValue(pageFragmentId, out pageFragment))
                    {
                        pageFragment.LocalizedNames.Add((int)dataRow["DMN_ID"], (string)dataRow["FRA_LOCALIZED_NAME_CH"]);
                    }
                }
            }
            return pageFragments;
        }
    }
}
