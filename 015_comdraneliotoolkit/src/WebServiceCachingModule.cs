namespace com.dranelio.toolkit
{
    /// <summary>
    /// Caching durations of a web service's replies, per HTTP status code, for Akamai and Varnish; the
    /// durations travel in the reply's message properties under the keys below, where
    /// <see cref="HttpCachePolicyMessageInspector"/> turns them into headers.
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
    }
}
