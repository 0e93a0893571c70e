/*
 * Looks up a per-type cache delay in the dranelio.cache configuration section, keyed by the
 * caller's full type name, and writes it into the caller's field by reference. If the section or
 * the entry is missing, the field keeps its default and a warning logs that value.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using com.dranelio.logging;

namespace com.dranelio.caching
{
    /// <summary>
    /// Internal cache Tools class.
    /// </summary>
    internal static class CacheTools
    {
        internal static void GetDelayFromConfig(string TypeName, ref TimeSpan CacheDelay)
        {
            var configSection = ConfigurationManager.GetSection(SectionNode) as NameValueCollection;
            if (configSection != null)
            {
                string delayString = configSection[TypeName];
                if (delayString != null)
                {
                    // The literal Infinite becomes TimeSpan.MaxValue, which IsDirty treats as
                    // never expiring. Any other text goes to TryParse, which sets the delay to
                    // TimeSpan.Zero when it does not parse.
                    if (delayString.Equals("Infinite"))
                        CacheDelay = TimeSpan.MaxValue;
                    else
                        TimeSpan.TryParse(delayString, out CacheDelay);
                }
                else
                {
                    Log.Warn(string.Format(CultureInfo.InvariantCulture, "Unable to find cache delay setting ({0}) in configuration file.\r\nCache delay is currently set to: {1}", TypeName, CacheDelay));
                }
            }
            else
            {
                Log.Warn(string.Format(CultureInfo.InvariantCulture, "Unable to find {0} node in configuration file.\r\n{1} cache delay is currently set to: {2}", SectionNode, TypeName, CacheDelay));
            }
        }

        private static readonly string SectionNode = "dranelio.cache";
    }
}
