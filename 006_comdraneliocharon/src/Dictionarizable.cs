/*
 * Base for cached items identified by an integer Id: the factory creates each item with the
 * parameterless constructor, then calls Fill, which reads Id from the key column through
 * Convert.ToInt32, so any numeric column type works.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.caching;

namespace com.dranelio.charon
{
    public abstract class Dictionarizable
    {
        public int Id { get; private set; }

        public Dictionarizable()
        { }

        public Dictionarizable(int id)
        {
            Id = id;
        }

        public Dictionarizable(Dictionarizable source)
        {
            Id = source.Id;
        }

        internal virtual void Fill(string key, DataRow row, StyxCache cache, List<DataRowCollection> linksCollection)
        {
            Id = Convert.ToInt32(row[key]);
        }
    }
}
