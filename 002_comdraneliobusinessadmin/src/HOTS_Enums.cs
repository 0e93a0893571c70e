/*
 * Enumerations for match type and status, player sex and position, team type, player-side
 * languages and channels, each with explicit integer values.
 */
#region Using directives

using System;
using System.Windows;

#endregion

namespace com.dranelio.business.admin
{
    #region Enumerations used in HOTS_ADMINv2
    /// <summary>
    /// Enumerate the Match Type
    /// </summary>
    public enum MatchType : int
    {
        /// <summary>
        /// Starts at 1, so an unassigned field holds 0, which has no member.
        /// </summary>
        Player = 1,
        Team = 2
    }

    /// <summary>
    /// Enumerate Player sex
    /// </summary>
    public enum PlayerSex : int
    {
        Male = 0,
        Female = 1
    }

    /// <summary>
    /// Match status
    /// </summary>
    public enum MatchStatus
    : int
    {
        /// <summary>
        /// Listed out of numeric order and with no member for 0; the numbers, not the order,
        /// identify each status.
        /// </summary>
        Started = 18,
        Finished = 15,
        Suspended = 11,
        Abandoned = 12,
        Postponed = 13,
        Cancelled = 20,
        Replayed = 19,
    }

    /// <summary>
    /// Player positions
    /// </summary>
    public enum PlayerPosition
    : int
    {
        /// <summary>
        /// None is 0 and the default; 5 has no member, and later values jump, e.g. Attack 4 to
        /// Manager 6.
        /// </summary>
        None = 0,
        Goalkeeper = 1,
        Defence = 2,
        Midfield = 3,
        Attack = 4,

        Manager = 6,
        Chairman = 19,
        FullBack = 22,
        Wing = 23,
        Centre = 24,
        FlyHalf = 25,
        ScrumHalf = 27,
        Prop = 29,
        Lock = 30,
        Hooker = 33,
        SecondRow = 35,
        PointGuard = 47,
        ShootingGuard = 48,
        SmallForward = 79, 
        PowerForward = 81,
        Center = 82,
    }

    /// <summary>
    /// Team type
    /// </summary>
    public enum TeamType
    : int
    {
        Club = 1,
        National = 2,
        AllStars = 3
    }

    public enum PlayerLanguages
    : int
    {
        /// <summary>
        /// Numbers do not line up with AdminLanguage. Casting AdminLanguage.English (0) gives
        /// INTER, and AdminLanguage.British (2) gives ENGLISH, although German is 1 in both, so a
        /// plain cast can change the language.
        /// </summary>
        NOTSET = -1,
        INTER = 0,
        GERMAN = 1,
        ENGLISH = 2,
        FRENCH = 3,
        ITALIAN = 4,
        DUTCH = 5,
        SPANISH = 6,
        SWEDISH = 7,
        PORTUGESE = 8,
        TURKISH = 9,
        GREEK = 10,
        DANISH = 11,
        FINNISH = 12,
        NORWEGIAN = 13,
        POLISH = 14,
        RUSSIAN = 15,
        ROMANIAN = 16,
        HUNGARIAN = 17,
        CZECH = 18,
        BULGARIA = 19,
        HEBREW = 20,
        CANTONESE = 21,
        MANDARIN = 22,
        SERBIAN = 23,
        HKENGLISH = 300,
        COCOONINTER = 1000
    }

    public enum PlyChannels
    : int
    {
        /// <summary>
        /// NOTSET is -1, so an unassigned field holds the member with value 0.
        /// </summary>
        NOTSET = -1,
        DRANELIOINTERNATIONAL = 0,
        DRANELIOGERMANY = 1,
        BRITISHDRANELIO = 2,
        DRANELIOFRANCE = 3,
        DRANELIOITALY = 4,
        DRANELIONORDIC = 7,
        DRANELIO2 = 200,
        DRANELIO2GERMANY = 201,
        BRITISHDRANELIO2 = 202,
        DRANELIO2FRANCE = 203,
        DRANELIO2ITALY = 204,
        DRANELIO2ROMHUN = 210,
        DRANELIO2NORTHEAST = 250,
        DRANELIOWORLD = 300,
        DRANELIOPACIFIC = 302,
        BRITISHDRANELIOHD = 402,
        DRANELIOAFRICA = 500
    }
    #endregion
}
