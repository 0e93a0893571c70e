/*
 * Checks that a CacheManager subclass takes its reload delay from the dranelio.cache section,
 * keyed by the subclass's full type name. The section exists only in a separate application domain
 * built with its own configuration file. Probe runs in that domain and reports how many times each
 * cache loaded its value.
 */
using System;
using System.IO;
using System.Threading;
using com.dranelio.caching;
using Xunit;

namespace Enterprise.Tests.Part005
{
    public class CacheDelayConfigTests
    {
        public class ZeroDelayCache : CacheManager<string>
        {
            /// <summary>
            /// The loader passed to the base constructor increments this counter on every load.
            /// Static fields belong to one application domain, so the counter reflects only the
            /// loads inside the probe's domain.
            /// </summary>
            public static int Loads;
            public ZeroDelayCache() : base(() => "v" + (++Loads)) { }
        }

        public class UnlistedCache : CacheManager<string>
        {
            public static int Loads;
            public UnlistedCache() : base(() => "v" + (++Loads)) { }
        }

        /// <summary>Runs in an application domain whose configuration file holds the dranelio.cache section.</summary>
        public class Probe : MarshalByRefObject
        {
            public int[] LoadsAfterTwoReads()
            {
                var zero = new ZeroDelayCache();
                var unlisted = new UnlistedCache();
                // The first read of each cache loads once, so both counters are now 1.
                string a = zero.Item + unlisted.Item;
                // The pause lets the zero delay of ZeroDelayCache pass, while UnlistedCache is
                // still inside its longer default delay.
                Thread.Sleep(50);
                // On the second read ZeroDelayCache loads again (counter 2) and UnlistedCache
                // returns its stored value (counter stays 1).
                a += zero.Item + unlisted.Item;
                return new[] { ZeroDelayCache.Loads, UnlistedCache.Loads };
            }
        }

        [Fact]
        public void DelayIsReadFromTheCacheSectionUnderTheTypeName()
        {
            string file = Path.Combine(Path.GetTempPath(), "p005-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(file,
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"dranelio.cache\" type=\"System.Configuration.NameValueSectionHandler, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\"/>" +
                "</configSections><dranelio.cache>" +
                "<add key=\"" + typeof(ZeroDelayCache).FullName + "\" value=\"00:00:00\"/>" +
                "</dranelio.cache></configuration>");
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = file
            };
            // Configuration is read per application domain, so a new domain is how this test gets
            // its own section without touching the runner's configuration.
            AppDomain domain = AppDomain.CreateDomain("p005-config", null, setup);
            try
            {
                // Probe derives from MarshalByRefObject, so this is a proxy and LoadsAfterTwoReads
                // runs inside the new domain.
                var probe = (Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName);
                // Zero delay from the section: reloaded on every read; unlisted type: 60 s default.
                Assert.Equal(new[] { 2, 1 }, probe.LoadsAfterTwoReads());
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(file);
            }
        }
    }
}
