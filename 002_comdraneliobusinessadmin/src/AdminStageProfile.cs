/*
 * Describes a stage profile: an image URL, a raw creation file, a crop rectangle, the stage
 * length, the starting altitude, an ordered list of profile points and a list of associations. The
 * parameterless constructor sets the id to -1; both constructors start an empty associations list,
 * while Points stays null until it is assigned. BeginEdit, CancelEdit and EndEdit implement
 * IEditableObject with a private snapshot. Every profile shares one static list of allowed
 * associations, which holds only rounds.
 */
namespace com.dranelio.business.admin
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Runtime.Serialization;
  using System.Windows;

  #region

  #endregion

  [DataContract]
  public class AdminStageProfile : BaseAdminPropertyChanged, IEditableObject, IAdminAssociable
  {

    #region Fields
    /// <summary>
    /// Static args shared by all profiles; the names must match the property names.
    /// </summary>
    private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");
    private static readonly PropertyChangedEventArgs _imageUrlPropertyChangedEventArgs = new PropertyChangedEventArgs("ImageUrl");
    private static readonly PropertyChangedEventArgs _creationFilePropertyChangedEventArgs = new PropertyChangedEventArgs("CreationFile");
    private static readonly PropertyChangedEventArgs _cropPropertyChangedEventArgs = new PropertyChangedEventArgs("Crop");
    private static readonly PropertyChangedEventArgs _lengthPropertyChangedEventArgs = new PropertyChangedEventArgs("Length");
    private static readonly PropertyChangedEventArgs _altitudePropertyChangedEventArgs = new PropertyChangedEventArgs("Altitude");
    private static readonly PropertyChangedEventArgs _pointsPropertyChangedEventArgs = new PropertyChangedEventArgs("Points");
    private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
    
    private int _netsportId;
    private string _imageUrl;
    private byte[] _creationFile;
    /// <summary>
    /// System.Drawing.Rectangle is a struct with value equality, so the Crop setter raises a
    /// notification only when the position or size really changes.
    /// </summary>
    private Rectangle _crop;
    private double _length;
    private int _altitude;

    /// <summary>
    /// Points is never initialised here, so readers must handle null.
    /// </summary>
    private List<AdminStageProfilePoint> _points;
    private List<IBaseAdminAssociationInfo> _associations;
    #endregion Fields

    #region Constructors(2)

    public AdminStageProfile()
    {
      // -1 marks a profile that has no id yet.
      _netsportId = -1;
      _associations = new List<IBaseAdminAssociationInfo>();
    }

    public AdminStageProfile(int netsportId)
    {
      _netsportId = netsportId;
      _associations = new List<IBaseAdminAssociationInfo>();
    }
    #endregion Constructors

    #region Properties(9)

    /// <summary>
    /// IsNew is not a DataMember and raises no notification, so it is lost when the object is
    /// serialized.
    /// </summary>
    public bool IsNew{get;set;}

    [DataMember]
    public int NetsportId
    {
      get { return _netsportId; }
      set
      {
        if (_netsportId != value)
        {
          _netsportId = value;
          RaisePropertyChanged(_netsportIdPropertyChangedEventArgs);
        }
      }
    }

    [DataMember]
    public string ImageUrl
    {
      get { return _imageUrl; }
      set
      {
        if (_imageUrl != value)
        {
          _imageUrl = value;
          RaisePropertyChanged(_imageUrlPropertyChangedEventArgs);
        }
      }
    }

    [DataMember]
    public byte[] CreationFile
    {
      get { return _creationFile; }
      set
      {
        // Arrays compare by reference: changing bytes inside the same array raises nothing, while
        // a new array holding the same bytes does raise a notification.
        if (_creationFile != value)
        {
          _creationFile = value;
          RaisePropertyChanged(_creationFilePropertyChangedEventArgs);
        }
      }
    }

    [DataMember]
    public Rectangle Crop
    {
      get { return _crop; }
      set
      {
        if (_crop != value)
        {
          _crop = value;
          RaisePropertyChanged(_cropPropertyChangedEventArgs);
        }
      }
    }

    /// <summary>The length of the complete stage.</summary>
    [DataMember]
    public double Length
    {
      get { return _length; }
      set
      {
        // With doubles, NaN != NaN is true, so assigning NaN raises a notification every time.
        if (_length != value)
        {
          _length = value;
          RaisePropertyChanged(_lengthPropertyChangedEventArgs);
        }
      }
    }

    /// <summary>The altitude of the start of stage.</summary>
    [DataMember]
    public int Altitude
    {
      get { return _altitude; }
      set
      {
        if (_altitude != value)
        {
          _altitude = value;
          RaisePropertyChanged(_altitudePropertyChangedEventArgs);
        }
      }
    }

    [DataMember]
    public List<AdminStageProfilePoint> Points
    {
      get { return _points; }
      set
      {
        // Only replacing the list raises a notification; adding or removing points in place does
        // not.
        if (_points != value)
        {
          _points = value;
          RaisePropertyChanged(_pointsPropertyChangedEventArgs);
        }
      }
    }

    /// <summary>
    /// For example, a profile with id 42 returns "DataType: StageProfile NetsportId: 42".
    /// </summary>
    public override string ToString()
    {
      return "DataType: StageProfile NetsportId: " + _netsportId;
    }

    /// <summary>
    /// Associations has no DataMember attribute, so it is not serialized with the profile.
    /// </summary>
    public List<IBaseAdminAssociationInfo> Associations
    {
      get { return _associations; }
      set
      {
        if (_associations != value)
        {
          _associations = value;
          RaisePropertyChanged(_associationsPropertyChangedEventArgs);
        }
      }
    }

    /// <summary>
    /// A single static array shared by all profiles, with one entry for Round and its three flags
    /// as given.
    /// </summary>
    public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new[]
                                                                                {
                                                                                  //Rounds
                                                                                 new AuthorizedAssociation(AdminDataType.Round, false, true, false)
                                                                                };

    /// <summary>
    /// Every instance returns the same static array, so changing one of its elements would affect
    /// all profiles.
    /// </summary>
    public AuthorizedAssociation[] AuthorizedAssociations
    {
      get { return EntityAuthorizedAssociations; }
    }

    AdminStageProfile EditCopy;

    public void BeginEdit()
    {
      // BeginEdit snapshots the id, image URL, crop, length, altitude and the Points reference.
      // CreationFile, IsNew and Associations are not captured, so CancelEdit leaves them
      // unchanged.
      EditCopy = new AdminStageProfile();
      EditCopy._netsportId = NetsportId;
      EditCopy._imageUrl = ImageUrl;
      EditCopy._crop = Crop;
      EditCopy._length = Length;
      EditCopy._altitude = Altitude;
      // The Points list is shared with the snapshot, so points added or removed during an edit
      // remain after CancelEdit; only a replaced list is restored.
      EditCopy._points = Points;
    }

    public void CancelEdit()
    {
      if (EditCopy != null)
      {
        // Restoring through the setters raises PropertyChanged for each value that differs from
        // the snapshot.
        NetsportId = EditCopy._netsportId;
        ImageUrl = EditCopy._imageUrl;
        Crop = EditCopy._crop;
        Length = EditCopy._length;
        Altitude = EditCopy._altitude;
        Points = EditCopy._points;
      }

      // Cleared even when there was no snapshot, so a later CancelEdit does nothing.
      EditCopy = null;
    }

    public void EndEdit()
    {
      // Edits are kept; only the snapshot is dropped.
      EditCopy = null;
    }
    #endregion Properties
  }
}
