/*
 * Builds a context redirection from its row and one linked table of context entities, then
 * registers it on a cached host; the copy constructor copies the host and each entity rather than
 * sharing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using com.dranelio.caching;
using com.dranelio.enums;

namespace com.dranelio.charon
{
    public class ContextRedirection : Dictionarizable
    {
        public string Page { get; private set; }
        public Host Host { get; private set; }
        public List<Entity> Context { get; private set; }
        public int Order { get; private set; }

        public ContextRedirection()
        { }
        
        public ContextRedirection(ContextRedirection source): base(source)
        {
            Page = source.Page;
            Host = new Host(source.Host);
            Context = source.Context.Select(entity => new Entity(entity)).ToList();
            Order = source.Order;
        }

        internal override void Fill(string key, DataRow row, StyxCache cache, List<DataRowCollection> linksCollection)
        {
            base.Fill(key, row, cache, linksCollection);
            if (row["CRD_PAGE_CH"] != DBNull.Value)
            {
                Page = (string)row["CRD_PAGE_CH"];
            }
            // Hosts must already be in the cache; this host is found by CRD_DOM_ID, while the
            // registration below uses DOM_ID.
            Host = cache.Hosts[(int)row["CRD_DOM_ID"]];

            Context = new List<Entity>();
            if (linksCollection[0] != null)
            {
                foreach (DataRow cxrRow in linksCollection[0])
                {
                    Context.Add(new Entity((int)cxrRow["NETSPORT_ID"], (TypeNu)cxrRow["TYPE_NU"], (bool)cxrRow["CRE_MATCHES_BL"]));
                }
            }
            // A result set without the order column gives Order 0.
            Order = row.Table.Columns.Contains("CRD_ORDER_NU") ? (int)row["CRD_ORDER_NU"] : 0;

            // Host.Fill resets this list, so hosts must be filled before redirections or this
            // addition is lost; Host.SortContextRedirections orders the list afterwards.
            cache.Hosts[(int)row["DOM_ID"]].ContextRedirections.Add(this);
        }
    }
}
