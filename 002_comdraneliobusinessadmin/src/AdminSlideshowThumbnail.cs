/*
 * A slideshow thumbnail entity that adds no members and only passes the Slideshow data type to the
 * shared thumbnail base.
 */
namespace com.dranelio.business.admin
{
  using System.Runtime.Serialization;
  #region

  #endregion
  /// <summary>
  /// Entity for listable information retrieval
  /// </summary>
  [DataContract]
  public class AdminSlideshowThumbnail : AdminEntityThumbnail
  {
    #region Constructors(1)

    public AdminSlideshowThumbnail()
      : base(AdminDataType.Slideshow)
    {
    }

    #endregion Constructors
  }
}
