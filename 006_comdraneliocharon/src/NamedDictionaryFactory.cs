/*
 * Factory for named items: it adds the name column NAME_KEY and overrides FillItem to call the
 * five-argument Fill, so each item's Name is read along with its Id.
 */
using System.Collections.Generic;
using System.Data;
using com.dranelio.caching;

namespace com.dranelio.charon
{
    public abstract class NamedDictionaryFactory<T>:
        DictionaryFactory<T>
        where T : NamedDictionarizable, new()
    {
        protected abstract string NAME_KEY { get; }

        protected override void FillItem(T item, DataRow row, StyxCache cache, List<DataRowCollection> dataRowCollections)
        {
            item.Fill(KEY, NAME_KEY, row, cache, dataRowCollections);
        }
    }
}
