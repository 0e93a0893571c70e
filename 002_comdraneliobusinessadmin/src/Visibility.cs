#region Using Directives


#endregion

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Indicates the visiblity status of a family, competitions and events on the sitemap, page site and homepage.
    /// </summary>
    public enum Visibility : byte
    {
        Main = 0,
        Secondary,
        Visible,
        Hidden,
        Latest

    }
}
