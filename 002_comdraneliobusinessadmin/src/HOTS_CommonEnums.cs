/*
 * Collects enumerations shared across the admin layer: association modes, topics, link and
 * live-comment kinds, lock states, page priorities, user profiles, rights, data providers, entity
 * data types and video encoding values. Most members carry explicit, non-contiguous numbers, so
 * each value is fixed by its assignment rather than its position. Reordering those declarations
 * changes no number. Underlying types vary from byte to int, which bounds the numbers each
 * enumeration can take; three enumerations are bit flags meant to be combined.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

#endregion

namespace com.dranelio.business.admin
{
    #region Miscellaneous enumerations

    /// <summary>
    /// Specifies how controls will react when an entity is selected (template or association).
    /// </summary>
    public enum AssocationModificationMode
    : byte
    {
        /// <summary>
        /// Values run 0 to 13 with no gaps, and an unassigned field defaults to FullControl.
        /// </summary>
        FullControl = 0,
        CreationOnly = 1,
        ReadOnly = 2,
        OnlyUnassociate = 3,
        LinkWhenDifferentValue = 4,
        UpdateTo = 5,
        Record = 6,
        Owner = 7,
        MultiValued = 8,
        FitToAssociationAuthorization = 9,
        FitToTeamEventLocation = 10,
        Append = 11,
        Replace = 12,
        Manual = 13
    }

    public enum AdminDefaultTopic
    : int
    {
        /// <summary>
        /// Declaration order does not follow the numbers, e.g. Video (9) is listed after Slideshow
        /// (706); code must rely on the values, not the order.
        /// </summary>
        News = 5,
        Flashes = 100,
        FlashesHighlight = 732,
        QuickPoll = 160,
        Slideshow = 706,
        Video = 9,
        Animation = 766
    }

    public enum AdminLinkType
    : byte
    {
        /// <summary>
        /// Shares the names Video, Match, Story and Slideshow with AdminDataType but not the
        /// numbers: AdminLinkType.Video is 2 while AdminDataType.Video is 27, so converting between
        /// the two must go by name, not by cast.
        /// </summary>
        External = 0,
        Internal = 1,
        Video = 2,
        Match = 3,
        Story = 4,
        Slideshow = 5,
        Ply_Channel = 6
    }

    public enum AdminLiveCommentElementType
    : byte
    {
        /// <summary>
        /// The type returned by IAdminLiveCommentElement.Type; values run 0 to 3 and default to
        /// Entity.
        /// </summary>
        Entity = 0,
        Link = 1,
        Tweet = 2,
        ExternalEmbed = 3
    }

    public enum AdminLiveCoverageStatus
    : int
    {
        /// <summary>
        /// NOTSET sits at -1, so a default value is BOUCLE (0), not NOTSET.
        /// </summary>
        NOTSET = -1,
        BOUCLE = 0,
        LECTURE = 1,
        ARRET = 2
    }

    public enum AdminLiveIconCategory
    : byte
    {
        General = 0,
        Actions = 1,
        Teams = 2,
        Flags = 3,
        Weather = 4,
        Disciplines = 5,
        Jerseys = 6,
        Results = 7
    }

    public enum AdminLockType
    : byte
    {
        /// <summary>
        /// NotLocked is 0, so a lock type that was never assigned reads as not locked.
        /// </summary>
        NotLocked = 0,
        LockedByUser = 1,
        LockedByAdmin = 2,
        LockedByProcess = 3,
        LockedByProvider = 4
    }

    public enum AdminPagePriority
    : int
    {
        /// <summary>
        /// Values run 1 to 19 out of declaration order, with 5 to 10 unnamed and no member for 0,
        /// so a default field holds an unnamed value.
        /// </summary>
        AudioVideo = 11,
        AudioVideoSport = 12,
        Schedule = 14,
        Home = 1,
        Family = 2,
        Sport = 3,
        Event = 4,
        Slideshow = 13,
        RecurringEvent = 15,
        Competition = 16,
        MAIN_STORY_MULTIPLE_SPORTS = 17,
        CMS = 18,
        Minor = 19
    }

    public enum AdminPublicationPartnerCategory
    : int
    {
        /// <summary>
        /// All is -1 and Main is 0, so an unassigned field means Main, not All.
        /// </summary>
        All = -1,
        Main = 0,
        Player = 1
    }

    public enum AdminUserProfile
    : int
    {
        /// <summary>
        /// Numbers are neither ordered nor contiguous, e.g. Administrator 5 and ReadOnly 100;
        /// comparing profiles with &lt; or &gt; compares these numbers only. No member is 0, so an
        /// unassigned field is unnamed, not Unknown.
        /// </summary>
        Unknown = -1,
        Administrator = 5,
        ChiefEditor = 4,
        Editor = 3,
        MultimediaEditor = 2,
        NewMedia = 10,
        ReadOnly = 100,
        Consumer = 101,
        PartnerEditor = 102,
        TvEditor = 103,
        VideoEditor = 104,
        PlayerManager = 200,
        PlayerEditor = 201
    }

    public enum CountryType
    : byte
    {
        World = 0,
        Country = 1,
        Continent = 2
    }

    public enum EventAction
    : int
    {
        STOP = 0,
        START = 1,
        COMMUTE = 2
    }

    public enum LiveCommentInfoType
    : int
    {
        /// <summary>
        /// Only 0 and 2 are named; a value of 1 has no member.
        /// </summary>
        None = 0,
        Twitter = 2
    }

    public enum LiveCommentsType
    : int
    {
        Single = 0,
        Multiplex = 1
    }

    public enum LiventoSportEnum
    : int
    {
        /// <summary>
        /// Values are explicit ids, not ordinals; WEC at 25112 fits int but would overflow a byte
        /// or short.
        /// </summary>
        Tennis = 57,
        FootBall = 22,
        MotorSports = 39,
        Cycling = 18,
        WEC = 25112,
        AlpineSkiing = 48,
        SkiJumping = 50,
        NordicCombined = 40,
        CrossCountrySkiing = 51,
        Biathlon = 9
    }

    public enum MobileAlertType
    : int
    {
        /// <summary>
        /// DescriptionAttribute supplies display text for BreakingNews and Editorial only; None has
        /// none, so code that reads the attribute finds nothing for it.
        /// </summary>
        None = 0,
        [Description("Breaking News")]
        BreakingNews = 1,
        [Description("Sport/Event")]
        Editorial = 2
    }

    public enum PlyProductType
    : int
    {
        LiveStream = 0,
        VODPremium = 1,
        CATCHUP = 2,
        Highlight = 3
    }

    [Flags]
    public enum ProfileAction
    : short
    {
        /// <summary>
        /// Each member is a single bit, so rights combine with |: Create | Update | Delete is 2 + 4
        /// + 8 = 14, and HasFlag(Update) on 14 is true. None is 0, so HasFlag(None) is true for
        /// every value; with a short backing, bits up to 16384 remain for new members.
        /// </summary>
        None = 0,
        ReadOnly = 1,
        Create = 2,
        Update = 4,
        Delete = 8,
        Publish = 16,
        Lock = 32,
        Unlock = 64,
        Execute = 128
    }

    public enum PublicationPriorityModificationType
    : int
    {
        Added = 0,
        Modified = 1,
        Removed = 2
    }

    public enum SVC_Services
    : int
    {
        DRANELIO = 0,
        WTCC = 1
    }

    public enum TemplateFilterType
    : int
    {
        evt = 0,
        rev = 1,
        spo = 2,
        lan = 3,
        top = 4,
        pvd = 5,
        wag = 6
    }

    public enum TtlStoryTemplateType
    : byte
    {
        Title = 0,
        Teaser = 1
    }
    #endregion

    #region Admin Data Providers

    /// <summary>
    /// Identifies an original data file provider.
    /// </summary>
    public enum AdminDataProvider
    : byte
    {
        /// <summary>
        /// Backed by byte, so every value must stay within 0 to 255; None is 0, and gaps such as 4
        /// to 23 mean a cast from an arbitrary byte can give an unnamed provider.
        /// </summary>
        None = 0,
        Dranelio = 1,
        Infostrada = 2,
        DranelioTV = 3,
        Opta = 24,
        OVP = 39,
        OptaCricket = 42,
        Yandex = 43,
        Taiga = 47,
        Iguazu = 100,
        Wat = 101,
        Solstice = 102,
        FFT = 103,
        NTB = 104,
        FIS = 105,
        IOC = 107,
        Bwin = 109,
        Winamax = 110,
        EuroponLive = 111,
        Rugbyxml = 112,
        Wwe = 113,
        Matanz = 114
    }

    #endregion

    #region Entity Data Types and Codes

    /// <summary>
    /// Represents the data types handled by the Admin.
    /// </summary>

    public enum AdminDataType
    : short
    {
        /// <summary>
        /// All is -1 and Sport is 0, so an unassigned field reads as Sport. Ids below 1103 have
        /// gaps, e.g. Agency 9 to Competition 12 skips 10 and 11; all values stay well inside the
        /// short range.
        /// </summary>
        All = -1,
        Sport = 0,
        Player = 1,
        Team = 2,
        Event = 3,
        Match = 4,
        Venue = 5,
        Round = 6,
        Group = 7,
        Country = 8,
        Agency = 9,
        Competition = 12,
        Gender = 13,
        Vehicle = 14,
        Story = 16,
        Discipline = 19,
        Video = 27,
        Picture = 29,
        Topic = 34,
        Family = 43,
        Season = 44,
        Slideshow = 51,
        Label = 53,
        User = 56,
        VodGroup = 57,
        LiveCoverageGroup = 58,
        RecurringEvent = 60,
        Standing = 61,
        City = 62,
        List = 66,
        Ply_Family = 70,
        Ply_Product = 71,
        Ply_Stream = 72,
        Ply_VideoPremiumGroup = 73,
        Ply_Offer = 74,
        Ply_Country = 75,
        Menu = 76,
        Profile = 77,
        QuickPoll = 78,
        Ply_PrdGroup = 79,
        LiveIcon = 80,
        DataProvider = 81,
        Animation = 82,
        Channel = 83,
        PromotionList = 84,
        Ply_CableOperator = 85,
        Ply_BroadcastingTemplate = 86,
        Ply_PrdGroupChild = 87,
        Ply_Channel = 88,
        Tag = 89,
        Classification = 90,
        AliasUrl = 1086,
        Page = 1095,
        // Association types with no TypeNu id: numbered from 1103, after the last TypeNu id.
        Calendar = 1103,
        Activity = 1104,
        PICTIT = 1105,
        PICLCL = 1106,
        PICGRP = 1107,
        ETWNPIC = 1108,
        MAPPIC = 1109,
        eMedia = 1110,
        eMyDranelio = 1111,
        eProduct = 1112,
        eLiveCommentStatus = 1113,
        AdHoc = 1114,
        LanguageObject = 1115,
        LiveEvent = 1116,
        Results = 1117,
        NewsBrief = 1118,
        FilmGallery = 1119,
        Fluent = 1120,
        StandardFolder = 1121,
        PredefinedFolder = 1122,
        Timestamp = 1123,
        Editorial = 1124,
        Nationality = 1125,
        PlayerBroadcastingTarget = 1126,
        PlayerAccessControl = 1127,
        PlayerBroadcastingType = 1128,
        PlayerEncodingProfile = 1129,
        HashDevice = 1130,
        MediaGroup = 1131,
        POSProgram = 1132,
        GenericInfo = 1133,
        MobileWapProgram = 1134,
        Language = 1135,
        Practice = 1136,
        ReportTemplate = 1137,
        File = 1138,
        Location = 1139,
        Promotion = 1140,
        AdContainerTemplate = 1141,
        AdContainer = 1142,
        Organization = 1143,
        Application = 1144,
        Pool = 1145,
        Playlist = 1146,
        ContentGroup = 1147,
        Competitor = 1148,
        Participant = 1149,
        Live = 1150,
        Phase = 1151,
        Category = 1152,
        Area = 1153,
        Race = 1154,
        ArticleType = 1155,
        Embedded = 1156,
        Dossier = 1157,
        Scene = 1158,
        Region = 1159,
        InformationScene = 1160,
        VodGroupType = 1161,
        NextEvent = 1162,
        EventVersion = 1163,
        FormatVersion = 1164,
        Publication = 1165,
        Route = 1166,
        Method = 1167,
        AdminDranelioEvent = 1168,
        AdminTemplate = 1169,
        AdvStoryInt = 1170,
        Andro4allBlinkNotification = 1171,
        Author = 1172,
        Bracket = 1173,
        Document = 1174,
        DrawPosition = 1175,
        Editor = 1176,
        IosNotification = 1177,
        Miscellaneous = 1178,
        Path = 1179,
        RankingCategory = 1180,
        Slot = 1181,
        SportStreamPlayerCableOperators = 1182,
        StandingType = 1183,
        Story_Free = 1184,
        AdminCitation = 1185,
        Infostrada = 1186,
        Urlset = 1187,
        Site = 1188,
        SiteHome = 1189,
        PlayerTableStat = 1190,
        Partner = 1191,
        /// <summary>
        /// Link closes the run begun at Calendar: 1103 to 1192 are contiguous, 90 members in all.
        /// </summary>
        Link = 1192,
    }
    #endregion

    #region Video

    /// <summary>
    /// Video Encoding Request bit coded values
    /// </summary>
    [Flags]

    public enum VideoEncodingRequest
    : int
    {
        /// <summary>
        /// Each member is a distinct power of two from 1 to 32768, so request and progress bits
        /// share one int: EncodeMP4 | HD720 is 1 + 16384 = 16385. NotSet is 0 and means no bit set.
        /// </summary>
        NotSet = 0,
        EncodeMP4 = 1,
        EncodeLowRes = 2,
        EncodeMXF = 4,
        EncodeBAM = 8,
        InProgressInternal = 16,
        InProgressBAM = 32,
        FinishedInternal = 64,
        FinishedBAM = 128,
        COMPRESSED_IPHONE = 256,
        COMPRESSED_FLASH_VIDEO = 512,
        COMPRESSED_FLASH_AUDIO = 1024,
        COMPRESSION_NOT_NECESSARY = 2048,
        TEST_HTTP_ACCESS = 4096,
        HD1080 = 8192,
        HD720 = 16384,
        SD2 = 32768
    }

 
    /// <summary>
    /// Video Encoding Type
    /// </summary>

    public enum VideoEncodingType
    : byte
    {
        Other = 0,
        QtRef = 1,
        Avid = 2,
        Mediaflow = 3,
        InstantReplay = 4,
        IP = 5,
        Stratus = 6,
        interactive = 7,
        MasterH264RTMP = 8,
    }


    public enum VideoFormat
    : int
    {
        /// <summary>
        /// Explicit ids 77, 78, 92 and 93; no member is 0.
        /// </summary>
        HDS_FREE = 77,
        HLS_FREE = 78,
        MXF = 92,
        BAM_VIDEO_PLAYER = 93
    }

    /// <summary>
    /// Video Encoding Stauts
    /// </summary>

    public enum VideoStatus
    : byte
    {
        /// <summary>
        /// No explicit values, so members number 0 to 6 by position: CompressionAsked is 0 and New
        /// is 6, and inserting a member renumbers every one after it.
        /// </summary>
        CompressionAsked,
        CompressionAskedIAV,
        CompressionInProgress,
        CompressionError,
        CompressionFinished,
        Emergency,
        New,
    }

    /// <summary>
    /// Video Type : Live or Video On Demand
    /// </summary>

    public enum VideoType
    : int
    {
        VideoOnDemand = 0,
        /// <summary>
        /// Takes 1 implicitly, one more than VideoOnDemand.
        /// </summary>
        Live
    }

    /// <summary>
    /// Live Video Source Type
    /// </summary>
    
    public enum LiveVideoSourceType : byte
    {
        WindowsMediaEncoder = 0,
        /// <summary>
        /// Takes 1 implicitly, one more than WindowsMediaEncoder.
        /// </summary>
        File,
    }

    public enum LiveType
    : int
    {
        [Description("Live Video Premium")]
        LiveVideoPremium = 0,
        [Description("Live Video")]
        LiveVideo = 1
    }

    public enum LogoOverlay
    : short
    {
        /// <summary>
        /// DescriptionAttribute is set on the first five members only; LogoUp through EE have none.
        /// </summary>
        [Description("None")]
        None = 0,
        [Description("Dranelio Top Left")]
        EURO_LEFT = 1,
        [Description("Dranelio Top Right")]
        EURO_RIGHT = 2,
        [Description("Dranelio Bottom Left")]
        EURO_LEFT_BOTTOM = 3,
        [Description("Dranelio Bottom Right")]
        EURO_RIGHT_BOTTOM = 4,
        LogoUp = 5,
        LogoDown = 6,
        LogoDownDark = 7,
        ET = 8,
        EE = 9
    }
 
    #endregion
}
