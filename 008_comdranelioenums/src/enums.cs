using System;
using System.Collections.Generic;

namespace com.dranelio.enums {
    public enum Actions
    {
        /// <summary>
        /// Negative values are adjustments kept apart from the positive action codes. Do not reuse
        /// them for real match events.
        /// </summary>
        AdjustmentMinutes = -4,
        AdjustmentTitulaires = -3,
        AdjustmentJoues = -2,
        PenaltyGoal = 7,
        SubstitutionIn = 8,
        OwnGoal = 9,
        Goal = 10,
        CartonJaune = 11,
        CartonRouge = 12,
        MatchStatus = 13,
        SubstitutionOut = 14,
        EssaiPenalite = 15,
        Essai = 16,
        /// <summary>
        /// These codes are shared across sports, so the same value can mean something different
        /// depending on the sport of the match.
        /// </summary>
        Transformation = 18, //Applies in rugby and also now in Football
        Drop = 19,
        EssaiCollectif = 21,
        Penalite = 22,
        TempSubstitutionIn = 25,
        TempSubstitutionOut = 26,
        Start1stHalf = 37,
        End1stHalf = 38,
        Start2ndHalf = 39,
        End2ndHalf = 40,
        Start1stProlong = 41,
        End1stProlong = 42,
        Start2ndProlong = 43,
        End2ndProlong = 44,
        StartPenaltiesPhase = 75, //Applies in basketball
        Scoring1stQuarter = 76, //Applies in basketball
        Scoring2ndQuarter = 77, //Applies in basketball
        Scoring3rdQuarter = 78, //Applies in basketball
        Scoring4thQuarter = 79, //Applies in basketball
        ScoringOT1 = 80, //Applies in basketball
        ScoringOT2 = 81, //Applies in basketball
        ScoringOT3 = 82, //Applies in basketball
        ScoringOT4 = 83, //Applies in basketball
        WideShot = 91,
        ShotOnTarget = 92,
    }

    [Flags]
    public enum AdditionalLinkCategory
    {
        /// <summary>
        /// Zero means no category. Test it with equality, because HasFlag(None) is always true.
        /// </summary>
        None,
        Official = 1 << 0,
        Following = 1 << 1,
    }

    /// <summary>
    /// Brand IDs are the same as BRANDID in database, If you want to add new one, do it in DB first, skipping base version number.
    /// </summary>
    public enum Brand
    {
        /// <summary>
        /// NotSet is -1 so that it cannot clash with a real brand id, which starts at 0.
        /// </summary>
        NotSet = -1,
        Dranelio = 0,
        Rugbyrama = 1,
        LeBuzz = 2,
        ChasingHistory = 3,
        Livescore = 4,
        Setanta = 5,
        FantasyCycling = 6,
        BundesligaManager = 7,
    }

    [Flags]
    public enum ContentSubtype : long
    {
        /// <summary>
        /// For a [Flags] enum, -1 has every bit set. HasFlag on a NotSet value therefore reports
        /// every flag as present, so check for NotSet by equality before testing flags.
        /// </summary>
        NotSet = -1,
        None = 0,
        // legacy page content
        Page_LEGACY = 1 << 0,
        // WEIGHTED flags
        // the content is vod-enabled
        Vod = 1 << 1,
        // the content is linked to an Event Traffic Sheet (football only depending on competition)
        Ets = 1 << 2,
        // the zone is served by the ETS CDN
        ETSCDN = 1 << 3,
        // the content is linked to a videoshop
        Videoshop = 1 << 4,
        // the content is made with components crafted by the CRM team (BCC)
        Crm = 1 << 5,
        // the content is made with components crafted by other teams (lay-out team or skin team)
        Layout = 1 << 6,
        // the content is made of images rather than html or flash files
        Image = 1 << 7,
        // the hp content uses static zone
        StaticZones = 1 << 8,
        // the hp content uses dynamic zone
        DynamicZones = 1 << 9,
        //For dash
        Smooth = 1 << 10,
        //For dash
        Dash = 1 << 11,
        //For dash
        Hls = 1 << 12,
        //For Catchup billboard base clip
        Catchup = 1 << 13,
        //The format of the video is optimized for Instant Replay
        InstantReplay = 1 << 14,
        //Content with the twilight tag is not shown to suscribers
        Twilight = 1 << 15,
        //story with zephyr content template (all tabs available)
        Zephyr = 1 << 16,
        //story with itaipu content template
        Itaipu = 1 << 17,
	//Content with the tracking enabled
	Tracking = 1 << 18,
	/// <summary>
	/// Although the enum is long, these shifts are done on int. A future value of 1 &lt;&lt; 31
	/// would be negative, and a shift of 32 or more wraps. Use 1L for higher bits.
	/// </summary>
	Adria = 1 << 19,
	// the zone is served by the api
	Api = 1 << 20,
    }

