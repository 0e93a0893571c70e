/*
 * Hands out admin entity factories, live comment element factories and searchable objects, chosen
 * either by a generic entity type or by an enum value. Nothing is created or cached in this class:
 * every accessor reads the Instance of SingletonFactoryHelper<T> (keyed on an entity type),
 * SingletonLiveCommentFactoryHelper<T> (keyed on an element type) or SingletonHelper<T> (keyed on
 * the factory class itself), so the class keeps no state of its own. The enum-based methods
 * dispatch through switches to those same accessors, and the typed properties narrow the result
 * with as, which gives null rather than an exception when the held instance has another type. The
 * dispatchers treat an unmapped enum value differently: GetFactory(AdminDataType) returns null,
 * the live comment lookup throws NotImplementedException and the searchable builder throws
 * NotSupportedException.
 */
using System;
using com.dranelio.business.admin;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin.utils
{
    /// <summary>
    /// All members are static and the class has no fields; the regions hold generic lookups, enum
    /// dispatch, searchable construction and one typed property per factory.
    /// </summary>
    public class AdminFactoryHelper
    {
        #region Common Factory

        /// <summary>
        ///     Retourne la sous factory pour ce type d'entite
        /// </summary>
        public static BaseAdminEntityFactory<T> GetFactory<T>() where T : IAdminEntity
        {
            // Reads the same Instance that the typed properties below narrow, so
            // GetFactory<AdminCityEntity>() and AdminCityF give the same object whenever the cast
            // in AdminCityF succeeds.
            return SingletonFactoryHelper<T>.Instance;
        }

        /// <summary>
        /// Retourne la sous factory pour ce type d'entite (avec les addInfos)
        /// </summary>
        public static BaseAdminEntityAddInfoFactory<T> GetAddInfoFactory<T>() where T : IAdminEntity
        {
            // Uses as, so the result is null, not an exception, when the entity's factory does not
            // derive from BaseAdminEntityAddInfoFactory<T>; callers must test for null before
            // using add-info members.
            return SingletonFactoryHelper<T>.Instance as BaseAdminEntityAddInfoFactory<T>;
        }

        /// <summary>
        /// Returns true for six languages, French, German, Italian, Spanish, British and Polish,
        /// and false for every other AdminLanguage value.
        /// </summary>
        public static bool IsYahooLanguage(AdminLanguage language)
        {
            switch (language)
            {
                // The stacked case labels share one return, so putting another language in the
                // true set only needs one more label here.
                case AdminLanguage.French:
                case AdminLanguage.German:
                case AdminLanguage.Italian:
                case AdminLanguage.Spanish:
                case AdminLanguage.British:
                case AdminLanguage.Polish:
                    return true;
                // Default also catches integers cast to AdminLanguage that match no named member,
                // which give false rather than an exception.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Retourne la factory en fonction du type de donnees
        /// </summary>
        public static BaseAdminEntityFactory GetFactory(AdminDataType dataType)
        {

            // Each case forwards to the typed property for that entity, so the result goes through
            // that property's cast: if the held instance is not the expected concrete factory,
            // null comes back just as for an unmapped type.
            switch (dataType)
            {
                case AdminDataType.City: return AdminCityF;
                case AdminDataType.Competition: return AdminCompetitionF;
                case AdminDataType.Country: return AdminCountryF;
                case AdminDataType.Discipline: return AdminDisciplineF;
                case AdminDataType.Event: return AdminEventF;
                case AdminDataType.Family: return AdminFamilyF;
                case AdminDataType.Group: return AdminGroupF;
                case AdminDataType.Match: return AdminMatchF;
                case AdminDataType.Menu: return AdminMenuF;
                case AdminDataType.RecurringEvent: return AdminRecurringEventF;
                case AdminDataType.Round: return AdminRoundF;
                case AdminDataType.Season: return AdminSeasonF;
                case AdminDataType.Sport: return AdminSportF;
                case AdminDataType.Standing: return AdminStandingF;
                case AdminDataType.Team: return AdminTeamF;
                case AdminDataType.User: return AdminUserF;
                case AdminDataType.Venue: return AdminVenueF;
                case AdminDataType.Player: return AdminPlayerF;
                // Channel, and Tag further down, map to properties backed by SingletonHelper keyed
                // on the factory class instead of SingletonFactoryHelper keyed on an entity type.
                case AdminDataType.Channel: return AdminChannelF;
                case AdminDataType.Picture: return AdminPictureF;
                case AdminDataType.LiveIcon: return AdminLiveIconF;
                case AdminDataType.Animation: return AdminAnimationF;
                case AdminDataType.Slideshow: return AdminSlideshowF;
                // The Ply_ values map to the Player-prefixed factories, for example
                // Ply_PrdGroupChild goes to AdminPlayerProductGroupChildF.
                case AdminDataType.Ply_Family: return AdminPlayerFamilyF;
                case AdminDataType.Ply_Product: return AdminPlayerProductF;
                case AdminDataType.Ply_PrdGroup: return AdminPlayerProductGroupF;
                case AdminDataType.Ply_PrdGroupChild: return AdminPlayerProductGroupChildF;                  
                case AdminDataType.Ply_Stream: return AdminPlayerStreamF;
                case AdminDataType.Ply_VideoPremiumGroup: return AdminPlayerVideoPremiumGroupF;
                case AdminDataType.Ply_Offer: return AdminPlayerOfferF;
                case AdminDataType.Ply_Country: return AdminPlayerCountryF;
                case AdminDataType.QuickPoll: return AdminQuickPollF;
                case AdminDataType.LiveCoverageGroup: return AdminLiveCoverageGroupF;
                case AdminDataType.Story: return AdminStoryF;
                case AdminDataType.Tag: return AdminTagF;
                case AdminDataType.Video: return AdminVideoF;
                case AdminDataType.VodGroup: return AdminVodGroupF;
                case AdminDataType.Label: return AdminLabelF;
                case AdminDataType.List: return AdminListF;
                case AdminDataType.PromotionList: return AdminPromotionListF;
                case AdminDataType.Ply_BroadcastingTemplate: return AdminPlayerBroadcastingTemplateF;
                case AdminDataType.Ply_CableOperator: return AdminPlayerCableOperatorF;
                case AdminDataType.Ply_Channel: return AdminPlayerChannelF;
            }
            // Reached for any data type without a case, for instance Agency, Topic, Gender or
            // Profile; no exception is raised, so callers must test the result for null.
            return null;
        }
        #endregion

        #region LiveCommentElement Factory
        /// <summary>
        ///     Retourne la sous factory pour ce type d'element
        /// </summary>
        internal static AdminLiveCommentElementFactoryT<T> GetLiveCommentFactory<T>() where T : IAdminLiveCommentElement
        {
            // Generic counterpart of the enum overload below; the instance comes from
            // SingletonLiveCommentFactoryHelper<T>, a different holder from the
            // SingletonHelper-backed AdminLiveComment properties at the end of the class.
            return SingletonLiveCommentFactoryHelper<T>.Instance;
        }

        /// <summary>
        /// Retourne la factory en fonction du type d'element
        /// </summary>
        internal static AdminLiveCommentElementFactory GetLiveCommentFactory(AdminLiveCommentElementType type)
        {

            // Maps each element type to its element class and reuses the generic overload, handing
            // the AdminLiveCommentElementFactoryT<T> result back as an
            // AdminLiveCommentElementFactory.
            switch (type)
            {
                case AdminLiveCommentElementType.Entity: return GetLiveCommentFactory<AdminLiveCommentEntity>();
                case AdminLiveCommentElementType.Link: return GetLiveCommentFactory<AdminLiveCommentLink>();
                case AdminLiveCommentElementType.Tweet: return GetLiveCommentFactory<AdminLiveCommentTweet>();
                // ExternalEmbed is served through the AdminLiveCommentEmbed element class.
                case AdminLiveCommentElementType.ExternalEmbed: return GetLiveCommentFactory<AdminLiveCommentEmbed>();
            }
            // Unlike GetFactory(AdminDataType), an unmapped element type throws
            // NotImplementedException instead of returning null, so each new element type needs a
            // case here.
            throw new NotImplementedException();
        }
        #endregion


        #region GetAdminEntitySearchableFromDataType
        /// <summary>
        /// Builds a new searchable object on every call, passing language and modificationInfo
        /// straight to its constructor; nothing is cached, so two calls with the same arguments
        /// give two distinct objects.
        /// </summary>
        public static AdminEntitySearchable GetAdminEntitySearchableFromDataType(AdminDataType dataType, AdminLanguage language, AdminUserDate modificationInfo)
        {
            // Covers every data type that GetFactory(AdminDataType) maps, plus Agency, Gender,
            // Topic and Profile, which have no case there, so a searchable can exist for a type
            // whose enum factory lookup gives null.
            switch (dataType)
            {
                case AdminDataType.Sport: return new AdminSportSearchable(language, modificationInfo);
                case AdminDataType.Player: return new AdminPlayerSearchable(language, modificationInfo);
                case AdminDataType.Team: return new AdminTeamSearchable(language, modificationInfo);
                case AdminDataType.Event: return new AdminEventSearchable(language, modificationInfo);
                case AdminDataType.Match: return new AdminMatchSearchable(language, modificationInfo);
                case AdminDataType.Venue: return new AdminVenueSearchable(language, modificationInfo);
                case AdminDataType.Round: return new AdminRoundSearchable(language, modificationInfo);
                case AdminDataType.Group: return new AdminGroupSearchable(language, modificationInfo);
                case AdminDataType.Country: return new AdminCountrySearchable(language, modificationInfo);
                // Agency is handled here and has the AdminAgencyF property below, but it is not
                // part of the enum factory dispatch.
                case AdminDataType.Agency: return new AdminAgencySearchable(language, modificationInfo);
                case AdminDataType.Competition: return new AdminCompetitionSearchable(language, modificationInfo);
                case AdminDataType.Gender: return new AdminGenderSearchable(language, modificationInfo);
                case AdminDataType.Story: return new AdminStorySearchable(language, modificationInfo);
                case AdminDataType.Discipline: return new AdminDisciplineSearchable(language, modificationInfo);
                case AdminDataType.Video: return new AdminVideoSearchable(language, modificationInfo);
                case AdminDataType.Picture: return new AdminPictureSearchable(language, modificationInfo);
                case AdminDataType.Topic: return new AdminTopicSearchable(language, modificationInfo);
                case AdminDataType.Family: return new AdminFamilySearchable(language, modificationInfo);
                case AdminDataType.Season: return new AdminSeasonSearchable(language, modificationInfo);
                case AdminDataType.Slideshow: return new AdminSlideshowSearchable(language, modificationInfo);
                case AdminDataType.QuickPoll: return new AdminQuickPollSearchable(language, modificationInfo);
                case AdminDataType.Label: return new AdminLabelSearchable(language, modificationInfo);
                case AdminDataType.User: return new AdminUserSearchable(language, modificationInfo);
                case AdminDataType.VodGroup: return new AdminVodGroupSearchable(language, modificationInfo);
                case AdminDataType.LiveCoverageGroup: return new AdminLiveCoverageGroupSearchable(language, modificationInfo);
                case AdminDataType.RecurringEvent: return new AdminRecurringEventSearchable(language, modificationInfo);
                case AdminDataType.Standing: return new AdminStandingSearchable(language, modificationInfo);
                case AdminDataType.City: return new AdminCitySearchable(language, modificationInfo);
                case AdminDataType.List: return new AdminListSearchable(language, modificationInfo);
                case AdminDataType.Ply_Family: return new AdminPlayerFamilySearchable(language, modificationInfo);
                case AdminDataType.Ply_Product: return new AdminPlayerProductSearchable(language, modificationInfo);
                case AdminDataType.Ply_PrdGroup: return new AdminPlayerProductGroupSearchable(language, modificationInfo);
                case AdminDataType.Ply_PrdGroupChild: return new AdminPlayerProductGroupChildSearchable(language, modificationInfo);                             
                case AdminDataType.Ply_Stream: return new AdminPlayerStreamSearchable(language, modificationInfo);
                case AdminDataType.Ply_VideoPremiumGroup: return new AdminPlayerVideoPremiumGroupSearchable(language, modificationInfo);
                case AdminDataType.Ply_Country: return new AdminPlayerCountrySearchable(language, modificationInfo);
                case AdminDataType.Ply_Offer: return new AdminPlayerOfferSearchable(language, modificationInfo);
                // Ply_CableOperator builds AdminPlayerCableOperatorEntitySearchable, whose name
                // carries Entity unlike its neighbours, so a search by the usual naming pattern
                // will not find it.
                case AdminDataType.Ply_CableOperator: return new AdminPlayerCableOperatorEntitySearchable(language, modificationInfo);
                case AdminDataType.Ply_BroadcastingTemplate: return new AdminPlayerBroadcastingTemplateSearchable(language, modificationInfo);
                case AdminDataType.Ply_Channel: return new AdminPlayerChannelSearchable(language, modificationInfo);
                // Profile maps to AdminEquinoxeProfileSearchable, whose factory is the
                // AdminEquinoxeProfileF property further down.
                case AdminDataType.Profile: return new AdminEquinoxeProfileSearchable(language, modificationInfo);
                case AdminDataType.Menu: return new AdminMenuSearchable(language, modificationInfo);
                case AdminDataType.LiveIcon: return new AdminLiveIconSearchable(language, modificationInfo);
                case AdminDataType.Animation: return new AdminAnimationSearchable(language, modificationInfo);
                case AdminDataType.Channel: return new AdminChannelSearchable(language, modificationInfo);
                case AdminDataType.PromotionList: return new AdminPromotionListSearchable(language, modificationInfo);
                case AdminDataType.Tag: return new AdminTagSearchable(language, modificationInfo);
            }
            // Any other data type throws NotSupportedException, in contrast to the null that
            // GetFactory(AdminDataType) returns in the same situation.
            throw new NotSupportedException();
        }
        #endregion

        #region AdminXXXXFactories

        /// <summary>
        /// Each property re-reads its holder's Instance on every get and stores no reference, so
        /// this class adds no caching of its own.
        /// </summary>
        public static AdminCityFactory AdminCityF
        {
            // The as cast yields null if the instance held for AdminCityEntity is not an
            // AdminCityFactory; the same pattern repeats for every SingletonFactoryHelper-backed
            // property below.
            get { return SingletonFactoryHelper<AdminCityEntity>.Instance as AdminCityFactory; }
        }

        public static AdminCompetitionFactory AdminCompetitionF
        {
            get { return SingletonFactoryHelper<AdminCompetitionEntity>.Instance as AdminCompetitionFactory; }
        }

        public static AdminCountryFactory AdminCountryF
        {
            get { return SingletonFactoryHelper<AdminCountryEntity>.Instance as AdminCountryFactory; }
        }

        public static AdminDisciplineFactory AdminDisciplineF
        {
            get { return SingletonFactoryHelper<AdminDisciplineEntity>.Instance as AdminDisciplineFactory; }
        }

        public static AdminEventFactory AdminEventF
        {
            get { return SingletonFactoryHelper<AdminEventEntity>.Instance as AdminEventFactory; }
        }

        public static AdminFamilyFactory AdminFamilyF
        {
            get { return SingletonFactoryHelper<AdminFamilyEntity>.Instance as AdminFamilyFactory; }
        }

        public static AdminGroupFactory AdminGroupF
        {
            get { return SingletonFactoryHelper<AdminGroupEntity>.Instance as AdminGroupFactory; }
        }

        public static AdminMenuFactory AdminMenuF
        {
            get { return SingletonFactoryHelper<AdminMenuEntity>.Instance as AdminMenuFactory; }
        }

        public static AdminMatchFactory AdminMatchF
        {
            get { return SingletonFactoryHelper<AdminMatchEntity>.Instance as AdminMatchFactory; }
        }

        public static AdminRecurringEventFactory AdminRecurringEventF
        {
            get { return SingletonFactoryHelper<AdminRecurringEventEntity>.Instance as AdminRecurringEventFactory; }
        }

        public static AdminRoundFactory AdminRoundF
        {
            get { return SingletonFactoryHelper<AdminRoundEntity>.Instance as AdminRoundFactory; }
        }

        public static AdminSeasonFactory AdminSeasonF
        {
            get { return SingletonFactoryHelper<AdminSeasonEntity>.Instance as AdminSeasonFactory; }
        }

        public static AdminSportFactory AdminSportF
        {
            get { return SingletonFactoryHelper<AdminSportEntity>.Instance as AdminSportFactory; }
        }

        public static AdminStandingFactory AdminStandingF
        {
            get { return SingletonFactoryHelper<AdminStandingEntity>.Instance as AdminStandingFactory; }
        }

        public static AdminTeamFactory AdminTeamF
        {
            get { return SingletonFactoryHelper<AdminTeamEntity>.Instance as AdminTeamFactory; }
        }

        public static AdminUserFactory AdminUserF
        {
            get { return SingletonFactoryHelper<AdminUserEntity>.Instance as AdminUserFactory; }
        }

        public static AdminVenueFactory AdminVenueF
        {
            get { return SingletonFactoryHelper<AdminVenueEntity>.Instance as AdminVenueFactory; }
        }

        public static AdminPlayerFactory AdminPlayerF
        {
            get { return SingletonFactoryHelper<AdminPlayerEntity>.Instance as AdminPlayerFactory; }
        }

        public static AdminLabelFactory AdminLabelF
        {
            get { return SingletonFactoryHelper<AdminLabelEntity>.Instance as AdminLabelFactory; }
        }

        public static AdminListFactory AdminListF
        {
            get { return SingletonFactoryHelper<AdminListEntity>.Instance as AdminListFactory; }
        }

        /// <summary>
        /// AdminTopicF is reachable only through this property, as GetFactory(AdminDataType) has no
        /// Topic case.
        /// </summary>
        public static AdminTopicFactory AdminTopicF
        {
            get { return SingletonFactoryHelper<AdminTopicEntity>.Instance as AdminTopicFactory; }
        }

        public static AdminVideoFactory AdminVideoF
        {
            get { return SingletonFactoryHelper<AdminVideoEntity>.Instance as AdminVideoFactory; }
        }

        public static AdminVideoEncodingFactory AdminVideoEncodingF
        {
            // Backed by SingletonHelper keyed on the factory class itself, so no cast is needed
            // and no entity type is involved; no case in GetFactory(AdminDataType) leads here.
            get { return SingletonHelper<AdminVideoEncodingFactory>.Instance; }
        }

        public static AdminVodGroupFactory AdminVodGroupF
        {
            get { return SingletonFactoryHelper<AdminVodGroupEntity>.Instance as AdminVodGroupFactory; }
        }

        public static AdminAvidFactory AdminAvidF
        {
            // Like AdminVideoEncodingF, this factory comes from SingletonHelper and is reached
            // only through this property.
            get { return SingletonHelper<AdminAvidFactory>.Instance; }
        }

        public static AdminStoryFactory AdminStoryF
        {
            get { return SingletonFactoryHelper<AdminStoryEntity>.Instance as AdminStoryFactory; }
        }

        public static AdminLiveCoverageGroupFactory AdminLiveCoverageGroupF
        {
            get { return SingletonFactoryHelper<AdminLiveCoverageGroupEntity>.Instance as AdminLiveCoverageGroupFactory; }
        }

        public static AdminAnimationFactory AdminAnimationF
        {
            get { return SingletonFactoryHelper<AdminAnimationEntity>.Instance as AdminAnimationFactory; }
        }

        public static AdminPlayerFamilyFactory AdminPlayerFamilyF
        {
            get { return SingletonFactoryHelper<AdminPlayerFamilyEntity>.Instance as AdminPlayerFamilyFactory; }
        }

        public static AdminPlayerProductFactory AdminPlayerProductF
        {
            get { return SingletonFactoryHelper<AdminPlayerProductEntity>.Instance as AdminPlayerProductFactory; }
        }
        
        public static AdminPlayerProductGroupFactory AdminPlayerProductGroupF
        {
            get { return SingletonFactoryHelper<AdminPlayerProductGroupEntity>.Instance as AdminPlayerProductGroupFactory; }
        }

        public static AdminPlayerProductGroupChildFactory AdminPlayerProductGroupChildF
        {
            get { return SingletonFactoryHelper<AdminPlayerProductGroupChildEntity>.Instance as AdminPlayerProductGroupChildFactory; }
        }

        public static AdminPlayerStreamFactory AdminPlayerStreamF
        {
            get { return SingletonFactoryHelper<AdminPlayerStreamEntity>.Instance as AdminPlayerStreamFactory; }
        }

        public static AdminPlayerVideoPremiumGroupFactory AdminPlayerVideoPremiumGroupF
        {
            get { return SingletonFactoryHelper<AdminPlayerVideoPremiumGroupEntity>.Instance as AdminPlayerVideoPremiumGroupFactory; }
        }

        public static AdminPlayerCountryFactory AdminPlayerCountryF
        {
            get { return SingletonFactoryHelper<AdminPlayerCountryEntity>.Instance as AdminPlayerCountryFactory; }
        }

        public static AdminPlayerOfferFactory AdminPlayerOfferF
        {
            get { return SingletonFactoryHelper<AdminPlayerOfferEntity>.Instance as AdminPlayerOfferFactory; }
        }

        public static AdminPlayerBroadcastingTemplateFactory AdminPlayerBroadcastingTemplateF
        {
            get { return SingletonFactoryHelper<AdminPlayerBroadcastingTemplateEntity>.Instance as AdminPlayerBroadcastingTemplateFactory; }
        }

        public static AdminPlayerCableOperatorFactory AdminPlayerCableOperatorF
        {
            get { return SingletonFactoryHelper<AdminPlayerCableOperatorEntity>.Instance as AdminPlayerCableOperatorFactory; }
        }

        public static AdminPlayerChannelFactory AdminPlayerChannelF
        {
            get { return SingletonFactoryHelper<AdminPlayerChannelEntity>.Instance as AdminPlayerChannelFactory; }
        }
        
        public static AdminQuickPollFactory AdminQuickPollF
        {
            get { return SingletonFactoryHelper<AdminQuickPollEntity>.Instance as AdminQuickPollFactory; }
        }

        public static AdminSlideshowFactory AdminSlideshowF
        {
            get { return SingletonFactoryHelper<AdminSlideshowEntity>.Instance as AdminSlideshowFactory; }
        }

        public static AdminPublicationFactory AdminPublicationF
        {
            // The publication, promotion publication, live, breaking news and link factories all
            // come from SingletonHelper and none of them is reachable from an enum dispatch in
            // this class.
            get { return SingletonHelper<AdminPublicationFactory>.Instance; }
        }

        public static AdminPromotionPublicationFactory AdminPromotionPublicationF
        {
            get { return SingletonHelper<AdminPromotionPublicationFactory>.Instance; }
        }

        public static AdminLiveFactory AdminLiveF
        {
            get { return SingletonHelper<AdminLiveFactory>.Instance; }
        }

        public static AdminBreakingNewsFactory AdminBreakingNewsF
        {
            get { return SingletonHelper<AdminBreakingNewsFactory>.Instance; }
        }

        public static AdminLinkFactory AdminLinkF
        {
            get { return SingletonHelper<AdminLinkFactory>.Instance; }
        }

        public static AdminLiveIconFactory AdminLiveIconF
        {
            get { return SingletonFactoryHelper<AdminLiveIconEntity>.Instance as AdminLiveIconFactory; }
        }

        public static AdminPictureFactory AdminPictureF
        {
            get { return SingletonFactoryHelper<AdminPictureEntity>.Instance as AdminPictureFactory; }
        }

        public static AdminChannelFactory AdminChannelF
        {
            // Taken from SingletonHelper<AdminChannelFactory>, yet
            // GetFactory(AdminDataType.Channel) returns it as a BaseAdminEntityFactory, so
            // AdminChannelFactory has to stay convertible to that type.
            get { return SingletonHelper<AdminChannelFactory>.Instance; }
        }

        public static AdminAgencyFactory AdminAgencyF
        {
            // Reads the holder for AdminAgencyEntity with an as cast, but
            // GetFactory(AdminDataType) has no Agency case, so this property is the way to reach
            // it here.
            get { return SingletonFactoryHelper<AdminAgencyEntity>.Instance as AdminAgencyFactory; }
        }

        public static AdminLiveBoxFactory AdminLiveBoxF
        {
            get { return SingletonHelper<AdminLiveBoxFactory>.Instance; }
        }

        public static AdminPromotionListFactory AdminPromotionListF
        {
            get { return SingletonFactoryHelper<AdminPromotionListEntity>.Instance as AdminPromotionListFactory; }
        }

        public static AdminStageProfileFactory AdminStageProfileF
        {
            get { return SingletonHelper<AdminStageProfileFactory>.Instance; }
        }

        public static AdminTagFactory AdminTagF
        {
            // Tag is the second enum-reachable factory backed by SingletonHelper rather than
            // SingletonFactoryHelper, so no cast is applied and the result is never narrowed to
            // null.
            get { return SingletonHelper<AdminTagFactory>.Instance; }
        }

        public static AdminGeoBlockingFactory AdminGeoBlockingF
        {
            get { return SingletonHelper<AdminGeoBlockingFactory>.Instance; }
        }

        internal static AdminLiveCommentEntityFactory AdminLiveCommentEntityF
        {
            // The four live comment element factories here come from SingletonHelper keyed on the
            // factory class, a separate holder from SingletonLiveCommentFactoryHelper<T> used by
            // GetLiveCommentFactory, and are internal like those methods.
            get { return SingletonHelper<AdminLiveCommentEntityFactory>.Instance; }
        }

        internal static AdminLiveCommentLinkFactory AdminLiveCommentLinkF
        {
            get { return SingletonHelper<AdminLiveCommentLinkFactory>.Instance; }
        }

        internal static AdminLiveCommentTweetFactory AdminLiveCommentTweetF
        {
            get { return SingletonHelper<AdminLiveCommentTweetFactory>.Instance; }
        }

        internal static AdminLiveCommentEmbedFactory AdminLiveCommentVideoF
        {
            // AdminLiveCommentVideoF returns an AdminLiveCommentEmbedFactory; the class has no
            // separate video element factory property.
            get { return SingletonHelper<AdminLiveCommentEmbedFactory>.Instance; }
        }
        public static AdminSitemapFactory AdminSitemapF
        {
            get { return SingletonHelper<AdminSitemapFactory>.Instance; }
        }

        public static AdminEntityFactory AdminEntityF
        {
            // AdminEntityF comes from SingletonHelper and is not returned by either GetFactory
            // overload.
            get { return SingletonHelper<AdminEntityFactory>.Instance; }
        }

        public static AdminNotificationFactory AdminNotificationF
        {
            get { return SingletonHelper<AdminNotificationFactory>.Instance; }
        }

        public static AdminEquinoxeProfileFactory AdminEquinoxeProfileF
        {
            // Read from the AdminEquinoxeProfileEntity holder with an as cast;
            // GetFactory(AdminDataType.Profile) falls through to null, while the searchable
            // builder does handle Profile.
            get { return SingletonFactoryHelper<AdminEquinoxeProfileEntity>.Instance as AdminEquinoxeProfileFactory; }
        }

        public static AdminAdditionalLinkFactory AdminAdditionalLinkF
        {
            get { return SingletonHelper<AdminAdditionalLinkFactory>.Instance; }
        }
        public static AdminStatisticFactory AdminStatisticF
        {
            // Like the other SingletonHelper-backed properties, this one needs no cast because the
            // holder is already typed to the factory class.
            get { return SingletonHelper<AdminStatisticFactory>.Instance; }
        }
        #endregion
    }
}
