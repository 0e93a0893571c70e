/*
 * Holds one phase of a recurring event: its type, round, order, a standing flag and modified and
 * round-deleted flags, each raising PropertyChanged when it changes. Phases sort by Order through
 * both CompareTo overloads. BeginEdit snapshots the fields into EditCopy. CancelEdit writes them
 * back through the public setters and EndEdit keeps the current values; both then drop the
 * snapshot. The copy constructor builds a new phase from an existing one through the setters.
 */
namespace com.dranelio.business.admin
{
  using System;
  using System.ComponentModel;
  using System.Runtime.Serialization;
  using com.dranelio.enums;

  #region

  #endregion

  [DataContract]
  public class AdminRecurringEventPhase : BaseAdminPropertyChanged, IComparable, IComparable<AdminRecurringEventPhase>, IAdminMovableListItem
  {
    #region Constructors
    /// <summary>
    /// Static args shared by all phases; each string must equal its property name for binding to
    /// react.
    /// </summary>
    private static readonly PropertyChangedEventArgs _typePropertyChangedEventArgs = new PropertyChangedEventArgs("Type");
    private static readonly PropertyChangedEventArgs _roundPropertyChangedEventArgs = new PropertyChangedEventArgs("Round");
    private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs = new PropertyChangedEventArgs("Order");
    private static readonly PropertyChangedEventArgs _isStandingPropertyChangedEventArgs = new PropertyChangedEventArgs("IsStanding");
    private static readonly PropertyChangedEventArgs _editCopyPropertyChangedEventArgs = new PropertyChangedEventArgs("EditCopy");
    private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");
    private static readonly PropertyChangedEventArgs _isRoundDeletedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsRoundDeleted");

    #endregion Constructors

    #region Properties (7) 
    private PhaseType _type;
    [DataMember]
    public PhaseType Type
    {
      get { return _type; }
      set
      {
        if (_type != value)
        {
          _type = value;
          RaisePropertyChanged(_typePropertyChangedEventArgs);
        }
      }
    }

    private AdminRoundEntity _round;
    [DataMember]
    public AdminRoundEntity Round
    {
      get { return _round; }
      set
      {
        if (_round != value)
        {
          _round = value;
          RaisePropertyChanged(_roundPropertyChangedEventArgs);
        }
      }
    }

    private int _order;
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

    private bool _isStanding;
    [DataMember]
    public bool IsStanding
    {
      get { return _isStanding; }
      set
      {
        if (_isStanding != value)
        {
          _isStanding = value;
          RaisePropertyChanged(_isStandingPropertyChangedEventArgs);
        }
      }
    }

    /// <summary>
    /// EditCopy has no DataMember attribute, so the snapshot is never serialized; its protected
    /// setter limits who can replace it.
    /// </summary>
    private AdminRecurringEventPhase _editCopy;
    public AdminRecurringEventPhase EditCopy
    {
      get { return _editCopy; }
      protected set
      {
        if (value != _editCopy)
        {
          _editCopy = value;
          RaisePropertyChanged(_editCopyPropertyChangedEventArgs);
        }
      }
    }

    private bool _isModified;
    [DataMember]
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

    private bool _isRoundDeleted;
    [DataMember]
    public bool IsRoundDeleted
    {
      get { return _isRoundDeleted; }
      set
      {
        if (_isRoundDeleted != value)
        {
          _isRoundDeleted = value;
          RaisePropertyChanged(_isRoundDeletedPropertyChangedEventArgs);
        }
      }
    }
    #endregion Properties

    #region Methods (13) 

    /// <summary>
    /// The non-generic overload rejects null with ArgumentNullException and any other type with
    /// ArgumentException, and otherwise defers to the typed overload.
    /// </summary>
    public int CompareTo(object obj)
    {
      if (obj == null) throw new ArgumentNullException("obj");
      AdminRecurringEventPhase casted = obj as AdminRecurringEventPhase;
      if (casted != null)
      {
        return CompareTo(casted);
      }
      else
      {
        throw new ArgumentException(
            string.Format(
              "Trying to Compare an AdminRecurringEventPhase with an instance of type {0}. Which is not supported.",
              obj.GetType())
          );
      }

    }

    /// <summary>
    /// Ascending by Order: a phase with Order 2 against one with Order 5 returns a negative value.
    /// The other phase must not be null, because its Order is read without a check.
    /// </summary>
    public int CompareTo(AdminRecurringEventPhase other)
    {
      return Order.CompareTo(other.Order);
    }

    // Public Methods (9) 

    /// <summary>
    /// Begins the edit. Called when the user is about to begin an edit.
    /// </summary>
    public void BeginEdit()
    {
      // The snapshot's backing fields are written directly, so the copy raises no notifications of
      // its own. Calling BeginEdit again replaces the snapshot with the current state.
      EditCopy = new AdminRecurringEventPhase();

      EditCopy._type = Type;
      // Only the reference to the round is copied, so changes made inside that round object are
      // not undone by CancelEdit.
      EditCopy._round = Round;
      EditCopy._order = Order;
      EditCopy._isStanding = IsStanding;
      EditCopy._isModified = IsModified;
      EditCopy._isRoundDeleted = IsRoundDeleted;
    }

    /// <summary>
    /// Cancels the edit.
    /// </summary>
    public void CancelEdit()
    {
      // Without a prior BeginEdit there is nothing to restore and the call only clears EditCopy.
      if (EditCopy != null)
      {
        // Restoring through the public setters raises PropertyChanged for each value that differs
        // from the snapshot, in this order.
        Type = EditCopy._type;
        Round = EditCopy._round;
        Order = EditCopy._order;
        IsStanding = EditCopy._isStanding;
        IsModified = EditCopy._isModified;
        IsRoundDeleted = EditCopy._isRoundDeleted;
      }

      EditCopy = null;
    }

    /// <summary>
    /// Ends the edit.
    /// </summary>
    public void EndEdit()
    {
      // The edited values stay as they are; only the snapshot is discarded.
      EditCopy = null;
    }

    // Constructors (1) 

    public AdminRecurringEventPhase()
    { }

    /// <summary>
    /// The source must not be null. On a fresh instance the setters raise notifications only for
    /// values that differ from the defaults.
    /// </summary>
    public AdminRecurringEventPhase(AdminRecurringEventPhase item)
    {
      Type = item.Type;
      Round = item.Round;
      Order = item.Order;
      IsStanding = item.IsStanding;
      IsModified = item.IsModified;
    }

    #endregion Methods 
  }
}