    public enum ContentType
    {
        NotSet = -1,
        News = 1,
        Video = 2,
        Tv = 3,
        Player = 4,
        Mobile = 5,
        Livento = 6,
        LiveEventsManager = 7,
        Supervision = 8,
        External = 9,
        Taiga = 10,
        SingleDestination = 11,
        TVResults = 12,
        Photo = 13,
    }

    public enum DomainFamily
    {
        /// <summary>
        /// None is 0 here, while several other enums use -1 for "not set". A default-initialised
        /// field will therefore read as None.
        /// </summary>
        None = 0,

        Uk = 1,
        Com = 2,
        Es = 3,
        Espanol = 4,
        Asia = 5,
        Australia = 6,
        Rugbyrama = 7,
    }

    public enum DropletType
    {
        NotSet = -1,
        Website = 1,
        Application = 2,
        Media = 3,
        Webservice = 4,
        Live = 5,
        WebDomain = 6,
        ContentProvider = 7,
    }

    public enum EmbedType
    {
        None        = 0,
        Facebook    = 1,
        YouTube     = 2,
        Dailymotion = 3,
        Vimeo       = 4,
        YahooScreen = 5,
        Wat         = 6,
        Vine        = 7,
        Instagram   = 8,
        Flickr      = 9,
        Pinterest   = 10,
        NHLVideos   = 11,
        GooglePlus  = 12,
        Spotify     = 13,
        SoundCloud  = 14,
        Infogram    = 15,
        Getty       = 16,
        Twitter     = 17,
        Qzzr        = 18,
        PlayBuzz    = 19,
        NinetyMin   = 20,
        Twitch      = 21,
        VideoGenetic = 22,
        FranceTV    = 23,
        Juxtapose   = 24,
        GoogleMaps  = 25,
        Sporcle     = 26,
        Brightcove  = 27,
        Pippa       = 28,
        Vk          = 29,
        Rambler     = 30,
        Ina         = 31,
        Acast       = 32,
        Program     = 33,
        MediaVitrina = 34,
    }

    public enum Environment
    {
        NotSet = -1,
        Production = 1,
        Preproduction = 2,
        Staging = 3,
        Development = 4,
    }

    public enum FFTPlayersPositions
    {
        NobodyAtNet = 0,
        Player1AtNet = 2,
        Player2AtNet = 3,
        BothPlayersAtNet = 4,
    }

    public enum FFTPointDescription
    {
        None = 0,
        GamePoint = 2,
        SetPoint = 3,
        MatchPoint = 4,
    }

    public enum FFTPointType
    {
        Winner = 1,
        UnforcedError = 2,
        ForcedError = 3,
        PointPenalty = 4,
    }

    public enum FFTShotDetail
    {
        None = 0,
        Return = 2,
        Passing = 3,
        Volley = 4,
        Smash = 5,
        DropShot = 8,
    }

    public enum FFTShotType
    {
        Forehand = 1,
        Backhand = 2,
        Ace = 3,
        ServiceWinner = 4,
        DoubleFault = 5,
        Other = 6,
    }

