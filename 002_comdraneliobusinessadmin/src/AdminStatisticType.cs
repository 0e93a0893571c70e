/*
 * Describes a statistic type: its id, its original name, its translated name and a list of
 * associations, all serialized and raising PropertyChanged when they change. A new instance starts
 * with id -1 and an empty associations list. Every instance shares one static list of allowed
 * associations, which holds only participants.
 */
namespace com.dranelio.business.admin
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Runtime.Serialization;
  #region

  #endregion

  [DataContract]
  public class AdminStatisticType : BaseAdminPropertyChanged, IAdminAssociable
  {
    #region Fields

    /// <summary>
    /// Static args shared by all instances; the names must match the property names.
    /// </summary>
    private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");
    private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");
    private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");
    private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
    private int _netsportId;
    private string _originalNetsportName;
    private string _translatedNetsportName;
    private List<IBaseAdminAssociationInfo> _associations;
    #endregion Fields

    public AdminStatisticType()
    {
      _netsportId = -1;
      // 8 is only the starting capacity; the list grows past it as needed and starts with zero
      // items.
      _associations = new List<IBaseAdminAssociationInfo>(8);
    }

    [DataMember]
    public int NetsportId
    {
      get
      {
        return _netsportId;
      }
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
    public string OriginalNetsportName
    {
      get
      {
        return _originalNetsportName;
      }
      set
      {
        // String comparison is by content, so an equal name assigned again raises nothing.
        if (_originalNetsportName != value)
        {
          _originalNetsportName = value;
          RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
        }
      }
    }

    [DataMember]
    public string TranslatedNetsportName
    {
      get
      {
        return _translatedNetsportName;
      }
      set
      {
        if (_translatedNetsportName != value)
        {
          _translatedNetsportName = value;
          RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
        }
      }
    }

    /// <summary>
    /// This list is a DataMember, so unlike AdminStageProfile the associations are serialized with
    /// the object.
    /// </summary>
    [DataMember]
    public List<IBaseAdminAssociationInfo> Associations
    {
      get { return _associations; }
      set
      {
        // Only a different list instance raises a notification; adding or removing items in place
        // stays silent.
        if (_associations != value)
        {
          _associations = value;
          RaisePropertyChanged(_associationsPropertyChangedEventArgs);
        }
      }
    }

    /// <summary>
    /// A single static array with one Participant entry and its flags as given, shared by every
    /// instance.
    /// </summary>
    public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =
      new[]
        {
          new AuthorizedAssociation(AdminDataType.Participant, true, true, false)
        };

    public AuthorizedAssociation[] AuthorizedAssociations
    {
      get
      {
        // Returns the same shared array for every instance, so callers must not change its
        // elements.
        return EntityAuthorizedAssociations;
      }
    }
  }
}
