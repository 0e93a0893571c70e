namespace com.dranelio.business.admin
{
  /// <summary>
  /// A lightweight data transfer object representing an admin match statistic.
  /// </summary>
  public class AdminMatchStatistic
  {
    #region Constructors (1) 

    /// <summary>
    /// Initializes a new instance of the <see cref="AdminMatchStatistic"/> class.
    /// </summary>
    /// <param name="statTypeId">The stat type id.</param>
    /// <param name="pointsCh">The points in chars.</param>
    /// <param name="pointsNu">the points in number.</param>
    /// <param name="externalActionId">The action id.</param>
    /// <param name="period">The period.</param>
    public AdminMatchStatistic(int statTypeId, string pointsCh, int pointsNu, int externalActionId, int? period)
    {
      // This DTO does no validation: a null pointsCh and any period value, including null, are
      // stored as given.
      this.StatTypeId = statTypeId;
      this.PointsCh = pointsCh;
      this.PointsNu = pointsNu;
      this.ExternalActionId = externalActionId;
      // A null period leaves the statistic unattached to any period.
      this.Period = period;
    }

    #endregion Constructors 

    #region Properties (5) 

    /// <summary>
    /// Gets or sets the action id.
    /// </summary>
    /// <value>The action id.</value>
    public int ExternalActionId { get; set; }

    /// <summary>
    /// Gets or sets the points in chars.
    /// </summary>
    /// <value>The points ch.</value>
    public string PointsCh { get; set; }

    /// <summary>
    /// Gets or sets the points in number.
    /// </summary>
    /// <value>The points nu.</value>
    public int PointsNu { get; set; }

    /// <summary>
    /// Gets or sets the period.
    /// </summary>
    /// <value>The period.</value>
    public int? Period { get; set; }

    /// <summary>
    /// Gets or sets the stat type id.
    /// </summary>
    /// <value>The stat type id.</value>
    public int StatTypeId { get; set; }

    #endregion Properties 
  }
}