    /// <summary>
    /// Only the single letters are defined. Their numeric values, 0 to 3, are what gets stored.
    /// </summary>
    public enum FFTSrvDir
    {
        W = 0,
        B = 1,
        C = 2,
        N = 3,
    }

    public enum FFTSrvFrom
    {
        DeuceSide = 1,
        AdvantageSide = 2,
    }

    public enum FFTSrvNum
    {
        /// <summary>
        /// Zero stands for a double fault rather than a serve number, so 1 and 2 match the serve
        /// count directly.
        /// </summary>
        DoubleFault = 0,
        FirstServe = 1,
        SecondServe = 2,
    }

    public enum FFTStatLevel
    {
        NoStats = 0,
        Level1Stats = 1,
        Level2Stats = 2,
        CompleteStats = 3,
    }

    [Flags]
    public enum HighlightType
    {
        /// <summary>
        /// Each member takes one bit, up to bit 26. A document can carry several highlight types at
        /// once, and the int range allows bits up to 30 before the value goes negative.
        /// </summary>
        None = 0,
        /// <summary>
        /// Documents linked to a content with type Scoop
        /// </summary>
        Scoop = 1 << 0,
        LiveVideo = 1 << 1,
        Video = 1 << 2,
        Live = 1 << 3,
        /// <summary>
        /// Documents linked to a content with type Audio
        /// </summary>
        Audio = 1 << 4,
        Blog = 1 << 5,
        Forum = 1 << 6,
        LivePlayer = 1 << 7,
        Betting = 1 << 8,
        Multiplex = 1 << 9,
        Chat = 1<<10,
        EmbeddedVideo = 1 << 11,
        EmbeddedAudio = 1 << 12,
        Bonus = 1 << 13,
        PlayButton = 1 << 14,
        Infographic = 1 << 15,
        Slideshow = 1 << 16,
        QuickPoll = 1 << 17,
        Tweet = 1 << 18,
        GIF = 1 << 19,
        Agency = 1 << 20,
        Sponsored = 1 << 21,
        Statistics = 1 << 22,
        Multicam = 1 << 23,
        InstantReplay = 1 << 24,
        Embed = 1 << 25,
        /// <summary>
        /// Stories edited as a Dranelio event
        /// </summary>
        DranelioEvent = 1 << 26,
    }

    public enum ISGPictureFormat
    {
        Small = 0,
        Medium = 1,
        Large = 2,
        XLarge = 3,
    }

    public enum ISGPictureType : byte
    {
        Default = 0,
        TeamShirtHome = 1,
        TeamShirtAway = 4,
        NationalTeamShirt = 5,
        Helmet = 6,
        Car = 7,
        Circuit = 8,
        Flag = 9,
    }

    /// <summary>
    /// This flags should be used when adding new usage type for link or picture, when adding usage type for story or video should use another importance type.
    /// </summary>
    [Flags]
    public enum Importance
    {
        /// <summary>
        /// These values are a separate flag set from the long bit values produced by
        /// TypeNuHelper.GetImportance, so do not mix the two in one mask.
        /// </summary>
        None = 0,
        /// <summary>
        /// Importance flag used when content is filled automaticly using autolink.
        /// </summary>
        Autolink = 1 << 0,
        /// <summary>
        /// Importance flag used when document is manualy added by editor.
        /// </summary>
        EditorialPersonalisation = 1 << 1,
        /// <summary>
        /// Importance flag used when preference is used to fill the FI.
        /// </summary>
        Personalisation = 1 << 2,
        /// <summary>
        /// Importance flag used when fixing GSA results.
        /// </summary>
        Gsa = 1 << 3,
        /// <summary>
        /// Importance flag used when content is filled using "sportPage" service.
        /// </summary>
        SportPage = 1 << 4,
        // Entity importances (team, recurring event, player), stored in the entities' IMPORTANCE_NU columns.
        JT = 1 << 5,
        Back = 1 << 6,
        Image = 1 << 7,
        Cover = 1 << 8,
        UseForSeo = 1 << 9,
        NewOnly = 1 << 10,
        Breaking = 1 << 11,
        Essential = 1 << 12,
        HIGHLIGHTED = 1 << 13,
        IS_ATYPICAL_IN_LANGUAGE = 1 << 14,
        IS_INTERESTING_IN_LANGUAGE = 1 << 15,
        IS_KEYWORD_IN_LANGUAGE = 1 << 16,
    }

