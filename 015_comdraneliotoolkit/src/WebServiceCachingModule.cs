using System.Collections.Generic;
using System.ServiceModel;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// Caching durations of a web service's replies. An operation sets, per HTTP status code, how long
    /// Akamai and Varnish may cache its reply; the durations travel in the reply's message properties
    /// under the keys below, where <see cref="HttpCachePolicyMessageInspector"/> turns them into headers.
    /// </summary>
    public static class WebServiceCachingModule
    {
        /// <summary>
        /// Message property holding the Akamai durations (Dictionary of status code to seconds).
        /// </summary>
        public static readonly string s_AkamaiCacheDuration_Key_Str = "AkamaiCacheDuration";

        /// <summary>
        /// Message property holding the Varnish durations (Dictionary of status code to seconds).
        /// </summary>
        public static readonly string s_VarnishCacheDuration_Key_Str = "VarnishCacheDuration";

        /// <summary>
        /// Sets how long Akamai may cache the current operation's reply when it has the given status code.
        /// </summary>
        public static void SetAkamaiCacheDuration(int statusCode, int maxAgeSeconds)
        {
            SetCacheDuration(s_AkamaiCacheDuration_Key_Str, statusCode, maxAgeSeconds);
        }

        /// <summary>
        /// Sets how long Varnish may cache the current operation's reply when it has the given status code.
        /// </summary>
        public static void SetVarnishCacheDuration(int statusCode, int maxAgeSeconds)
        {
            SetCacheDuration(s_VarnishCacheDuration_Key_Str, statusCode, maxAgeSeconds);
        }

        private static void SetCacheDuration(string key, int statusCode, int maxAgeSeconds)
        {
            var properties = OperationContext.Current.OutgoingMessageProperties;
            object durations;
            if (!properties.TryGetValue(key, out durations))
            {
                durations = new Dictionary<int, int>();
                properties[key] = durations;
            }
            ((Dictionary<int, int>)durations)[statusCode] = maxAgeSeconds;
        }
    }
}
