namespace com.dranelio.process.admin
{
    /// <summary>
    /// Process of the statistic types and of the match and event statistics. The statistics are
    /// written through AdminFactoryHelper.AdminStatisticF; no caller asks this process for more
    /// than its singleton (AdminProcessHelper.AdminStatisticP).
    /// </summary>
    public class AdminStatisticProcess
    {
    }
}