    public enum IsgCoverageType
    {
        /// <summary>
        /// GetIsgCoverageType returns None for a null input and Unknown for 0. The numbers here are
        /// not the raw coverage levels.
        /// </summary>
        None = -1,
        Unknown = 0,
        NotLive = 1,
        Live = 2,
        LiveWithStats = 3,
        LiveWithGoalScorersAndRedCards = 4,
    }

    public enum Language
    {
        /// <summary>
        /// The language is not set.
        /// </summary>
        NotSet = -1,
        /// <summary>
        /// The language is English.
        /// </summary>
        English = 0,
        /// <summary>
        /// The language is German.
        /// </summary>
        German = 1,
        /// <summary>
        /// The language is British.
        /// </summary>
        British = 2,
        /// <summary>
        /// The language is French.
        /// </summary>
        French = 3,
        /// <summary>
        /// The language is Italian.
        /// </summary>
        Italian = 4,
        /// <summary>
        /// The language is Dutch.
        /// </summary>
        Dutch = 5,
        /// <summary>
        /// The language is Spanish.
        /// </summary>
        Spanish = 6,
        /// <summary>
        /// The language is Swedish.
        /// </summary>
        Swedish = 7,
        /// <summary>
        /// The language is Portuguese.
        /// </summary>
        Portuguese = 8,
        /// <summary>
        /// The language is Turkish.
        /// </summary>
        Turkish = 9,
        /// <summary>
        /// The language is Greek.
        /// </summary>
        Greek = 10,
        /// <summary>
        /// The language is Danish.
        /// </summary>
        Danish = 11,
        /// <summary>
        /// The language is Finnish.
        /// </summary>
        Finnish = 12,
        /// <summary>
        /// The language is Norwegian.
        /// </summary>
        Norwegian = 13,
        /// <summary>
        /// The language is Polish.
        /// </summary>
        Polish = 14,
        /// <summary>
        /// The language is Russian.
        /// </summary>
        Russian = 15,
        /// <summary>
        /// The language is Romanian.
        /// </summary>
        Romanian = 16,
        /// <summary>
        /// The language is Hungarian.
        /// </summary>
        Hungarian = 17,
        /// <summary>
        /// The language is Czech.
        /// </summary>
        Czech = 18,
        /// <summary>
        /// The language is Bulgarian.
        /// </summary>
        Bulgarian = 19,
        /// <summary>
        /// The language is Hebrew.
        /// </summary>
        Hebrew = 20,
        /// <summary>
        /// The language is Mandarin.
        /// </summary>
        Mandarin = 22,
        /// <summary>
        /// The language is Serbian.
        /// </summary>
        Serbian = 23,
        /// <summary>
        /// The language is Arabian.
        /// </summary>
        Arabian = 24,
        /// <summary>
        /// Names in this language are used as they are, lowercased but not encoded.
        /// </summary>
        Raw = 25,
        /// <summary>
        /// Untranslated pages, looked up and cached without a language.
        /// </summary>
        Untranslated = 26,
    }

    public enum LanguageFamily
    {
        /// <summary>
        /// The language family is not set.
        /// </summary>
        NotSet = -1,
        Default = 0,
        International = 1,
        Asia = 2,
        Australia = 3,
        Arabia = 4,
        OTT = 5,
    }

    [Flags]
    public enum LiveCommentImportance
    {
        None = 0,
        Highlight = 1 << 0,
        Pin = 1 << 1,
    }

    [Flags]
    public enum LiveboxType
    {
        NotInLivebox = 0,
        InLivebox = 1 << 0,
        TodayOnDranelio = 1 << 1,
        MatchOfTheDay = 1 << 2,
        Player = 1 << 3,
        Promo = 1 << 4,
    }

