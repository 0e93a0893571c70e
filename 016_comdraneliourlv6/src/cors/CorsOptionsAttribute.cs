/*
 * Attribute carrying an optional maximum received message size; the default of -1 is stored as
 * null, meaning no size was given.
 */
using System;


namespace com.dranelio.url.v6.cors
{
    public class CorsOptionsAttribute : Attribute
    {
        public CorsOptionsAttribute(long maxReceivedMessageSize = -1)
        {
            MaxReceivedMessageSize = maxReceivedMessageSize == -1 ? (long?)null : maxReceivedMessageSize;
        }

        public long? MaxReceivedMessageSize { get; private set; }
    }
}
