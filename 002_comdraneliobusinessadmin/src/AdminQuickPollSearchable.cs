/*
 * A searchable quick-poll entity: the base receives the QuickPoll data type, the language and the
 * modification info, and this class adds a serialized Thumbnail string. Setting a different
 * thumbnail raises PropertyChanged with a cached args instance.
 */
namespace com.dranelio.business.admin
{
  using System;
  using System.ComponentModel;
  using System.Runtime.Serialization;
  using System.Runtime.Serialization.Json;

  #region

  #endregion

  /// <summary>Admin Quick Poll Entity (searchable)</summary>
  [DataContract]
  public class AdminQuickPollSearchable : AdminEntitySearchable, IAdminThumbnailable, ICloneable
  {
    private static readonly PropertyChangedEventArgs _thumbnailPropertyChangedEventArgs =
      new PropertyChangedEventArgs("Thumbnail");
    private string _thumbnail;

    #region Constructors (1) 

    public AdminQuickPollSearchable(AdminLanguage language, AdminUserDate modificationInfo)
      : base(AdminDataType.QuickPoll, language, modificationInfo)
    {
    }

    #endregion Constructors 

    #region Properties (1) 

    [DataMember]
    public string Thumbnail
    {
      get { return _thumbnail; }
      set
      {
        // String != compares contents, so writing the same text again stays silent.
        if (_thumbnail != value)
        {
          _thumbnail = value;
          RaisePropertyChanged(_thumbnailPropertyChangedEventArgs);
        }
      }
    }

    #endregion Properties 
  }
}
