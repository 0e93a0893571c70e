/*
 * Gives callers shared admin process objects, each reached from one static place. Each named
 * property hands its own process type to SingletonHelper and returns that helper's Instance.
 * GetProcess<T> instead finds the process for an entity type at run time through
 * SingletonProcessHelper<T>. That helper scans the assembly defining BaseAdminEntityProcess<T> for
 * a public subclass and creates it with its parameterless constructor under a lock kept for each
 * T. It then returns the same object on later calls. The holder's static fields are separate for
 * each T, so entity types never share a holder, a lock or a process.
 */
using System;
using System.Collections.Concurrent;

using com.dranelio.business.admin;
using com.dranelio.toolkit;

namespace com.dranelio.process.admin.utils
{
    /// <summary>
    /// Helpers for singleton business objects
    /// </summary>
    public class AdminProcessHelper
    {
        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminCityProcess AdminCityP
        {
            // The attribute keeps the debugger from stopping inside this one-line getter when
            // stepping. Every property below repeats the same attribute and the same delegation
            // with its own type argument, so adding a process means adding one more property
            // shaped like this one.
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminCityProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminCompetitionProcess AdminCompetitionP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminCompetitionProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminCountryProcess AdminCountryP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminCountryProcess>.Instance; }
        }
        
        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminDisciplineProcess AdminDisciplineP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminDisciplineProcess>.Instance; }
        }
            
        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminEventProcess AdminEventP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminEventProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminFamilyProcess AdminFamilyP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminFamilyProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminGenderProcess AdminGenderP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminGenderProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminGroupProcess AdminGroupP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminGroupProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminMatchProcess AdminMatchP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminMatchProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPlayerProcess AdminPlayerP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPlayerProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminRecurringEventProcess AdminRecurringEventP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminRecurringEventProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminRoundProcess AdminRoundP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminRoundProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminSeasonProcess AdminSeasonP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminSeasonProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminSportProcess AdminSportP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminSportProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminStandingProcess AdminStandingP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminStandingProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminTeamProcess AdminTeamP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminTeamProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminUserProcess AdminUserP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminUserProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminVenueProcess AdminVenueP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminVenueProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static BaseAdminEntityProcess AdminEntityP
        {
            // Takes the non-generic BaseAdminEntityProcess through SingletonHelper, a separate
            // route from GetProcess<T>. GetProcess<T> returns a BaseAdminEntityProcess<T> that
            // SingletonProcessHelper<T> built itself with a constructor call, so the object here
            // and the one that method returns need not be the same.
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<BaseAdminEntityProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminNotificationProcess AdminNotificationP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminNotificationProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminSitemapProcess AdminSitemapP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminSitemapProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminEquinoxeProfileProcess AdminEquinoxeProfileP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminEquinoxeProfileProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminAdditionalLinkProcess AdminAdditionalLinkP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminAdditionalLinkProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminStatisticProcess AdminStatisticP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminStatisticProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminContextProcess AdminContextP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminContextProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminAgencyProcess AdminAgencyP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminAgencyProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminAnimationProcess AdminAnimationP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminAnimationProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminLabelProcess AdminLabelP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminLabelProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminListProcess AdminListP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminListProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminLiveCoverageGroupProcess AdminLiveCoverageGroupP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminLiveCoverageGroupProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminLiveIconProcess AdminLiveIconP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminLiveIconProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminMenuProcess AdminMenuP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminMenuProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminQuickPollProcess AdminQuickPollP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminQuickPollProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPictureProcess AdminPictureP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPictureProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminSlideshowProcess AdminSlideshowP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminSlideshowProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminStoryProcess AdminStoryP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminStoryProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminTopicProcess AdminTopicP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminTopicProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminVodGroupProcess AdminVodGroupP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminVodGroupProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminVideoProcess AdminVideoP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminVideoProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminLiveProcess AdminLiveP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminLiveProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPublicationProcess AdminPublicationP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPublicationProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPromotionPublicationProcess AdminPromotionPublicationP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPromotionPublicationProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminVideoEncodingProcess AdminVideoEncodingP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminVideoEncodingProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminVideoEncodingIAVProcess AdminVideoEncodingIAVP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminVideoEncodingIAVProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminVideoEncodingBAMProcess AdminVideoEncodingBAMP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminVideoEncodingBAMProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminUrlProcess AdminUrlP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminUrlProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPlayerFamilyProcess AdminPlayerFamilyP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPlayerFamilyProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPlayerProductProcess AdminPlayerProductP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPlayerProductProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPlayerCountryProcess AdminPlayerCountryP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPlayerCountryProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPlayerOfferProcess AdminPlayerOfferP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPlayerOfferProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPlayerStreamProcess AdminPlayerStreamP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPlayerStreamProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPlayerProductGroupProcess AdminPlayerProductGroupP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPlayerProductGroupProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPlayerProductGroupChildProcess AdminPlayerProductGroupChildP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPlayerProductGroupChildProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPlayerVideoPremiumGroupProcess AdminPlayerVideoPremiumGroupP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPlayerVideoPremiumGroupProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminBreakingNewsProcess AdminBreakingNewsP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminBreakingNewsProcess>.Instance; }
        }  
        
        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminLinkProcess AdminLinkP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminLinkProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminChannelProcess AdminChannelP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminChannelProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminLiveBoxProcess AdminLiveBoxP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminLiveBoxProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPromotionListProcess AdminPromotionListP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPromotionListProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminStageProfileProcess AdminStageProfileP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminStageProfileProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminTagProcess AdminTagP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminTagProcess>.Instance; }
        }  
     
        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminGeoBlockingProcess AdminGeoBlockingP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminGeoBlockingProcess>.Instance; }
        }

        /// <summary>
        /// AdminBusiness singleton
        /// </summary>
        public static AdminPackshotProcess AdminPackshotP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<AdminPackshotProcess>.Instance; }
        }

        /// <summary>
        /// DeltatreDisciplineProcess singleton
        /// </summary>
        public static DeltatreDisciplineProcess DeltatreDisciplineP
        {
            // This property and the next use the same SingletonHelper delegation as the admin
            // properties above; nothing in this class ties them to GetProcess<T> or to the
            // reflection scan below.
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<DeltatreDisciplineProcess>.Instance; }
        }

        /// <summary>
        /// DeltatreRSCCodeProcess singleton
        /// </summary>
        public static DeltatreRSCCodeProcess DeltatreRSCCodeP
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SingletonHelper<DeltatreRSCCodeProcess>.Instance; }
        }

        /// <summary>
        /// Helper static method to call the proper entity process
        /// </summary>
        /// <typeparam name="T">Type of the entity process (should inherit <see cref="BaseAdminEntityProcess{T}"/> and not abstract)</typeparam>
        /// <returns>singleton instance of the entity process</returns>
        public static BaseAdminEntityProcess<T> GetProcess<T>() where T : IAdminEntity
        {
            // Picks the process by the entity type alone, so callers need no property for it. The
            // first call for a given T runs the reflection scan and constructor; later calls for
            // that T return the stored object. A call for a T with no matching process class
            // throws NotSupportedException from the holder.
            return SingletonProcessHelper<T>.Instance;
        }
    }


    /// <summary>
    /// Generic singleton holder
    /// </summary>
    /// <typeparam name="T">Process holder type</typeparam>
    public class SingletonProcessHelper<T> where T : IAdminEntity
    {
        #region fields

        /// <summary>
        /// Static in a generic class, so each closed type keeps its own field.
        /// SingletonProcessHelper&lt;A&gt; and SingletonProcessHelper&lt;B&gt; never share a
        /// holder, and each T maps to at most one stored holder, because it is assigned once under
        /// the lock and never replaced.
        /// </summary>
        static SingletonProcessHelper<T> _instance;

        /// <summary>
        /// Also kept per T, so creating the process for one entity type never waits on another
        /// type's creation. It guards only the build-and-store step in Instance; the fast path
        /// reads _instance without it.
        /// </summary>
        static object _locker = new object();
        /// <summary>
        /// The closed base type, for example BaseAdminEntityProcess&lt;X&gt; when T is X.
        /// GetProcessFromType uses it twice: to choose which assembly to scan and as the type each
        /// candidate must derive from.
        /// </summary>
        static readonly Type baseType = typeof(BaseAdminEntityProcess<T>);

        /// <summary>
        /// The process built by reflection. It is filled on a new holder before that holder is
        /// stored in _instance, and nothing in this class sets it again afterwards.
        /// </summary>
        BaseAdminEntityProcess<T> _object;
        #endregion

        #region ctors

        /// <summary>
        /// Private, so the only holders that exist are the ones Instance creates inside the lock;
        /// callers cannot build a second holder for the same T.
        /// </summary>
        private SingletonProcessHelper() { }

        #endregion

        #region static properties

        /// <summary>
        /// Gets singleton instance
        /// </summary>
        public static BaseAdminEntityProcess<T> Instance
        {
            get
            {
                // Unlocked fast path: once a holder with a process is stored, calls return it
                // without taking the lock. The second clause sends a holder with no process into
                // the lock. The inner check tests only _instance, so such a holder is passed
                // through and its null _object is returned.
                if (_instance == null || _instance._object == null)
                {
                    // Serializes first-time creation for this T. When two threads both saw no
                    // holder, one waits here while the other scans and constructs.
                    lock (_locker)
                    {
                        // Second check inside the lock, so a thread that waited does not repeat
                        // the scan. Example: threads A and B both see null at the outer check; A
                        // enters, builds and stores a holder; B then enters, finds it and goes
                        // straight to the return with A's process.
                        if (_instance == null)
                        {
                            // Built in a local rather than straight into _instance, so the shared
                            // field never points at a holder whose process is still being created.
                            SingletonProcessHelper<T> holder = new SingletonProcessHelper<T>();
                            // Reflection runs while the lock is held. If it throws, _instance is
                            // left unassigned so a later call tries again.
                            holder._object = GetProcessFromType();
                            // Stored only after _object is filled, so the unlocked check above
                            // never finds a holder that this path left half built. After this line
                            // every later call for T returns the same object.
                            _instance = holder;
                        }
                    }
                }
                // Returns the process for this T: the one just built, or the one stored by an
                // earlier call. If creation threw, this line is never reached and the exception
                // leaves through the getter.
                return _instance._object;
            }
        }

        /// <summary>
        /// Finds the concrete process class for T by reflection and creates one instance of it. It
        /// is called only from Instance, inside the lock, and at most once per successful creation.
        /// </summary>
        private static BaseAdminEntityProcess<T> GetProcessFromType()
        {
            // GetAssembly on the closed base type gives the assembly that defines the generic base
            // class. GetExportedTypes lists only that assembly's public types, so a process class
            // must be public and live in the same assembly to be found.
            foreach (Type type in System.Reflection.Assembly.GetAssembly(baseType).GetExportedTypes())
            {
                // IsSubclassOf is true for direct and indirect subclasses of the closed base, and
                // false for the base type itself. The first match in the order GetExportedTypes
                // returns wins. An abstract subclass also matches at this step.
                if (type.IsSubclassOf(baseType))
                {
                    // Creates the match through its public parameterless constructor with an empty
                    // argument list. If the type has no such constructor, GetConstructor returns
                    // null and the call throws, which an abstract match also leads to. The as cast
                    // does not give null here, since the type already passed IsSubclassOf.
                    return type.GetConstructor(Type.EmptyTypes).Invoke(new object[] { }) as BaseAdminEntityProcess<T>;
                }
            }
            // Reached only when no exported type derives from the base. The message names T, for
            // example "Factory for type X not found". The exception passes out through Instance,
            // and the comment there covers what that leaves stored.
            throw new NotSupportedException(String.Format("Factory for type {0} not found", typeof(T)));
        }

        #endregion
    }
}