    public enum MatchLiveType
    {
        /// <summary>
        /// The values are not in numeric order, and Unknown is -1. Code that relies on the numeric
        /// values must not assume they run in sequence.
        /// </summary>
        Live = 1,
        Results = 2,
        ComingUp = 3,
        Unknown = -1,
    }

    public enum MenuType
    {
        Navigation = 1,
        Subscription = 2,
        Partner = 3,
    }

    [Flags]
    public enum MobileSubMenu
    {
        None        = 0,
        News        = 1 << 0,
        Videos      = 1 << 1,
        Scores      = 1 << 2,
        Lives       = 1 << 3,
        Latest      = 1 << 4,
    }

    public enum ParticipantMatchResult
    {
        Unknown = -1,
        Victory = 0,
        Defeat = 1,
        Draw = 2,
    }

    [Flags]
    public enum PartnerCategory
    {
        /// <summary>
        /// New is 3, which equals SubDomain | Staging. Testing HasFlag(New) is true only when both
        /// bits are set, and a value holding both bits reads as New.
        /// </summary>
        None = 0,
        //Subdomains are care by Atlas
        SubDomain = 1 << 0,
        //Staging are care by Atlas
        Staging = 1 << 1,
        //New partnerd site not handle by Atlas
        New = 3,
    }

    public enum PartnerType
    {
        /// <summary>
        /// Partner is not associated with any type (obsolete status)
        /// </summary>
        Uncategorized = 0,
        /// <summary>
        /// Partner is a newspaper/website etc.
        /// </summary>
        News = 1,
        /// <summary>
        /// Partner is a video site or video channel
        /// </summary>
        Video = 2,
        /// <summary>
        /// Partner is a television channel
        /// </summary>
        Tv = 3,
        /// <summary>
        /// Partner is a live event managment company
        /// </summary>
        Player = 4,
        /// <summary>
        /// Partner is a live score provider (Sportal, Live Scibo etc.)
        /// </summary>
        LiveScore = 5,
        /// <summary>
        /// Partner is a external Mobile site
        /// </summary>
        Mobile = 6,
        /// <summary>
        /// Partner is a EME (Dranelio Micro Environment)
        /// </summary>
        Partner = 7,
        /// <summary>
        /// Partner is Livento (A system  of real time producing  and publishing  end to end content  and delivery)
        /// </summary>
        Livento = 8,
        /// <summary>
        /// Partner is Chasing  historic 
        /// </summary>
        ChasingHistory = 9,
        /// <summary>
        /// Partner is for Rugby  historic content 
        /// </summary>
        LeBuzz = 10
    }

    public enum PhaseType
    {
        Regular = 1,
        Group = 2,
        Knockout = 3,
    }

    public enum PictureDimensions
    {
        /// <summary>
        /// The numbers are ids and are not in size order. They cannot be compared to rank picture
        /// sizes.
        /// </summary>
        Ratio1x1L = 68,
        Ratio1x1M = 88,
        Ratio16x9L = 89,
        Ratio16x9M = 69,
        Ratio16x9S = 70,
        Ratio16x9XL = 86,
        Ratio16x9XS = 87,
        Ratio16x9XXL = 85,
        Ratio16x9XXS = 71,
        Ratio2x1L = 82,
        Ratio2x1M = 45,
        Ratio2x1S = 83,
        Ratio2x1XS = 84,
        Ratio3x1L = 73,
        Ratio3x1M = 75,
        Ratio3x1S = 74,
        Ratio4x3L = 72,
        Ratio4x3M = 43,
        Ratio4x3S = 55,
        Ratio4x3XS = 51
    }

    public enum Protocol
    {
        none = 0,
        http = 1,
        https = 2,
        Relative = 3,
    }

    public enum RedirectionType
    {
        Regex = 1,
        String = 2,
    }

