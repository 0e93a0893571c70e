/*
 * Describes one picture in a slideshow: the owning slideshow id, a picture thumbnail, a display
 * order, a description and an IsNew flag, all serialized with change notification. A fresh item
 * starts with SlideshowId -1 and IsNew true. Items compare by Order, so a sorted list follows the
 * display order.
 */
namespace com.dranelio.business.admin
{
  using System;
  using System.ComponentModel;
  using System.Runtime.Serialization;
  #region

  #endregion

  /// <summary>
  /// An admin slideshow item.
  /// </summary>
  [DataContract]
  public class AdminSlideshowItem : BaseAdminPropertyChanged, IComparable<AdminSlideshowItem>
  {
    #region Constructors(1)

    public AdminSlideshowItem()
    {
    }

    #endregion Constructors

    #region Fields(5)

    /// <summary>
    /// Static args shared by all items; each name must match its property.
    /// </summary>
    private static readonly PropertyChangedEventArgs _slideshowIdPropertyChangedEventArgs =
      new PropertyChangedEventArgs("SlideshowId");

    private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs =
      new PropertyChangedEventArgs("Picture");

    private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs =
      new PropertyChangedEventArgs("Order");

    private static readonly PropertyChangedEventArgs _descriptionPropertyChangedEventArgs =
      new PropertyChangedEventArgs("Description");

    private static readonly PropertyChangedEventArgs _isNewPropertyChangedEventArgs =
      new PropertyChangedEventArgs("IsNew");

    private AdminPictureThumbnail _picture;
    private string _description;
    private int _order;

    /// <summary>
    /// -1 until a slideshow id is assigned.
    /// </summary>
    private int _slideshowId = -1;
    /// <summary>
    /// A newly built item reports IsNew as true until a caller sets it to false.
    /// </summary>
    private bool _isNew = true;
    #endregion Fields

    #region Properties(6)

    [DataMember]
    public int SlideshowId
    {
      get { return _slideshowId; }
      set
      {
        if (_slideshowId != value)
        {
          _slideshowId = value;
          RaisePropertyChanged(_slideshowIdPropertyChangedEventArgs);
        }
      }
    }

    [DataMember]
    public AdminPictureThumbnail Picture
    {
      get { return _picture; }
      set
      {
        // Picture is a class, so this compares by the type's equality, which is reference equality
        // unless the type defines its own.
        if (_picture != value)
        {
          _picture = value;
          RaisePropertyChanged(_picturePropertyChangedEventArgs);
        }
      }
    }

    [DataMember]
    public int Order
    {
      get { return _order; }
      set
      {
        if (_order != value)
        {
          _order = value;
          RaisePropertyChanged(_orderPropertyChangedEventArgs);
        }
      }
    }

    [DataMember]
    public string Description
    {
      get { return _description; }
      set
      {
        if (_description != value)
        {
          _description = value;
          RaisePropertyChanged(_descriptionPropertyChangedEventArgs);
        }
      }
    }

    [DataMember]
    public bool IsNew
    {
      get { return _isNew; }
      set
      {
        if (_isNew != value)
        {
          _isNew = value;
          RaisePropertyChanged(_isNewPropertyChangedEventArgs);
        }
      }
    }
    #endregion Properties





    #region Methods(1)

    /// <summary>
    /// Ascending by Order: Order 1 against Order 3 returns a negative value. List&lt;T&gt;.Sort
    /// uses this comparison, and since that sort is not stable, items with equal Order may end up
    /// in either order. The other item must not be null.
    /// </summary>
    public int CompareTo(AdminSlideshowItem other)
    {
      return Order.CompareTo(other.Order);
    }

    #endregion Methods
  }
}
