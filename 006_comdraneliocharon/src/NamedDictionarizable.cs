/*
 * Adds a Name to the Id. Its Fill takes the name column as an extra parameter and is an overload,
 * not an override, so it runs only when NamedDictionaryFactory calls it.
 */
using System.Collections.Generic;
using System.Data;
using com.dranelio.caching;

namespace com.dranelio.charon
{
    public class NamedDictionarizable: Dictionarizable
    {
        public string Name { get; private set; }

        public NamedDictionarizable()
        { }

        public NamedDictionarizable(NamedDictionarizable source): base(source)
        {
            Name = source.Name;
        }

        internal void Fill(string key, string nameKey, DataRow row, StyxCache cache, List<DataRowCollection> linksCollection)
        {
            base.Fill(key, row, cache, linksCollection);

            Name = (string)row[nameKey];
        }
    }
}
