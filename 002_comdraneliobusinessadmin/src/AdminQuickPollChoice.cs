/*
 * Holds one answer of a quick poll: its position, its text and whether it is the correct answer,
 * all serialized as data members. Each setter stores a new value and raises PropertyChanged
 * through the base class only when the value differs, reusing one cached args instance per
 * property.
 */
namespace com.dranelio.business.admin
{
  using System.ComponentModel;
  using System.Runtime.Serialization;
  #region

  #endregion

  /// <summary>Admin Quick Poll Choice</summary>
  [DataContract]
  public class AdminQuickPollChoice : BaseAdminPropertyChanged
  {
    private int _order;
    private string _choice;
    private bool _isCorrect;

    /// <summary>
    /// These cached args are shared by all choices; each name must equal its property name or
    /// listeners will not match the notification.
    /// </summary>
    private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs =
      new PropertyChangedEventArgs("Order");
    private static readonly PropertyChangedEventArgs _choicePropertyChangedEventArgs =
      new PropertyChangedEventArgs("Choice");
    private static readonly PropertyChangedEventArgs _isCorrectPropertyChangedEventArgs =
      new PropertyChangedEventArgs("IsCorrect");

    public AdminQuickPollChoice(){}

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
    public string Choice
    {
      get { return _choice; }
      set
      {
        // C# string != compares contents, so assigning an equal but separate string raises no
        // notification.
        if (_choice != value)
        {
          _choice = value;
          RaisePropertyChanged(_choicePropertyChangedEventArgs);
        }
      }
    }

    [DataMember]
    public bool IsCorrect
    {
      get { return _isCorrect; }
      set
      {
        if (_isCorrect != value)
        {
          _isCorrect = value;
          RaisePropertyChanged(_isCorrectPropertyChangedEventArgs);
        }
      }
    }
  }
}