    /// <summary>
    /// Sport IDs are the same as SPORTID in database.
    /// </summary>
    public enum Sport
    {
        None = 0,
        Athletics = 6,
        Badminton = 7,
        Basketball = 8,
        Biathlon = 9,
        Billiards = 10,
        Bobsleigh = 11,
        Boxing = 13,
        Curling = 17,
        Cycling = 18,
        Diving = 20,
        Equestrianism = 21,
        Football = 22,
        AmericanFootball = 24,
        Formula1 = 25,
        GP2 = 26,
        Fencing = 27,
        Golf = 28,
        Gymnastics = 29,
        Handball = 30,
        FieldHockey = 31,
        IceHockey = 32,
        IndyCar = 33,
        Judo = 34,
        Karting = 36,
        ModernPentathlon = 37,
        MotoGP = 39,
        NordicCombinedSkiing = 40,
        WRC = 42,
        Rowing = 43,
        Rugby = 44,
        Shooting = 45,
        FigureSkating = 46,
        SpeedSkating = 47,
        AlpineSkiing = 48,
        FreestyleSkiing = 49,
        SkiJumping = 50,
        CrossCountrySkiing = 51,
        Snooker = 52,
        Swimming = 54,
        SynchronizedSwimming = 55,
        TableTennis = 56,
        Tennis = 57,
        TouringCar = 58,
        Trampolining = 59,
        Triathlon = 60,
        Volleyball = 62,
        WaterPolo = 63,
        Weightlifting = 64,
        Wrestling = 65,
        Sailing = 66,
        Baseball = 73,
        Snowboard = 74,
        Endurance = 76,
        CarOnIce = 80,
        Taekwondo = 81,
        Olympics = 82,
        Formula3 = 83,
        Archery = 87,
        BeachVolley = 93,
        Nascar = 96,
        Motorsports = 97,
        DragRacing = 114,
        Enduro = 115,
        IMSA = 121,
        Luge = 125,
        Marathon = 126,
        MotorcyclingOnIce = 128,
        SpeedSkiing = 141,
        IceSpeedway = 142,
        Superbikes = 144,
        Supercross = 145,
        Motocross = 148,
        Sidecar = 150,
        NordicSkiing = 152,
        Softball = 157,
        Rallycross = 161,
        FourWheelsDrive = 169,
        StockCar = 171,
        Skeleton = 173,
        MonsterTruck = 175,
        Formula4x4 = 177,
        FIAGT = 178,
        Supersport = 189,
        Wintersports = 193,
        Cart = 195,
        /// <summary>
        /// ChampCar is an alias with the value 195. ToString on Sport 195 can return either name,
        /// and a switch cannot have case labels for both.
        /// </summary>
        ChampCar = Cart, //To avoid breaking changes, building this to the sport Cart to include all ChampCar licence.
        Floorball = 198,
        ShortTrack = 203,
        Speedway = 208,
        SportRacing = 219,
        WTCC = 224,
        FormuleRenault = 225,
        Cricket = 226,
        IRL = 236,
        RallyeRaid = 239,
        Skiercross = 241,
        Supermoto = 256,
        ArtisticGymnastics = 257,
        RhythmicGymnastics = 258,
        AirRace = 283,
        A1 = 285,
        InternationalFormulaMaster = 300,
        Superstock = 305,
        SuperleagueFormula = 320,
        /// <summary>
        /// Ids are not contiguous and go up to 25126. Do not use them as array indices.
        /// </summary>
        DTM = 10005,
        GSXRCup = 25000,
        IRC = 25001,
        CanoeKayakFlatwater = 25003,
        CanoeKayakSlalom = 25004,
        Formula2 = 25005,
        WSR = 25006,
        LeMansSeries = 25084,
        RugbyLeague = 25102,
        CyclingTrack = 25109,
        ERC = 25111,
        WEC = 25112,
        BritishSuperbikes = 25113,
        FormulaE = 25119,
        Karate = 25120,
        Canoeing = 25121,
        Rally = 25122,
        Skiing = 25123,
        Coursereine = 25124,
        FUNBOARD = 25125,
        Futsal = 25126,
    }

