/*
 * Loads one kind of cached item from a stored procedure into a dictionary keyed by Id. Get runs
 * SP_GET; the first result table holds the items and each further table holds linked rows, wrapped
 * in SortedDataRowCollection. BuildDictionary creates one item per main row, gathers one row
 * collection per linked table matched on KEY, in table order, and hands them to FillItem, which
 * subclasses can override.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public abstract class DictionaryFactory<T>
        where T: Dictionarizable, new()
    {
        protected abstract string SP_GET { get; }
        protected abstract string KEY { get; }

        internal Dictionary<int, T> Get(StyxCache cache)
        {
            Query query = new Query();
            var ds = query.GetDataSetFromSP(Database.Styx, SP_GET);

            // A missing data set, no tables or an empty first table gives an empty dictionary
            // rather than null.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                var tableCount = ds.Tables.Count;
                var links = new List<SortedDataRowCollection<int>>(tableCount - 1);
                for (int i = 1; i < tableCount; i++)
                {
                    var sortedDataRows = new SortedDataRowCollection<int>(ds.Tables[i].Rows);
                    links.Add(sortedDataRows);
                }
                return BuildDictionary(ds.Tables[0], cache, links);
            }
            return new Dictionary<int, T>();
        }

        private Dictionary<int, T> BuildDictionary(DataTable table, StyxCache cache, List<SortedDataRowCollection<int>> links)
        {
            Dictionary<int, T> dictionary = new Dictionary<int, T>(table.Rows.Count);
            if (dictionary != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    T item = new T();
                    List<DataRowCollection> dataRowCollections = new List<DataRowCollection>(links.Count);
                    foreach (var rowCollection in links)
                    {
                        dataRowCollections.Add(rowCollection.GetRows(row, KEY));
                    }
                    FillItem(item, row, cache, dataRowCollections);
                    // Dictionary.Add throws on a duplicate Id, so SP_GET must return each key
                    // once.
                    dictionary.Add(item.Id, item);
                }
            }

            return dictionary;
        }

        protected virtual void FillItem(T item, DataRow row, StyxCache cache, List<DataRowCollection> dataRowCollections)
        {
            item.Fill(KEY, row, cache, dataRowCollections);
        }
    }
}
