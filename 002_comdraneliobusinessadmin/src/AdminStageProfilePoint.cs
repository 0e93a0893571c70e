/*
 * Describes one point on a stage profile. It holds screen Coordinates, real-world RealCoordinates,
 * a type value, a venue and a name. Apart from Coordinates, every property is serialized and
 * raises a notification when it changes. It can be built empty, copied from another point, or
 * created from a Point, which sets only Coordinates.
 */
namespace com.dranelio.business.admin
{
  using System.ComponentModel;
  using System.Runtime.Serialization;
  using System.Windows;
  using com.dranelio.enums;

  #region

  #endregion

  [DataContract]
  public class AdminStageProfilePoint : BaseAdminPropertyChanged
  {
    #region Constructors
    /// <summary>
    /// Static args shared by all points; each name must match its property.
    /// </summary>
    private static readonly PropertyChangedEventArgs _realCoordinatesPropertyChangedEventArgs = new PropertyChangedEventArgs("RealCoordinates");
    private static readonly PropertyChangedEventArgs _typesPropertyChangedEventArgs = new PropertyChangedEventArgs("Types");
    private static readonly PropertyChangedEventArgs _venuePropertyChangedEventArgs = new PropertyChangedEventArgs("Venue");
    private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");

    #endregion Constructors

    #region Properties
    public AdminStageProfilePoint()
    { }

    /// <summary>
    /// The source must not be null. Venue is copied by reference, so both points share the same
    /// venue object.
    /// </summary>
    public AdminStageProfilePoint(AdminStageProfilePoint source)
    {
      Coordinates = source.Coordinates;
      RealCoordinates = source.RealCoordinates;
      Types = source.Types;
      Venue = source.Venue;
      Name = source.Name;
    }

    /// <summary>
    /// Only Coordinates is set; RealCoordinates stays at (0,0) and the other values stay null or
    /// default.
    /// </summary>
    public AdminStageProfilePoint(Point source)
    {
      Coordinates = source;
    }

    /// <summary>
    /// An auto-property with no notification and no DataMember attribute, so it is not serialized
    /// and bindings do not see changes.
    /// </summary>
    public Point Coordinates { get; set; }

    private Point _realCoordinates;
    [DataMember]
    public Point RealCoordinates
    {
      get { return _realCoordinates; }
      set
      {
        // System.Windows.Point compares X and Y by value, so assigning the same position raises
        // nothing.
        if (_realCoordinates != value)
        {
          _realCoordinates = value;
          RaisePropertyChanged(_realCoordinatesPropertyChangedEventArgs);
        }
      }
    }
    private StageProfileType _types;
    [DataMember]
    public StageProfileType Types
    {
      get { return _types; }
      set
      {
        if (_types != value)
        {
          _types = value;
          RaisePropertyChanged(_typesPropertyChangedEventArgs);
        }
      }
    }

    private IAdminLocalized _venue;
    [DataMember]
    public IAdminLocalized Venue
    {
      get { return _venue; }
      set
      {
        // Venue is an interface type, so != compares references and even an equivalent venue
        // object raises a notification.
        if (_venue != value)
        {
          _venue = value;
          RaisePropertyChanged(_venuePropertyChangedEventArgs);
        }
      }
    }

    private string _name;
    [DataMember]
    public string Name
    {
      get { return _name; }
      set
      {
        if (_name != value)
        {
          _name = value;
          RaisePropertyChanged(_namePropertyChangedEventArgs);
        }
      }
    }

    #endregion Properties
  }
}
