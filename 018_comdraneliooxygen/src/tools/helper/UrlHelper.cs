using System;

namespace com.dranelio.oxygen.tools.helper
{
    /// <summary>
    /// Oxygen URIs of entities: oxygen://{entity type}/{entity id}, e.g. oxygen://page/12.
    /// </summary>
    public static class UrlHelper
    {
        public const string Scheme = "oxygen";

        public static string GetUrl(IOxygenEntity entity)
        {
            return string.Format("{0}://{1}/{2}", Scheme, entity.DataType.ToString().ToLowerInvariant(), entity.Id);
        }

        /// <summary>
        /// The entity reference (type and id) named by an Oxygen URI, or null when the text is not
        /// one.
        /// </summary>
        public static IOxygenEntity GetReference(string url)
        {
            Uri uri;
            OxygenDataType type;
            int id;

            if (string.IsNullOrWhiteSpace(url)
                || !Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri)
                || !string.Equals(uri.Scheme, Scheme, StringComparison.OrdinalIgnoreCase)
                || !Enum.TryParse(uri.Host, true, out type)
                || !int.TryParse(uri.AbsolutePath.Trim('/'), out id))
            {
                return null;
            }

            return new BaseOxygenEntity(type) { Id = id };
        }
    }
}
