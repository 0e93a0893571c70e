/*
 * Two plain enumerations classify standings by category and by template, with explicit integer
 * values.
 */
#region Using directives

using com.dranelio.business.admin;

#endregion

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Categorizes the standings.
    /// </summary>
    public enum StandingCategory
    {
        General = 0,
        Home = 1,
        Away = 2,
        BestAttack = 3,
        BestDefense = 4,
        Points = 5,
        Mountain = 6,
        Youth = 7,
        Earnings = 8,
        TeamLive = 9,
        Sprint = 10,
        Combination = 11,
        Combativity = 12
    }

    /// <summary>
    /// Represents the template of the standing.
    /// </summary>
    public enum StandingTemplate
    {
        /// <summary>
        /// Starts at 1 and skips 4, so neither 0 nor 4 is a named template and an unassigned field
        /// holds an unnamed value.
        /// </summary>
        Points = 1,
        Time = 2,
        Championship = 3,
        Medals = 5
    }
}
