/*
 * Maps a MimeType to its HTTP content-type text.
 */
namespace com.dranelio.oxygen.common
{
    public static class Helper
    {
        public static string MimeTypeToString(MimeType mt)
        {
            // Any value not listed, including Html, React and Graphql, falls back to "text/html".
            string outputMimeType = "text/html";
            switch (mt)
            {
                case MimeType.Rss:
                    outputMimeType = "application/rss+xml";
                    break;
                case MimeType.Xml:
                    outputMimeType = "text/xml";
                    break;
                case MimeType.Json:
                    outputMimeType = "application/json";
                    break;
            }
            return outputMimeType;
        }
    }
}
