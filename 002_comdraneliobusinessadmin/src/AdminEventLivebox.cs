/*
 * Defines a serializable admin event that extends a searchable base with a livebox ordering
 * number, a localized season and a modified flag. Each setter stores the value and raises change
 * notification through the base's RaisePropertyChanged, but only when the value actually differs.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
  [DataContract(Name = "AdminEventLivebox")]
  public class AdminEventLivebox : AdminEventSearchable
  {
    #region PropertyChangedEventArgs

    /// <summary>
    /// Shared static event args are reused on every raise, so no new args object is allocated per
    /// change.
    /// </summary>
    private static readonly PropertyChangedEventArgs _liveboxOrderPropertyChangedEventArgs = new PropertyChangedEventArgs("LiveboxOrder");
    private static readonly PropertyChangedEventArgs _seasonPropertyChangedEventArgs = new PropertyChangedEventArgs("Season");
    private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");

    #endregion

    #region Ctor

    public AdminEventLivebox(AdminLanguage language
      , AdminUserDate modificationInfo) : base(language, modificationInfo)
    {
      // Only constructed instances start at 10000; DataContractSerializer skips constructors, so
      // deserialized instances get the serialized value, or 0 if it is missing.
      _liveboxOrder = 10000;
    }

    #endregion

    private int _liveboxOrder;
    [DataMember(Name = "LiveboxOrder")]
    public int LiveboxOrder
    {
      get { return _liveboxOrder; }
      set
      {
        if (_liveboxOrder != value)
        {
          _liveboxOrder = value;
          RaisePropertyChanged(_liveboxOrderPropertyChangedEventArgs);
        }
      }
    }

    private IAdminLocalized _season;
    [DataMember(Name = "Season")]
    public IAdminLocalized Season
    {
      get { return _season; }
      set
      {
        // Comparison on an interface type is by reference, so assigning an equal but distinct
        // object still raises notification.
        if (_season != value)
        {
          _season = value;
          RaisePropertyChanged(_seasonPropertyChangedEventArgs);
        }
      }
    }

    /// <summary>
    /// No setter here sets this flag, so changing LiveboxOrder or Season leaves it unchanged.
    /// </summary>
    private bool _isModified;
    [DataMember(Name = "IsModified")]
    public bool IsModified
    {
      get { return _isModified; }
      set
      {
        if (_isModified != value)
        {
          _isModified = value;
          RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
        }
      }
    }
  }
}