    [Flags]
    public enum StageProfileType
    {
        None = 0,
        Start = 1 << 0,
        Finish = 1 << 1,
        Sprint = 1 << 2,
        HC = 1 << 3,
        Cat1 = 1 << 4,
        Cat2 = 1 << 5,
        Cat3 = 1 << 6,
        Cat4 = 1 << 7,
        FeedZone = 1 << 8,
    }

    public enum StatisticType
    {
        General = 0,
        Attack = 1,
        Defence = 2,
        Discipline = 3,
    }

    public enum StoryAuthorType
    {
        Author = 0,
        Contributor = 1,
    }

    public enum TwitterMediaType
    {
        Photo = 1,
        Media = 2,
    }

    public enum TypeNu
    {
        /// <summary>
        /// All and None are sentinels. GetImportance returns 0 for both.
        /// </summary>
        All = -42,
        INVALID = -2,
        None = -1,
        Sport = 0,
        Player = 1,    // Doit toujours dépendre d'un teamId
        Team = 2,
        Event = 3,
        Match = 4,
        Venue = 5,    //Doit être relié a un evenement
        Round = 6,
        Group = 7,
        Country = 8,
        Agency = 9,   //Agence de photos reliée à un pays
        /// <summary>
        /// Numbers are skipped throughout this list (10, 11, 15, and others), so only the values
        /// listed here are valid.
        /// </summary>
        Competition = 12, //Doit être relié a un sport
        Gender = 13,  //M,F,X genre
        Vehicle = 14, //Unused
        Story = 16,
        Discipline = 19,  //Discipline Event au sens propre (Pole vault, Canoé Slalom etc.)
        Video = 27,
        Picture = 29,
        Topic = 34,
        Family = 43,
        Season = 44, //All Reileted to an event
        Slideshow = 51,
        UserVideo = 52,
        Label = 53,
        User = 56,
        VodGroup = 57,
        LiveCoverageGroup = 58,
        BlogPost = 59,
        RecurringEvent = 60,
        Standing = 61,
        City = 62,
        TvSchedule = 64,
        CatchUpVideo = 65,
        List = 66,
        Ply_Family = 70,
        Ply_Product = 71,
        Ply_Stream = 72,
        Ply_VideoPremiumGroup = 73,   //Bouquet
        Ply_Offer = 74,   //Programme/Prestation à l'unité
        Ply_Country = 75,   //Pays TV
        Menu = 76,
        Profile = 77,
        QuickPoll = 78,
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
        Universe = 91,
        Culture = 92,
        #region Dranelio.UI
        /// <summary>
        /// Ids from 1078 onward form a separate block. Several of them (Blog, StandingCategory,
        /// UserComment, AliasUrl, SeoLetter, SeoDate, MenuItem) have importance bits in
        /// GetImportance.
        /// </summary>
        Blog = 1078,
        BlogPostCategory = 1079,
        TVChannel = 1080,
        TVDay = 1081,
        LiveStream = 1082,
        Map = 1083,
        StandingCategory = 1084,
        UserComment = 1085,
        AliasUrl = 1086,
        SeoLetter = 1087,
        SeoDate = 1088,
        FootballStatistic = 1089,
        InFlowAsset = 1090,
        MenuItem = 1091,
        OlympicChannelVideo = 1092,
        InFlowChannel = 1093,
        ViewAll = 1094,
        Page = 1095,
        VideoChannel = 1096,
        Archive = 1097,
        FullArchives = 1098,
        SeasonPeriod = 1099,
        ValueSortBy = 1100,
        IdentifierChannel = 1101,
        BroadcastChannel = 1102,
        #endregion
    }

    public enum VideoAssetType
    {
        /// <summary>
        /// The values are sparse ids rather than an order of quality.
        /// </summary>
        MP4H264 = 61,
        MP4H264HQ = 76,
        BrightcovePlayer = 90,
    }
}
