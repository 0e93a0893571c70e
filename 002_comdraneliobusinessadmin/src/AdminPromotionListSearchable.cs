/*
 * A searchable promotion-list entity that adds one bindable link to its promotion container on top
 * of the shared searchable base. The constructor always passes the PromotionList data type to the
 * base, along with the language and modification info it receives. The setter stores a new
 * container and raises one PropertyChanged notification, but only when the value differs.
 */
namespace com.dranelio.business.admin
{
  using System.ComponentModel;
  using System.Runtime.Serialization;
  #region

  #endregion

  [DataContract]
  public class AdminPromotionListSearchable : AdminEntitySearchable
  {
    #region Fields (1) 

    /// <summary>
    /// One static args instance is shared by every object, so a notification allocates nothing; its
    /// name must match the AssociatedContainer property for bindings to pick it up.
    /// </summary>
    private static readonly PropertyChangedEventArgs

 _associatedEntityPropertyChangedEventArgs = new PropertyChangedEventArgs("AssociatedContainer");
    protected AdminPromotionContainer _associatedContainer;

    #endregion Fields 

    #region Constructors (1) 

    public AdminPromotionListSearchable(AdminLanguage language, AdminUserDate modificationInfo)
      : base(AdminDataType.PromotionList, language, modificationInfo)
    {
    }

    #endregion Constructors 

    #region Properties (1) 

    [DataMember]
    public AdminPromotionContainer AssociatedContainer
    {
      get { return _associatedContainer; }
      set
      {
        // Assigning the container that is already held raises nothing.
        if (_associatedContainer != value)
        {
          _associatedContainer = value;
          RaisePropertyChanged(_associatedEntityPropertyChangedEventArgs);
        }
      }
    }

    #endregion Properties 
  }
}
