/*
 * Enumerations that pick the database engine and the target database for Query calls. Query
 * compares a DatabaseType against MySQL to decide how parameters are passed. It hands a Database
 * value to DbHelper.Create. Database uses fixed numbers with gaps, and the numbers it skips are
 * taken by OldDatabase, so the two sets never share a value.
 */
namespace com.dranelio.data
{
    /// <summary>
    /// Signature of the database layer
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// GetDbParameters and the output collection in Query test only for MySQL, so MySQL5 is
        /// handled like the SQL Server members: it gets native IDataParameter objects, not bare
        /// values.
        /// </summary>
        SqlServer,
        SqlServer2008,
        MySQL,
        MySQL5
    }

    /// <summary>
    /// Every member has an explicit number and none is 0, so default(Database) names no database.
    /// Keep existing numbers unchanged when adding members, because the gaps line up with
    /// OldDatabase.
    /// </summary>
    public enum Database
    {
        Mobility = 1,
        Netsport = 2,        
        Community = 3,
        Referentiel = 5,
        Equinoxe = 6,
        Bust = 7,
        Consumer = 8,
        MySQL = 9,        
        EbtAdmin = 10,       
        MySQLCommunity = 13,
        EbtVBulletin = 14,
        FrVBulletin = 15,        
        RuVBulletin = 20,
        VideoShop = 28,
        SearchEngine = 29,
        SeVBulletin = 32,
        VideoAudioDiapoSearchEngine = 33,
        Madcow = 34,
        Tracking = 35,
        QuickPoll = 36,
        CommunityApps = 37,        
        EuroEPG = 38,
        Blogs = 39,
        Panama = 40,
        Infostrada = 41,
        AFP = 42,
        FIS = 43,
        iPhonePlayer = 44,
        VideoShopActivities = 45,
        Iguazu = 46,
        PlayerTransactions = 47,
        NotificationsIphone = 48,
        CrmOrganization = 49,
        iPhoneStats = 50,
        Oxygen = 51,
        Eptica = 52,
        NotificationsPlayer = 53,
        Livento = 54,
        Itaipu = 55,
        Bamako = 56,
        Dplay_Buffer = 57,
        iPhoneReporting = 58,
        CrmManagement = 59,
        Styx = 60,
        IAPBackOffice = 61,
        Awacs = 62,
        Morosphinx = 63,
        PSG = 64,
        Taiga = 65,
        SessionResourceManager = 66,
        Gecome = 67,
        Admin = 68,
        CONFIG = 69,
        CURRENT = 70,
        DRANELIO_FRONT = 71,
        DRANELIO_REPORTING_ADMIN_DB = 72,
        DataWarehouse = 73,
        Data_Broker = 74,
        Dranelio = 75,
        DranelioLivesport = 76,
        Dranelio_MDM = 77,
        EUROPA2 = 78,
        INFO = 79,
        Logstream = 80,
        MediaAdmin = 81,
        NewsDb = 82,
        OASIS = 83,
        PROD = 84,
        PRONOSTADMIN = 85,
        PVP = 86,
        Read = 87,
        SITECORE = 88,
        Services = 89,
        Sport = 90,
        SportsDAPI = 91,
        Toolkit = 92,
        V6 = 93,
        Web = 94,
        META_DATA = 95,
        URL = 96,
        EuroU2 = 97,
        EuroCharonStorage = 98,
        EuroU2Backoffice = 99,
    }

    /// <summary>
    /// Kinds of execution: row reader, non-query or XML reader.
    /// </summary>
    enum ExecuteMethod
    {
        Reader,
        NonQuery,
        XmlReader
    }

    /// <summary>
    /// FiaWtccAdmin takes the implicit value 0. The other members fill exactly the numbers below 32
    /// that Database skips, for example 4, 11, 12 and 16 to 19. PSG here is 27, while Database.PSG
    /// is 64.
    /// </summary>
    enum OldDatabase
    {
        FiaWtccAdmin,
        TVSchedule = 4,
        AmericasCup = 11,
        MySQLAmericasCupCustomer = 12,
        ComVBulletin = 16,
        DeVBulletin = 17,
        EsVBulletin = 18,
        ItVBulletin = 19,
        Cocoon = 21,
        CocoonFrance = 22,
        SICS = 23,
        FOOT_STATS = 24,
        SICS_Scout = 25,
        SCANBALL = 26,
        PSG = 27,
        Planning = 30,
        TrackingRanking = 31,
    }
}
