/*
 * Holds a server with a name, an environment and the services linked to it. Fill reads the server
 * row and one linked table of service ids, taking each service from the cache and skipping ids the
 * cache lacks, so services must be loaded before servers. Equality and hashing use Id alone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using com.dranelio.caching;
using com.dranelio.enums;

namespace com.dranelio.charon
{
    public class Server : Dictionarizable
    {
        public string Name { get; private set; }
        public Environment Environment { get; private set; }

        public List<Service> Services { get; private set; }

        public Server()
        { }

        public Server(Server source)
            : base(source)
        {
            Name = source.Name;
            Environment = source.Environment;
            // Each service is copied, so the copy's list holds new Service objects.
            Services = source.Services.Select(service => new Service(service)).ToList();
        }

        internal override void Fill(string key, DataRow row, StyxCache cache, List<DataRowCollection> linksCollection)
        {
            base.Fill(key, row, cache, linksCollection);
            Name = (string)row["SVR_NAME_CH"];
            // ENV_ID is unboxed straight to the Environment enum, so the column must hold that
            // enum's underlying integer type.
            Environment = (Environment)row["ENV_ID"];

            Services = new List<Service>();
            if (linksCollection[0] != null)
            {
                Service service;
                foreach (DataRow svcRow in linksCollection[0])
                {
                    if (cache.Services.TryGetValue((int)svcRow["SVC_ID"], out service))
                    {
                        Services.Add(service);
                    }
                }
            }
        }

        public override bool Equals(object obj)
        {
            Server target = obj as Server;
            if (target == null)
            {
                return false;
            }

            return Id == target.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
