/*
 * Looks up admin domain records through a stored procedure and keeps them in three static,
 * process-wide caches, keyed by host name, by id, and by language plus partner code. Each cache
 * has its own ReaderWriterLockSlim. A lookup takes the upgradeable read lock, and only on a miss
 * enters the write lock, checks again, runs the query and stores the result. Lookups that find
 * nothing are not cached, so they query again on every call. The host lookup follows master links
 * through the id lookup and caches the final master domain under the requested host.
 */
using System;
using System.Collections.Generic;
using com.dranelio.business.admin;
using System.Data;
using com.dranelio.data;


namespace com.dranelio.factory.admin.utils.links
{
    #region Domain
    class Domain
    {
        /// <summary>
        /// Name of the stored procedure that BuildDomainFromQuery runs; each GetDomain overload
        /// chooses the row it gets back only through the parameters it sets.
        /// </summary>
        private const string PS_ADMIN_DOMAIN = "V6PS_ADMIN_DOMAIN";        
        public int Id { get; set; }
        public string HostName { get; set; }
        public com.dranelio.business.admin.AdminLanguage Language { get; set; }
        public com.dranelio.business.admin.AdminPartner Partner { get; set; }
        /// <summary>
        /// Id of another domain that this one defers to; it is null when the DHO_ID_MASTER column
        /// is DBNull.
        /// </summary>
        public int? MasterId { get; set; }

        /// <summary>
        /// Holds the resolved master domain for each host, which need not be the domain whose
        /// DHO_HOSTNAME_CH matched.
        /// </summary>
        private static Dictionary<string, Domain> DomainsByHost = new Dictionary<string, Domain>(32);
        private static readonly System.Threading.ReaderWriterLockSlim HostLock = new System.Threading.ReaderWriterLockSlim();
        
        private static Dictionary<int, Domain> DomainsById = new Dictionary<int, Domain>(32);
        private static readonly System.Threading.ReaderWriterLockSlim IdLock = new System.Threading.ReaderWriterLockSlim();

        private static Dictionary<DomainKey, Domain> DomainsByKey = new Dictionary<DomainKey, Domain>(32);
        private static readonly System.Threading.ReaderWriterLockSlim KeyLock = new System.Threading.ReaderWriterLockSlim();

        public static Domain GetDomain(string hostname)
        {
            Domain currentDomain = null;
            // Only one thread at a time can hold an upgradeable read lock, so concurrent calls to
            // this overload run one after another, even when the entry is already cached.
            HostLock.EnterUpgradeableReadLock();
            try
            {
                if (!DomainsByHost.TryGetValue(hostname, out currentDomain))
                {
                    HostLock.EnterWriteLock();
                    try
                    {
                        if (!DomainsByHost.TryGetValue(hostname, out currentDomain))
                        {
                            Query query = new Query();
                            query.CreateParameter("@DHO_HOSTNAME_CH", hostname);
                            currentDomain = BuildDomainFromQuery(query);
                            if (currentDomain != null)
                            {
                                // Walks the master chain. Example: domain 5 with MasterId 2, where
                                // domain 2 has no master, ends with domain 2 cached under this
                                // host name. The walk takes IdLock while HostLock is held, and
                                // that works because they are separate locks.
                                while (currentDomain != null && currentDomain.MasterId.HasValue)
                                {
                                    currentDomain = GetDomain(currentDomain.MasterId.Value);                                    
                                }
                               DomainsByHost.Add(hostname, currentDomain);
                            }
                        }
                    }
                    finally
                    {
                        HostLock.ExitWriteLock();
                    }
                }
            }
            finally
            {
                HostLock.ExitUpgradeableReadLock();
            }
            return currentDomain;
        }

        public static Domain GetDomain(int id)
        {
            Domain currentDomain = null;
            IdLock.EnterUpgradeableReadLock();
            try
            {
                if (!DomainsById.TryGetValue(id, out currentDomain))
                {
                    IdLock.EnterWriteLock();
                    try
                    {
                        if (!DomainsById.TryGetValue(id, out currentDomain))
                        {
                            Query query = new Query();
                            query.CreateParameter("@DHO_ID", id);
                            currentDomain = BuildDomainFromQuery(query);
                            if (currentDomain != null)
                            {
                                DomainsById.Add(id, currentDomain);
                            }
                        }
                    }
                    finally
                    {
                        IdLock.ExitWriteLock();
                    }
                }
            }
            finally
            {
                IdLock.ExitUpgradeableReadLock();
            }
            return currentDomain;
        }

        /// <summary>
        /// The key and the query both use the partner's Code rather than the AdminPartner instance,
        /// so partners with the same Code share one cache entry.
        /// </summary>
        public static Domain GetDomain(AdminLanguage language, AdminPartner partner)
        {
            Domain currentDomain = null;
            KeyLock.EnterUpgradeableReadLock();
            try
            {
                DomainKey key = new DomainKey(language, partner);
                if (!DomainsByKey.TryGetValue(key, out currentDomain))
                {
                    KeyLock.EnterWriteLock();
                    try
                    {
                        if (!DomainsByKey.TryGetValue(key, out currentDomain))
                        {
                            Query query = new Query();
                            query.CreateParameter("@DHO_LAN_ID", (int)language);
                            query.CreateParameter("@DHO_PARCODE_CH", partner.Code);
                            currentDomain = BuildDomainFromQuery(query);
                            if (currentDomain != null)
                            {
                                DomainsByKey.Add(key, currentDomain);
                            }
                        }
                    }
                    finally
                    {
                        KeyLock.ExitWriteLock();
                    }
                }
            }
            finally
            {
                KeyLock.ExitUpgradeableReadLock();
            }
            return currentDomain;
        }

        /// <summary>
        /// Value-equality key for DomainsByKey, made of the language and the partner code.
        /// </summary>
        class DomainKey
        {
            internal AdminLanguage Language { get; set; }
            internal string Partner { get; set; }
            internal DomainKey(AdminLanguage language,AdminPartner partner)
            {
                Language = language;
                Partner = partner.Code;                
            }
            /// <summary>
            /// XORs the language hash with the partner-code hash, so keys that are equal also hash
            /// equally, as Dictionary requires.
            /// </summary>
            public override int GetHashCode()
            {
                return Language.GetHashCode() ^ Partner.GetHashCode();
            }
            public override bool Equals(object obj)
            {
                DomainKey other = obj as DomainKey;
                return other != null && Language.Equals(other.Language) && string.Equals(Partner, other.Partner);
            }
        }


        /// <summary>
        /// Reads only the first returned row; no rows, or a null row collection, yields null. The
        /// partner is found in AdminPartners using the lower-cased partner code.
        /// </summary>
        private static Domain BuildDomainFromQuery(Query query)
        {
            DataRowCollection rows = query.GetRowsFromSP(Database.V6, PS_ADMIN_DOMAIN);
            Domain result = null;
            if (rows != null && rows.Count > 0)
            {
                result = new Domain();
                result.Id = (int)rows[0]["DHO_ID"];
                result.HostName = (string)rows[0]["DHO_HOSTNAME_CH"];
                if (rows[0]["DHO_ID_MASTER"] != DBNull.Value)
                {
                    result.MasterId = (int)rows[0]["DHO_ID_MASTER"];
                }
                result.Language = (AdminLanguage)rows[0]["DHO_LAN_ID"];
                result.Partner = AdminPublicationFactory.AdminPartners[((string)rows[0]["DHO_PARCODE_CH"]).ToLower()];
            }
            return result;
        }
    }
    #endregion
}
