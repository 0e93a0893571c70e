/*
 * A listable quick-poll entity that only fixes its data type to QuickPoll on the shared listable
 * base.
 */
namespace com.dranelio.business.admin
{
  #region

  #endregion

  /// <summary>Admin Quick Poll Entity (Listable)</summary>
  public class AdminQuickPollListable : AdminEntityListable
  {
    #region Constructors (1) 

    public AdminQuickPollListable()
      : base(AdminDataType.QuickPoll)
    {
      
    }

    #endregion Constructors 
  }
}
