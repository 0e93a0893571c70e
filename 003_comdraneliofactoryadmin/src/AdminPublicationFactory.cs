/*
 * Reads and writes story publication priorities, meaning a story's placement in a partner's page
 * list for one language and page priority, through stored procedures on the Web database. Partner
 * data comes from the Referentiel database and is cached once in static dictionaries. Position
 * within a list is stored as an order date: ComputeOrderDate picks a date between neighbours, and
 * CheckAdminPublicationPrioritiesOrderAndAddModfiedToList re-spreads runs whose dates are too
 * close, turning the moved neighbours into extra Modified entries. SetOrderDates and Publish both
 * use that pair before anything is saved. Saves also write display rows for partners with home
 * customisation, and Publish clears a story's old entries before it writes new ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using static com.dranelio.factory.admin.utils.AdminFactoryHelper;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// The class has no instance fields, so instances share only the static partner caches. Every
    /// read and write builds its own Query.
    /// </summary>
    public class AdminPublicationFactory
    {
        #region Private Constants

        /// <summary>
        /// Each PS_ constant here is passed to GetRowsFromSP to read rows. The PI_ and PD_
        /// constants are passed to ExecuteProcedure.
        /// </summary>
        private const string PS_ADMIN_PRIORITY = "V6PS_ADMIN_PRIORITY";
        private const string PS_ADMIN_ENTITY_PRIORITY = "V6PS_ADMIN_ENTITY_PRIORITY";
        private const string PI_ADMIN_PRIORITY = "V6PI_ADMIN_PRIORITY";
        private const string PD_ADMIN_PRIORITY = "V6PD_ADMIN_PRIORITY";
        private const string PI_ADMIN_PUBLICATION_DISPLAY = "V6PI_ADMIN_PUBLICATION_DISPLAY";
        private const string PD_ADMIN_PUBLICATION_DISPLAY = "V6PD_ADMIN_PUBLICATION_DISPLAY";
        private const string PS_ADMIN_PARTNER = "V6PS_ADMIN_PARTNER";
        private const string PS_ADMIN_PARTNER_LANGUAGE = "V6PS_ADMIN_PARTNER_LANGUAGE";
        private const string PI_ADMIN_HOME_PUBLICATION_DISPLAY = "V6PI_ADMIN_HOME_PUBLICATION_DISPLAY";
        private const string PS_ADMIN_HOME_PUBLICATION_DISPLAY = "V6PS_ADMIN_HOME_PUBLICATION_DISPLAY";
        private const string PS_ADMIN_PRIORITY_FIXED_POSITION = "V6PS_ADMIN_PRIORITY_FIXED_POSITION";

        #endregion

        #region Public Fields

        /// <summary>
        /// Keyed by the partner code as read from the partner rows.
        /// BuildAdminPublicationPriorityFromDataRow looks codes up after ToLower, and this
        /// dictionary uses the default case-sensitive comparer, so codes must be stored in lower
        /// case to be found there.
        /// </summary>
        public static readonly Dictionary<string, AdminPartner> AdminPartners;
        /// <summary>
        /// Maps each language to the partners that accept breaking news in it. It is built from
        /// AdminPartners, so a partner appears here only if it is also in that cache.
        /// </summary>
        public static readonly Dictionary<AdminLanguage, List<AdminPartner>> AdminPartnersWithBreakingNews;

        #endregion

        #region Private Fields

        private static readonly AdminDataType[] _publishableAdminDataType;

        #endregion

        #region Private class

        /// <summary>
        /// Identifies one ordered list that a set of modifications touches: partner, page priority,
        /// and the entity that scopes the list when the priority has one. SetOrderDates uses it as
        /// a dictionary key so that all changes to the same list are reordered together.
        /// </summary>
        private class BlockKey
        {
            #region Public Properties

            public AdminPartner Partner { get; set; }
            public AdminPagePriority Priority { get; set; }
            public IAdminReference Filter { get; set; }
            public AdminDataType? FilterDataType { get; set; }

            public bool HasFilter { get { return Filter != null; } }

            #endregion

            /// <summary>
            /// A filter is taken only when the page priority matches the kind of entity and that
            /// entity is set. For example, Priority Sport with a Sport present sets Filter to the
            /// Sport, while Priority Home leaves Filter null. FilterDataType comes from the linked
            /// object, not from the filter, and is later passed as the type to read. LinkedObject
            /// must be non-null here.
            /// </summary>
            public BlockKey(AdminPublicationPriorityModification prio)
            {
                Partner = prio.PublicationPriority.AdminPartner;
                Priority = prio.PublicationPriority.PagePriority;
                FilterDataType = prio.PublicationPriority.LinkedObject.DataType;

                if (Priority == AdminPagePriority.Event && prio.PublicationPriority.Event != null)
                    Filter = prio.PublicationPriority.Event;
                else if (Priority == AdminPagePriority.RecurringEvent && prio.PublicationPriority.RecurringEvent != null)
                    Filter = prio.PublicationPriority.RecurringEvent;
                else if (Priority == AdminPagePriority.Competition && prio.PublicationPriority.Competition != null)
                    Filter = prio.PublicationPriority.Competition;
                else
                {
                    if ((Priority == AdminPagePriority.Sport ||
                        Priority == AdminPagePriority.MAIN_STORY_MULTIPLE_SPORTS) &&
                        prio.PublicationPriority.Sport != null)
                        Filter = prio.PublicationPriority.Sport;
                    else if (Priority == AdminPagePriority.Family && 
                        prio.PublicationPriority.Family != null)
                        Filter = prio.PublicationPriority.Family;
                }
            }

            /// <summary>
            /// Keys are equal when partner and priority match and either both have no filter or
            /// both filters share data type and NetsportId. FilterDataType is not compared, so two
            /// modifications with different linked types on the same list fall into one block.
            /// </summary>
            public override bool Equals(object obj)
            {
                BlockKey key = obj as BlockKey;
                if (key == null)
                    return false;

                if ((HasFilter && key.HasFilter &&
                    (Filter.DataType == key.Filter.DataType) &&
                    (Filter.NetsportId == key.Filter.NetsportId)) ||
                    (!HasFilter && !key.HasFilter))
                {
                    return Partner.Equals(key.Partner) && Priority == key.Priority;
                }

                return false;
            }

            /// <summary>
            /// Only partner and priority feed the hash, which stays consistent with Equals. Keys
            /// that differ only by filter share a bucket, and Equals separates them.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = Partner.GetHashCode();
                hash ^= Priority.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Holds the modifications of one block, split so that removals can be taken out of the
        /// list before additions and moves are placed.
        /// </summary>
        private class BlockValue
        {
            public List<AdminPublicationPriorityModification> RemovedList = new List<AdminPublicationPriorityModification>();
            public List<AdminPublicationPriorityModification> AddedModifiedList = new List<AdminPublicationPriorityModification>();
        }

        /// <summary>
        /// Groups partners per story. Equality and hashing use StoryId only, so the same story in
        /// two languages compares equal. When compared with anything other than a StoryPublication,
        /// Equals falls back to reference equality.
        /// </summary>
        private class StoryPublication
        {
            public StoryPublication(int storyId, AdminLanguage language)
            {
                StoryId = storyId;
                Language = language;
                Partners = new List<AdminPartner>();
            }

            public int StoryId { get; set; }
            public AdminLanguage Language { get; set; }
            public IList<AdminPartner> Partners { get; set; }

            /// <summary>
            /// List.Contains and IndexOf in SaveAdminPublicationPriorites depend on this override
            /// to find an existing entry for the same story.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as StoryPublication;
                if (other == null)
                    return base.Equals(obj);

                return StoryId == other.StoryId;
            }

            public override int GetHashCode()
            {
                return StoryId.GetHashCode();
            }
        }

        #endregion

        #region Static Constructor

        /// <summary>
        /// Runs on first use of the type and performs two database reads. An exception thrown here
        /// surfaces as a TypeInitializationException on every later use of the class.
        /// </summary>
        static AdminPublicationFactory()
        {
            _publishableAdminDataType = new[] { AdminDataType.Document, 
                                                AdminDataType.Video, 
                                                AdminDataType.AdvStoryInt, 
                                                AdminDataType.Slideshow };
            // AdminPartners must be filled first, because GetAdminPartnersWithBreakingNews indexes
            // into it.
            AdminPartners = GetAdminPartners();
            AdminPartnersWithBreakingNews = GetAdminPartnersWithBreakingNews();   

        }

        #endregion

        #region AdminPartners Initialization

        /// <summary>
        /// Builds the partner cache from every partner row. When a code appears twice, the first
        /// row wins and a warning is logged. No rows, or a null result, gives an empty dictionary.
        /// The casts assume the name, code and both flag columns are non-null.
        /// </summary>
        private static Dictionary<string, AdminPartner> GetAdminPartners()
        {

            Query query = new Query();
            DataRowCollection rows = query.GetRowsFromSP(Database.Referentiel, PS_ADMIN_PARTNER);

            if (rows != null && rows.Count > 0)
            {
                var returnedPartners = new Dictionary<string, AdminPartner>(rows.Count);

                foreach (DataRow dr in rows)
                {
                    var adminpartner = new AdminPartner((string)dr["PAR_NAME_CH"],
                                                        (string)dr["PAR_CODE_CH"],
                                                        (bool)dr["HOME_CUSTOMISATION_BL"], 
                                                        (bool)dr["BREAKING_NEWS_BL"]);
                    // The key is the partner's Code property, so the uniqueness check is on the
                    // same value as the lookup.
                    if (!returnedPartners.ContainsKey(adminpartner.Code))
                        returnedPartners.Add(adminpartner.Code, adminpartner);
                    else
                        Log.Warn("Partner already added to cache: {0}", adminpartner.Code);

                }

                return returnedPartners;
            }

            return new Dictionary<string, AdminPartner>();
        }

        /// <summary>
        /// For each partner-language row, the partner is looked up in AdminPartners and appended to
        /// that language's list if it accepts breaking news. A code missing from AdminPartners
        /// throws KeyNotFoundException, which aborts type initialisation. No rows gives an empty
        /// dictionary.
        /// </summary>
        private static Dictionary<AdminLanguage, List<AdminPartner>> GetAdminPartnersWithBreakingNews()
        {
            Query query = new Query();
            DataRowCollection rows = query.GetRowsFromSP(Database.Referentiel, PS_ADMIN_PARTNER_LANGUAGE);

            if (rows != null && rows.Count > 0)
            {
                var returnedPartners = new Dictionary<AdminLanguage, List<AdminPartner>>();

                foreach (DataRow dr in rows)
                {
                    AdminPartner partner = AdminPartners[(string)dr["PAR_CODE_CH"]];
                    // Partners without breaking news are skipped before the language is read, so
                    // languages where no partner accepts it get no key at all.
                    if (!partner.BreakingNewsAccepted) continue;

                    var adminlanguage = (AdminLanguage)dr["LAN_ID"];
                    List<AdminPartner> listpartner;
                    // TryGetValue leaves listpartner null when the language has no list yet; that
                    // null is what triggers creating the list with this partner as its first
                    // element.
                    returnedPartners.TryGetValue(adminlanguage, out listpartner);
                    if (listpartner == null)
                        returnedPartners.Add(adminlanguage, new List<AdminPartner>(new[] { partner }));
                    else
                        listpartner.Add(partner);
                }

                return returnedPartners;
            }

            return new Dictionary<AdminLanguage, List<AdminPartner>>();
            
        }

        #endregion

        #region Get

        public AdminPublicationPriority[] GetAdminPublicationPriorities(AdminPartner partnerCode, 
            AdminLanguage language, 
            AdminPagePriority priority, 
            AdminDataType? typeToRecover, 
            IAdminReference filter, 
            DateTime referenceTime, 
            int maxCount,
            bool NeedRealLinkedEntity)
        {
            // The requested data type must allow this page priority according to
            // PagePriorityHelper; otherwise ArgumentOutOfRangeException is thrown before any query
            // is built.
            if (typeToRecover.HasValue && !PagePriorityHelper.GetPagePriorities(typeToRecover.Value).Contains(priority))
                throw new ArgumentOutOfRangeException("Priority", priority, string.Format("Invalid priority for specified data type ({0})", typeToRecover));

            Query query = new Query();
            query.CreateParameter("@PAR_CODE_CH", partnerCode.Code);
            query.CreateParameter("@LAN_ID", (int)language);

            // The page priority is expanded into the priorities it includes, and each one becomes
            // a single-column row of the integer table parameter. For example, two included
            // priorities give two rows, each holding one int.
            var prios = PagePriorityHelper.GetIncludedPriorities(priority);

            var prioArrayValues = new object[prios.Count][];
            for (int i = 0; i < prioArrayValues.Length; i++)
            {
                prioArrayValues[i] = new object[] { (int)prios[i] };
            }

            var tvp = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, prioArrayValues);
            query.CreateParameter("@TVP_PRI_ID", tvp);
            query.CreateParameter("@MAX_COUNT", maxCount);

            // The type parameter is sent only for Story or a publishable type. A null type, or any
            // other type, leaves @TYPE_NU out of the call.
            if (typeToRecover != null &&
                (typeToRecover == AdminDataType.Story ||
                _publishableAdminDataType.Contains(typeToRecover.Value)))
            {
                query.CreateParameter("@TYPE_NU", (int)typeToRecover.Value);
            }
            // When the page priority demands a filter type, the filter must be non-null and of
            // exactly that type. Otherwise ArgumentNullException or ArgumentOutOfRangeException is
            // thrown.
            AdminDataType? filterTypes = PagePriorityHelper.GetDataTypeFilter(priority);
            if (filterTypes != null)
            {
                if (filter == null)
                    throw new ArgumentNullException("Filter", "Null Filter Specified for priority " + priority);

                if (filter.DataType != filterTypes.Value)
                    throw new ArgumentOutOfRangeException("Filter", filter, string.Format("Invalid Filter Specified for priority {0}", priority));

                // The parameter name is built from QueryHelper.GetTypeString for the filter's
                // type. The filter must also implement IAdminIdentifier, or the cast throws
                // InvalidCastException.
                switch (filter.DataType)
                {
                    case AdminDataType.Sport:
                    case AdminDataType.Competition:
                    case AdminDataType.Family:
                    case AdminDataType.Event:
                    case AdminDataType.RecurringEvent:
                        query.CreateParameter("@" + QueryHelper.GetTypeString(filter.DataType), ((IAdminIdentifier)filter).NetsportId);
                        break;
                }
            }
            DataRowCollection rows = query.GetRowsFromSP(Database.Web, PS_ADMIN_PRIORITY);

            if (rows != null && rows.Count > 0)
            {
                var publicationPriorities = new AdminPublicationPriority[rows.Count];
                for (int i = 0; i < publicationPriorities.Length; i++)
                {
                    DataRow row = rows[i];

                    // Order is the row index plus one, so it reflects the order in which the
                    // procedure returns rows rather than any stored position number.
                    AdminPublicationPriority publicationPriority = BuildAdminPublicationPriorityFromDataRow(partnerCode.Code, language, row, i + 1);
                    // LinkedObject is set only for Story or publishable types, because
                    // BuildAdminPublicationPriorityFromDataRow does not fill it. Callers that read
                    // LinkedObject from the result, as SetOrderDates does, need such a type.
                    if (typeToRecover != null &&
                        (typeToRecover == AdminDataType.Story ||
                        _publishableAdminDataType.Contains(typeToRecover.Value)))
                    {
                        // True loads the full localized entity through AdminEntityF, with one call
                        // per row. False builds a light AdminEntityLocalized that carries only the
                        // type and the id.
                        if (NeedRealLinkedEntity)
                        {
                            // A null TYP_ID marks a plain story row, whose id is read from the
                            // story column. The boxed TYP_ID must be an int, since it is unboxed
                            // as int before being narrowed to short and converted to the enum.
                            if (row["TYP_ID"] != DBNull.Value)
                                publicationPriority.LinkedObject = AdminEntityF.GetAdminEntityLocalized((AdminDataType)(short)(int)row["TYP_ID"], (int)row["NETSPORT_ID"], language);
                            else
                                publicationPriority.LinkedObject = AdminEntityF.GetAdminEntityLocalized(AdminDataType.Story, (int)row[QueryHelper.GetTypeString(AdminDataType.Story)], language);
                        }
                        else
                        {
                            if (row["TYP_ID"] != DBNull.Value)
                                publicationPriority.LinkedObject = new AdminEntityLocalized((AdminDataType)(short)(int)row["TYP_ID"], language) { NetsportId = (int)row["NETSPORT_ID"] };
                            else
                                publicationPriority.LinkedObject = new AdminEntityLocalized(AdminDataType.Story, language) { NetsportId = (int)row[QueryHelper.GetTypeString(AdminDataType.Story)] };
                        }
                    }
                    publicationPriorities[i] = publicationPriority;
                }

                return publicationPriorities;
            }

            return null;
        }
        public AdminPublicationPriority[] GetAdminPublicationPriorities(AdminPartner partnerCode,
            AdminLanguage language,
            AdminPagePriority priority,
            AdminDataType? typeToRecover,
            IAdminReference filter,
            DateTime referenceTime,
            int maxCount,
            bool NeedRealLinkedEntity,
            bool isLatestNews)
        {
            // Same data-type check as the other overload; it throws before isLatestNews or the
            // filter are considered.
            if (typeToRecover.HasValue && !PagePriorityHelper.GetPagePriorities(typeToRecover.Value).Contains(priority))
                throw new ArgumentOutOfRangeException("Priority", priority, string.Format("Invalid priority for specified data type ({0})", typeToRecover));

            Query query = new Query();
            query.CreateParameter("@PAR_CODE_CH", partnerCode.Code);
            query.CreateParameter("@LAN_ID", (int)language);
            // Convert.ToByte turns true into 1 and false into 0.
            query.CreateParameter("@LATEST", Convert.ToByte(isLatestNews));

            var prios = PagePriorityHelper.GetIncludedPriorities(priority);

            var prioArrayValues = new object[prios.Count][];
            for(int i=0; i < prioArrayValues.Length; i++)
            {
                prioArrayValues[i] = new object[] {(int) prios[i]};
            }
            
            var tvp = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, prioArrayValues);
            query.CreateParameter("@TVP_PRI_ID", tvp);
            query.CreateParameter("@MAX_COUNT", maxCount);

            if (typeToRecover != null &&
                (typeToRecover == AdminDataType.Story ||
                _publishableAdminDataType.Contains(typeToRecover.Value)))
            {
                query.CreateParameter("@TYPE_NU", (int)typeToRecover.Value);
            }
            // Any filter of one of the five listed types adds its parameter, whatever the page
            // priority. A filter of another type is ignored silently, and a null filter adds
            // nothing.
            if(filter != null)
            {
                switch(filter.DataType)
                {
                    case AdminDataType.Sport:
                    case AdminDataType.Competition:
                    case AdminDataType.Family:
                    case AdminDataType.Event:
                    case AdminDataType.RecurringEvent:
                        query.CreateParameter("@" + QueryHelper.GetTypeString(filter.DataType), ((IAdminIdentifier)filter).NetsportId);
                        break;
                }
            }
            // Both overloads call the same procedure name. The extra @LATEST parameter is the only
            // thing that tells the two kinds of call apart.
            DataRowCollection rows = query.GetRowsFromSP(Database.Web, PS_ADMIN_PRIORITY);

            if (rows != null && rows.Count > 0)
            {
                var publicationPriorities = new AdminPublicationPriority[rows.Count];
                for (int i = 0; i < publicationPriorities.Length; i++)
                {
                    DataRow row = rows[i];

                    // Row handling from here on matches the other overload, including the 1-based
                    // Order and the rule for when LinkedObject is filled.
                    AdminPublicationPriority publicationPriority = BuildAdminPublicationPriorityFromDataRow(partnerCode.Code, language, row, i + 1);
                    if (typeToRecover != null && 
                        (typeToRecover == AdminDataType.Story ||
                        _publishableAdminDataType.Contains(typeToRecover.Value)))
                    {
                        if(NeedRealLinkedEntity)
                        {
                            if (row["TYP_ID"] != DBNull.Value)
                                publicationPriority.LinkedObject = AdminEntityF.GetAdminEntityLocalized((AdminDataType)(short)(int)row["TYP_ID"], (int)row["NETSPORT_ID"], language);
                            else
                                publicationPriority.LinkedObject = AdminEntityF.GetAdminEntityLocalized(AdminDataType.Story, (int)row[QueryHelper.GetTypeString(AdminDataType.Story)], language);
                        }
                        else
                        {
                            if (row["TYP_ID"] != DBNull.Value)
                                publicationPriority.LinkedObject = new AdminEntityLocalized((AdminDataType)(short)(int)row["TYP_ID"], language) { NetsportId = (int)row["NETSPORT_ID"] };
                            else
                                publicationPriority.LinkedObject = new AdminEntityLocalized(AdminDataType.Story, language) { NetsportId = (int)row[QueryHelper.GetTypeString(AdminDataType.Story)] };
                        }
                    }
                    publicationPriorities[i] = publicationPriority;
                }

                return publicationPriorities;
            }

            return null;
        }

         /// <summary>
         /// Assigns an OrderDate to every Added or Modified entry, computed against the list as it
         /// is currently stored. The method also appends Modified entries to priorityModifications
         /// itself for neighbours whose dates it re-spreads, so the caller's list can grow. The
         /// grouping loop finishes before anything is appended, so the appended entries are not
         /// grouped or placed again.
         /// </summary>
         public void SetOrderDates(List<AdminPublicationPriorityModification> priorityModifications, AdminLanguage language)
         {
             // Regroupement des changements par page et par partenaire
             var listsModified = new Dictionary<BlockKey, BlockValue>();
             // Removed entries go to RemovedList; Added and Modified entries both go to
             // AddedModifiedList.
             foreach (var prio in priorityModifications)
             {
                 var blockKey = new BlockKey(prio);
                 BlockValue blockValue;
                 if (!listsModified.TryGetValue(blockKey, out blockValue))
                 {
                     blockValue = new BlockValue();
                     listsModified[blockKey] = blockValue;
                 }
                 if (prio.Type == PublicationPriorityModificationType.Removed)
                     blockValue.RemovedList.Add(prio);
                 else
                     blockValue.AddedModifiedList.Add(prio);
             }

            // Pour chaque liste, exécution de la méthode de reordonnement
             foreach (var list in listsModified)
             {
                 // A block with only removals is skipped, so no dates are recomputed around the
                 // gap it leaves.
                 if (list.Value.AddedModifiedList.Count <= 0) continue;

                 // The read covers down to the lowest requested position plus one row for each
                 // removed entry, so removals do not shorten the list read before the target
                 // positions. A read that returns no rows gives an empty list.
                 var priorityList =
                     (GetAdminPublicationPriorities(list.Key.Partner, language, list.Key.Priority,
                                                   list.Key.FilterDataType, list.Key.Filter, DateTime.MinValue,
                                                   list.Value.AddedModifiedList.Max(t => t.PublicationPriority.Order) +
                                                   list.Value.RemovedList.Count() + 1, false) ?? new AdminPublicationPriority[0]).
                                                                             ToList();
                 // Entries are matched by partner plus linked object id and type. An entry being
                 // removed that is not in the rows read is ignored.
                 foreach (var item in list.Value.RemovedList)
                 {
                     var elt = priorityList.FirstOrDefault(p => p.AdminPartner.Equals(item.PublicationPriority.AdminPartner) &&
                                                                p.LinkedObject.NetsportId ==
                                                                item.PublicationPriority.LinkedObject.NetsportId &&
                                                                p.LinkedObject.DataType ==
                                                                item.PublicationPriority.LinkedObject.DataType);
                     if (elt != null) priorityList.Remove(elt);
                 }
                 // Entries being added or moved are taken out first, so that a moved entry is not
                 // counted at its old position when its new position is computed.
                 foreach (var toAdd in list.Value.AddedModifiedList)
                 {
                     var elt = priorityList.FirstOrDefault(p => p.AdminPartner.Equals(toAdd.PublicationPriority.AdminPartner) &&
                                                                p.LinkedObject.NetsportId == toAdd.PublicationPriority.LinkedObject.NetsportId &&
                                                                p.LinkedObject.DataType == toAdd.PublicationPriority.LinkedObject.DataType);
                     if (elt != null) priorityList.Remove(elt);
                 }
                 // Placing entries in ascending Order lets each insert account for the earlier
                 // ones. With list [a,b,c,d], Order 2 gets a date between a and b and goes to
                 // index 1, giving [a,x,b,c,d]. Order 4 is then computed from b and c and inserted
                 // at index 3, giving [a,x,b,y,c,d].
                 foreach (var prio in list.Value.AddedModifiedList.OrderBy(prio => prio.PublicationPriority.Order))
                 {
                     // ComputeOrderDate is called before the insert, so it sees the neighbours
                     // that the new entry will sit between.
                     prio.PublicationPriority.OrderDate = ComputeOrderDate(prio.PublicationPriority.Order, priorityList.ToArray());
                     // An Order beyond the list's current length appends at the end.
                     priorityList.Insert(Math.Min(prio.PublicationPriority.Order - 1, priorityList.Count), prio.PublicationPriority);
                 }
                 // The inserted entries are the same objects held by the modifications, so a
                 // re-spread here can overwrite an OrderDate that was just computed, and the
                 // modification sees the new value.
                 CheckAdminPublicationPrioritiesOrderAndAddModfiedToList(priorityList.ToArray(), list.Key.Priority, priorityModifications);
             }

        }

         /// <summary>
         /// Walks the list in order, treating entries of a different page priority as boundaries
         /// that split it into runs. If any two consecutive entries of a run are closer than the
         /// minimum gap for the priority, the whole run is re-spread. A run that ends at a boundary
         /// is spread between its highest date and the boundary's date, with both limits excluded.
         /// The last run is spread between its highest date and its own last date, with that limit
         /// included. A null array does nothing.
         /// </summary>
         public void CheckAdminPublicationPrioritiesOrderAndAddModfiedToList(AdminPublicationPriority[] prioritiesToCheck,
                                                                            AdminPagePriority priority,
                                                                            List<AdminPublicationPriorityModification> listToBePopulated)
         {
             if (prioritiesToCheck == null) return;
             var skew = getECART_MIN(priority);
             // Both of these are reset at each boundary; the flag keeps the first entry of a run
             // from being compared with anything.
             DateTime lastDateOrder = DateTime.MaxValue;
             bool lastDateOrderAssigned = false;
             var toBeReordered = new List<AdminPublicationPriority>();
             // The first run starts from the current time, so its upper bound is the later of now
             // and its highest date. Later runs start from the boundary entry's date.
             DateTime maxDateOrder = DateTime.Now;
             bool differenceOnDateOrder = false;

             for (int i = 0; i < prioritiesToCheck.Length; i++)
             {
                 var prio = prioritiesToCheck[i];
                 // A boundary entry closes the current run: the run is re-spread if it was
                 // flagged, then everything resets and the boundary's date becomes the next run's
                 // starting maximum.
                 if (prio.PagePriority != priority)
                 {
                     if (differenceOnDateOrder)
                     {
                         ReOrderPriorities(toBeReordered, maxDateOrder, prio.OrderDate, false, listToBePopulated);
                         differenceOnDateOrder = false;
                     }
                     toBeReordered.Clear();
                     lastDateOrder = DateTime.MinValue;
                     lastDateOrderAssigned = false;
                     maxDateOrder = prio.OrderDate;
                     continue;
                 }

                 // The gap is the previous date minus this one. With Home's 500 ms, a previous
                 // date of 12:00:00.800 and a current one of 12:00:00.500 give 300 ms, which flags
                 // the run. An entry dated later than the one before it gives a negative gap and
                 // is flagged as well.
                 if (lastDateOrderAssigned && lastDateOrder.Subtract(prio.OrderDate) < skew)
                     differenceOnDateOrder = true;

                 if (prio.OrderDate > maxDateOrder)
                     maxDateOrder = prio.OrderDate;

                 lastDateOrder = prio.OrderDate;
                 lastDateOrderAssigned = true;
                 toBeReordered.Add(prio);
             }
             // The flag is set only after a run holds at least two entries, so the last element
             // read here exists.
             if (differenceOnDateOrder)
             {
                 ReOrderPriorities(toBeReordered, maxDateOrder, toBeReordered[toBeReordered.Count - 1].OrderDate, true, listToBePopulated);
                 differenceOnDateOrder = false;
                 toBeReordered.Clear();
             }

         }


        /// <summary>
        /// Fonction qui retourne le décalage minimal de la date d'une priorité par rapport à ses voisines en fonction de la priorité
        /// </summary>
        /// <param name="priority">Priorité de la page</param>
        /// <returns>TimeSpan : Ecart minimal entre 2 autres priorités</returns>
        private TimeSpan getECART_MIN(AdminPagePriority priority)
        {
            // Any page priority not named in the switch keeps this one-second minimum.
            TimeSpan skew = TimeSpan.FromSeconds(1);

            switch (priority)
            {
                case AdminPagePriority.Home:
                    skew = TimeSpan.FromMilliseconds(500);
                    break;
                case AdminPagePriority.Family:
                    skew = TimeSpan.FromMilliseconds(60);
                    break;
                case AdminPagePriority.Sport:
                case AdminPagePriority.MAIN_STORY_MULTIPLE_SPORTS:
                    skew = TimeSpan.FromMilliseconds(60);
                    break;
                case AdminPagePriority.Competition:
                    skew = TimeSpan.FromMilliseconds(18);
                    break;
                case AdminPagePriority.RecurringEvent:
                    skew = TimeSpan.FromMilliseconds(5);
                    break;
                case AdminPagePriority.Event:
                    skew = TimeSpan.FromMilliseconds(2);
                    break;
            }
            return skew;
        }

         /// <summary>
         /// Fonction de réordonnement des priorités présent dans une liste
         /// </summary>
         /// <param name="maxDate">Date maximale de la portion de liste à traiter</param>
         /// <param name="minDate">Date minimale de la portion de liste à traiter</param>
         /// <param name="includeLimit">le traitement doit il inclure les valeurs extrèmes (true) ou les exclure (false)</param>
         private void ReOrderPriorities(List<AdminPublicationPriority> priorities,
                                        DateTime MaxDate, DateTime MinDate,
                                        bool includeLimit,
                                        List<AdminPublicationPriorityModification> listToBePopulated)
         {
             // The log reads the first element, so the list must be non-empty; callers only get
             // here with runs of at least two entries.
             Log.Info("REORDERING {4} story priorities between {0} and {1} for partner/priority {2}/{3}",
                      MinDate.ToString("dd/MM/yy hh:mm:ss.fff"), MaxDate.ToString("dd/MM/yy hh:mm:ss.fff"),
                      priorities[0].AdminPartner, priorities[0].PagePriority, priorities.Count);
             // With limits excluded, the span is divided into count plus one steps so that no
             // entry lands on either limit. For example, a one-second span with 3 entries gives
             // steps of 250 ms, at .750, .500 and .250 below the top. With limits included the
             // step is about 333 ms, and the last entry lands on MinDate.
             int outLimit = (includeLimit) ? 0 : 1;
             var dateOrderSkew = TimeSpan.FromMilliseconds(MaxDate.Subtract(MinDate).TotalMilliseconds / (priorities.Count + outLimit));
             var maxDateToApply = MaxDate;
             for (int i = 0; i < priorities.Count; i++)
             {
                 // Each entry is placed one step below the previous one, starting from MaxDate, so
                 // the list order is kept while the gaps become even.
                 priorities[i].OrderDate = maxDateToApply.Subtract(dateOrderSkew);
                 maxDateToApply = priorities[i].OrderDate;
                 // A Modified entry is added only when no existing modification has the same
                 // partner, compared with ==, and the same linked object id and type. Entries that
                 // are already present see the new date through the shared object.
                 if(listToBePopulated != null && !listToBePopulated.Any(p => 
                                                                     p.PublicationPriority.AdminPartner == priorities[i].AdminPartner &&
                                                                p.PublicationPriority.LinkedObject.NetsportId ==
                                                                priorities[i].LinkedObject.NetsportId &&
                                                                p.PublicationPriority.LinkedObject.DataType ==
                                                                priorities[i].LinkedObject.DataType))
                     listToBePopulated.Add(new AdminPublicationPriorityModification(PublicationPriorityModificationType.Modified, priorities[i]));
             }
         }

         /// <summary>
         /// Reads every priority held by one entity in one language, across all partners. The
         /// partner comes from each row's code, and LinkedObject is always loaded in full. Order is
         /// the row's position in this mixed result, not its position in any page list. The method
         /// returns null when there are no rows.
         /// </summary>
         public AdminPublicationPriority[] GetEntityAdminPublicationPriorities(AdminLanguage language, int netsportId, AdminDataType dataType)
         {
             Query query = new Query();
             query.CreateParameter("@LAN_ID", (int)language);
             query.CreateParameter("@TYPE_NU", (int)dataType);
             query.CreateParameter("@NETSPORT_ID", netsportId);
             DataRowCollection rows = query.GetRowsFromSP(Database.Web, PS_ADMIN_ENTITY_PRIORITY);
             if (rows != null && rows.Count > 0)
             {
                 var publicationPriorities = new AdminPublicationPriority[rows.Count];
                 for (int i = 0; i < publicationPriorities.Length; i++)
                 {
                     DataRow row = rows[i];

                     AdminPublicationPriority publicationPriority = BuildAdminPublicationPriorityFromDataRow((string)row["PAR_CODE_CH"], language, row, i + 1);
                     // The linked type and id are used only when both columns are non-null;
                     // otherwise the row is treated as a plain story.
                     if (row["NETSPORT_ID"] != DBNull.Value && row["TYP_ID"] != DBNull.Value)
                     {
                         publicationPriority.LinkedObject = AdminEntityF.GetAdminEntityLocalized((AdminDataType)(short)(int)row["TYP_ID"], (int)row["NETSPORT_ID"], language);
                     }
                     else
                     {
                         publicationPriority.LinkedObject = AdminEntityF.GetAdminEntityLocalized(AdminDataType.Story, (int)row[QueryHelper.GetTypeString(AdminDataType.Story)], language);
                     }

                     publicationPriorities[i] = publicationPriority;
                 }

                 return publicationPriorities;
             }

             return null;

         }

        /// <summary>
        /// Only the first row is used. SPR_FIXED_POSITION_NU must be stored as a byte and the story
        /// column as an int. The method returns null when the partner has no row.
        /// </summary>
        public AdminFixedStoryInfos GetAdminPriorityFixedPosition(AdminLanguage language, AdminPartner partner)
        {
            Query query = new Query();
            query.CreateParameter("@LAN_ID", (int)language);
            query.CreateParameter("@PAR_CODE_CH", partner.Code);
            DataRowCollection rows = query.GetRowsFromSP(Database.Web, PS_ADMIN_PRIORITY_FIXED_POSITION);
            if (rows != null && rows.Count > 0)
            {
                return new AdminFixedStoryInfos((byte)rows[0]["SPR_FIXED_POSITION_NU"]) { NetsportId = (int)rows[0][QueryHelper.GetTypeString(AdminDataType.Story)] };
            }
            else
                return null;
        }

        /// <summary>
        /// For each partner with a fixed-position story, finds that story's priority for the same
        /// partner and, if it carries a FixedPosition, returns it as Modified with Order set to the
        /// fixed position. Nothing is written to the database. A null input gives null; otherwise
        /// the result may be empty.
        /// </summary>
        public List<AdminPublicationPriorityModification> FindFixedStory(AdminPublicationPartner[] publicationPartners, AdminLanguage language)
        {
            if (publicationPartners != null)
            {
                var modifiedStories = new List<AdminPublicationPriorityModification>();
                foreach (AdminPublicationPartner partner in publicationPartners)
                {
                    AdminFixedStoryInfos fixedPosition = GetAdminPriorityFixedPosition(language, partner.Partner);
                    if (fixedPosition != null)
                    {
                        AdminPublicationPriority[] prioritiesToChange = GetEntityAdminPublicationPriorities(language, fixedPosition.NetsportId, AdminDataType.Story);
                        if (prioritiesToChange != null)
                        {
                            // Only the first priority of the story for this partner is considered,
                            // even when the story sits on several page priorities for that
                            // partner.
                            AdminPublicationPriority prioToModified = prioritiesToChange.FirstOrDefault(p => p.AdminPartner.Equals(partner.Partner));
                            if (prioToModified != null && prioToModified.FixedPosition != null)
                            {
                                prioToModified.Order = fixedPosition.FixedPosition;
                                var modifiedPriority = new AdminPublicationPriorityModification(PublicationPriorityModificationType.Modified, prioToModified);
                                modifiedStories.Add(modifiedPriority);
                            }
                            
                        }
                    }
                }

                return modifiedStories;
            }

            return null;
        }

         /// <summary>
         /// Writes a batch of changes in a single procedure call, passing added and modified rows
         /// in one table and removed (story id, partner code) pairs in another. The display rows
         /// are updated afterwards. OrderDate must already be set for added and modified entries,
         /// because a MinValue date is written as null.
         /// </summary>
         public void SaveAdminPublicationPriorites(IEnumerable<AdminPublicationPriorityLocalizedModification> priorityModifications, AdminUserListable user)
         {
             var prioritiesByLanguage = new Dictionary<AdminLanguage, List<AdminPublicationPriority>>();

             var publications = new List<StoryPublication>();
             var unPublications = new List<StoryPublication>();

             var valuesAddedModified = new List<object[]>();

             var addedModified = new List<AdminPublicationPriority>();
             var removed = new List<AdminPublicationPriority>();

             Query query = new Query();
             query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

             var tempRemovedList = new List<object[]>();
             foreach (AdminPublicationPriorityLocalizedModification modification in priorityModifications)
             {
                 AdminPublicationPriority current = modification.PublicationPriority;

                 if (!prioritiesByLanguage.ContainsKey(modification.Language))
                     prioritiesByLanguage.Add(modification.Language, new List<AdminPublicationPriority>());

                 prioritiesByLanguage[modification.Language].Add(current);

                 // Added and Modified entries produce the same row and both go to addedModified.
                 // Removed entries go only to the removed lists. Any other modification type is
                 // grouped by language and nothing more.
                 switch (modification.Type)
                 {
                     case PublicationPriorityModificationType.Added:
                         var story = new StoryPublication(current.NetsportStoryId, modification.Language);
                         if (publications.Contains(story))
                             story = publications[publications.IndexOf(story)];
                         else
                             publications.Add(story);

                         story.Partners.Add(current.AdminPartner);

                         AddToAddedModifiedValues(valuesAddedModified, current);
                         addedModified.Add(current);
                         break;
                     case PublicationPriorityModificationType.Modified:
                         AddToAddedModifiedValues(valuesAddedModified, current);
                         addedModified.Add(current);
                         break;
                     case PublicationPriorityModificationType.Removed:
                         story = new StoryPublication(current.NetsportStoryId, modification.Language);
                         if (unPublications.Contains(story))
                             story = unPublications[unPublications.IndexOf(story)];
                         else
                             unPublications.Add(story);

                         story.Partners.Add(current.AdminPartner);
                         tempRemovedList.Add(new object[]
                                   {
                                       current.NetsportStoryId,
                                       current.AdminPartner.Code
                                   });
                         removed.Add(current);
                         break;
                 }
             }

             var removedList = tempRemovedList.ToArray();

             // Both table parameters are always built and sent, even when one of them is empty.
             // Their column layouts are defined by the DataTableHelper constants.
             var tvp_Removed = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, removedList);
             var tvp_AddModify = Query.CreateParameterDatatable(DataTableHelper.TVP_ZSPL_STORY_PRIORITY_LIST, valuesAddedModified.ToArray());
             query.CreateParameter("@TVP_ADDMODIFY", tvp_AddModify);
             query.CreateParameter("@TVP_REMOVED", tvp_Removed);
             query.ExecuteProcedure(Database.Web, PI_ADMIN_PRIORITY);
             // The display rows are written after the priorities, in a separate call that is
             // skipped when no entry qualifies.
             SavePublicationDisplay(addedModified, removed);

         }

         /// <summary>
         /// For each story, records the lists it was on, unpublishes it, and builds fresh
         /// priorities from the requested ones using the story's current associations and computed
         /// order dates. After the loop, every new priority is written in one call, together with
         /// any neighbours whose dates were re-spread, followed by their display rows. Each story's
         /// unpublish is its own call, so stories already processed stay unpublished if a later
         /// step throws.
         /// </summary>
         public void Publish(AdminPublicationWizardStoryInfos[] storyPublicationInfos, AdminUserListable user)
         {
             var prioritiesByLanguage = new Dictionary<AdminLanguage, List<AdminPublicationPriority>>();

             var affectedLists = new Dictionary<AdminDataType, Dictionary<string, List<AdminPartner>>>();
             var failuredBroadcasts = new List<AdminPublicationWizardStoryInfos>();
             var modifiedStories = new List<AdminPublicationPriorityModification>();

             Dictionary<AdminDataType, Dictionary<string, List<AdminPartner>>> tempAffectedLists;
             Query query;
             List<AdminPublicationPriority> addedModified;

             foreach (AdminPublicationWizardStoryInfos story in storyPublicationInfos)
             {
                 // The current lists are read before UnPublish, because afterwards the story would
                 // have no entries to read. A story with no current lists is recorded in
                 // failuredBroadcasts.
                 tempAffectedLists = GetStoryPublicationLists(story.StoryId, story.Language);
                 if (tempAffectedLists == null || tempAffectedLists.Count == 0)
                     failuredBroadcasts.Add(story);
                 else
                     MergeAffectedLists(affectedLists, tempAffectedLists);
                 // Unpublishing first keeps the story's old entries out of the lists read below,
                 // so they are not counted when new positions are chosen.
                 UnPublish(story.StoryId, story.Language, user);

                 IBaseAdminAssociationInfo[] topicInfos = AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, story.StoryId, story.Language, AdminDataType.Topic);
                 IBaseAdminAssociationInfo[] spoInfos = AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, story.StoryId, story.Language, AdminDataType.Sport);
                 IBaseAdminAssociationInfo[] evtInfos = AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, story.StoryId, story.Language, AdminDataType.Event);
                 IBaseAdminAssociationInfo[] subInfos = AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, story.StoryId, story.Language, AdminDataType.Family);
                 IBaseAdminAssociationInfo[] comInfos = AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, story.StoryId, story.Language, AdminDataType.Competition);
                 
                 // Topic and Sport are indexed directly, so every story must have at least one of
                 // each. Event, Family and Competition are optional, and when there are several
                 // only the first is used.
                 IAdminLocalized topic = topicInfos[0].Entity;
                 IAdminLocalized spo = spoInfos[0].Entity;
                 IAdminLocalized evt = (evtInfos != null && evtInfos.Length > 0) ? evtInfos[0].Entity : null;
                 IAdminLocalized sub = (subInfos != null && subInfos.Length > 0) ? subInfos[0].Entity : null;
                 IAdminLocalized com = (comInfos != null && comInfos.Length > 0) ? comInfos[0].Entity : null;
                 IAdminLocalized recurEvt = null;
                 if(evt != null)
                 {
                     // The recurring event is reached through the story's event, not through the
                     // story itself.
                     IBaseAdminAssociationInfo[] recurEvtInfo = AdminEntityF.GetAdminEntityAssociations(AdminDataType.Event, evt.NetsportId, story.Language, AdminDataType.RecurringEvent);
                     if (recurEvtInfo != null && recurEvtInfo.Length > 0)
                         recurEvt = recurEvtInfo[0].Entity;
                 }

              foreach (AdminEntityPriority oldPrio in story.Priorities)
                 {
                     var priority = new AdminPublicationPriority(oldPrio.Order) { AdminPartner = oldPrio.AdminPartner, Event = evt, RecurringEvent = recurEvt, Competition = com, Family = sub, NetsportStoryId = story.StoryId, PagePriority = oldPrio.PagePriority, Sport = spo, Topic = topic, VisibilityEndDate = oldPrio.VisibilityEndDate, VisibilityStartDate = oldPrio.VisibilityStartDate, HasPicture = oldPrio.HasPicture, PictureFormat = oldPrio.PictureFormat, HideBreadcrumb = oldPrio.HideBreadcrumb, IsTwinned = oldPrio.IsTwinned };
                     AdminDataType? dataType;
                     // Without an associated entity the story itself is linked. Otherwise the
                     // entity is linked, and its type is the one used to read the current list.
                     if (story.AssociatedEntity == null)
                     {
                         priority.LinkedObject = new AdminEntityLocalized(AdminDataType.Story, story.Language) { NetsportId = story.StoryId };
                         dataType = AdminDataType.Story;
                     }
                     else
                     {
                         priority.LinkedObject = new AdminEntityLocalized(story.AssociatedEntity.DataType, story.Language) { NetsportId = story.AssociatedEntity.NetsportId };
                         dataType = story.AssociatedEntity.DataType;
                     }
                  
                     // Order 0 gets a fixed early date and a ticker topic gets MinValue, which is
                     // written as null. Neither reads the current list. Every other Order is
                     // placed among the entries that are already there.
                     if (priority.Order == 0)
                         priority.OrderDate = new DateTime(2000, 01, 01);
                     else if (AdminStoryEntity.IsTicker(topic.NetsportId))
                         priority.OrderDate = DateTime.MinValue;
                     else
                     {
                         // The filter is the story's own association that matches the page
                         // priority's filter type. If the story lacks that association, the filter
                         // stays null and GetAdminPublicationPriorities throws
                         // ArgumentNullException.
                         IAdminReference filter = null;
                         AdminDataType? ptFilter = PagePriorityHelper.GetDataTypeFilter(oldPrio.PagePriority);
                         if(ptFilter != null)
                         {
                             switch(ptFilter.Value)
                             {
                                 case AdminDataType.Competition:
                                     filter = com;
                                     break;
                                 case AdminDataType.Family:
                                     filter = sub;
                                     break;
                                 case AdminDataType.Sport:
                                     filter = spo;
                                     break;
                                 case AdminDataType.RecurringEvent:
                                     filter = recurEvt;
                                     break;
                                 case AdminDataType.Event:
                                     filter = evt;
                                     break;
                             }
                         }
                         // Only Order rows are read, which is enough for ComputeOrderDate: a
                         // position inside the list needs the rows at Order-1 and Order-2, and a
                         // shorter list means appending after its last row.
                         AdminPublicationPriority[] currentPrioritiesForPartner = GetAdminPublicationPriorities(oldPrio.AdminPartner, story.Language, oldPrio.PagePriority, dataType, filter, DateTime.Now, priority.Order, false);
                         // The spacing check runs before the date is computed, so ComputeOrderDate
                         // interpolates between dates that have already been re-spread.
                         CheckAdminPublicationPrioritiesOrderAndAddModfiedToList(currentPrioritiesForPartner, oldPrio.PagePriority, modifiedStories);
                         priority.OrderDate = ComputeOrderDate(priority.Order, currentPrioritiesForPartner);
                     }

                     if (!prioritiesByLanguage.ContainsKey(story.Language))
                         prioritiesByLanguage.Add(story.Language, new List<AdminPublicationPriority>());
                     prioritiesByLanguage[story.Language].Add(priority);
                 }
             }

             // The lists affected by the new priorities are merged with those recorded before
             // unpublishing, so both old and new lists end up in affectedLists.
             tempAffectedLists = FillAffectedLists(prioritiesByLanguage);
             MergeAffectedLists(affectedLists, tempAffectedLists);

             query = new Query();
             query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

             addedModified = new List<AdminPublicationPriority>();
             foreach (var pristAdd in prioritiesByLanguage.Values )
             {
                 addedModified.AddRange(pristAdd);
             }
             // A re-spread neighbour is written only if no new priority already covers the same
             // partner and linked object; for such a match the new priority's row is the one sent.
             foreach (var itemToAdd in modifiedStories)
             {
                 if(addedModified != null && !addedModified.Any(p => p.AdminPartner == itemToAdd.PublicationPriority.AdminPartner &&
                              p.LinkedObject.NetsportId == itemToAdd.PublicationPriority.LinkedObject.NetsportId &&
                              p.LinkedObject.DataType == itemToAdd.PublicationPriority.LinkedObject.DataType))
                    addedModified.Add(itemToAdd.PublicationPriority);
                 
             }


             // Same eleven-column layout as AddToAddedModifiedValues. MinValue dates become null,
             // and Topic and Sport must be non-null.
             object[][] valuesAddedModified = new object[addedModified.Count][];
             for (int i = 0; i < valuesAddedModified.Length; i++)
             {
                 AdminPublicationPriority current = addedModified[i];
                 valuesAddedModified[i] = new object[]
                                              {
                                                  current.NetsportStoryId,
                                                  (int) current.PagePriority,
                                                  current.AdminPartner.Code,
                                                  current.OrderDate == DateTime.MinValue ? null : (DateTime?)current.OrderDate,
                                                  current.VisibilityStartDate == DateTime.MinValue ? null : (DateTime?)current.VisibilityStartDate,
                                                  current.VisibilityEndDate == DateTime.MinValue ? null : (DateTime?)current.VisibilityEndDate,
                                                  current.Topic.NetsportId,
                                                  current.Sport.NetsportId,
                                                  (current.Event == null) ? null : (int?)current.Event.NetsportId,
                                                  (current.Family == null) ? null : (int?)current.Family.NetsportId,
                                                  current.FixedPosition == null ? null : current.FixedPosition
                                              };
             }

             DataTable tvp_AddModify = Query.CreateParameterDatatable(DataTableHelper.TVP_ZSPL_STORY_PRIORITY_LIST, valuesAddedModified);
             query.CreateParameter("@TVP_ADDMODIFY", tvp_AddModify);
             // No removed table is passed here, because UnPublish has already deleted the stories'
             // previous priorities.
             query.ExecuteProcedure(Database.Web, PI_ADMIN_PRIORITY);

             // The removed list is empty because DeletePublicationDisplay already ran for each
             // story inside UnPublish.
             SavePublicationDisplay(addedModified, new List<AdminPublicationPriority>());

         }

         /// <summary>
         /// Function to compute an orderDate from current priorities
         /// </summary>
         private DateTime ComputeOrderDate(int order, AdminPublicationPriority[] currentPrioritiesForPartner)
         {
             // An empty or null list gives the current time. Order 1 gives the first entry plus
             // one minute, but never a time earlier than now. An Order within the list gives the
             // midpoint of the entries at Order-2 and Order-1. A larger Order gives one minute
             // before the last entry. The list is treated as sorted by descending OrderDate.
             var result = DateTime.MinValue;
             if (currentPrioritiesForPartner == null || currentPrioritiesForPartner.Length == 0)
             {
                 result = DateTime.Now;
             }
             else if (order == 1)
             {
                 result = currentPrioritiesForPartner[0].OrderDate.Add(TimeSpan.FromMinutes(1));
                 if (DateTime.Now > result)
                     result = DateTime.Now;
             }
             else if (order <= currentPrioritiesForPartner.Length)
             {
                 // For example, Order 3 with the entry at index 1 at 12:04 and the entry at index
                 // 2 at 12:02 gives a gap of minus two minutes. Half of that is minus one minute,
                 // so the result is 12:03. Order must be at least 1 when the list is non-empty, or
                 // the indexes here go negative.
                 var timeSkew = (currentPrioritiesForPartner[order - 1].OrderDate -
                                 currentPrioritiesForPartner[order - 2].OrderDate);
                 timeSkew = TimeSpan.FromMilliseconds((timeSkew.TotalMilliseconds / 2));
                 result = currentPrioritiesForPartner[order - 2].OrderDate + timeSkew;
             }
             else
             {
                 result = currentPrioritiesForPartner[currentPrioritiesForPartner.Length - 1].OrderDate.Subtract(TimeSpan.FromMinutes(1));
             }
             return result;
         }
         

         /// <summary>
         /// The delete procedure receives only the story id and the user, then the story's display
         /// rows are deleted as well. Publish depends on this running before new positions are
         /// computed.
         /// </summary>
         public void UnPublish(int storyId, AdminLanguage language, AdminUserListable user)
         {
             Query query = new Query();
             query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Story), storyId);
             query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

             query.ExecuteProcedure(Database.Web, PD_ADMIN_PRIORITY);
             DeletePublicationDisplay(storyId);
         }

         /// <summary>
         /// Returns the lists that the story's current entries in this language affect, keyed by
         /// linked type and then list key. When the story has no entries, the result is an empty
         /// dictionary rather than null.
         /// </summary>
         public Dictionary<AdminDataType, Dictionary<string, List<AdminPartner>>> GetStoryPublicationLists(int storyId, AdminLanguage language)
         {
             Dictionary<AdminDataType, Dictionary<string, List<AdminPartner>>> lists = null;
             AdminPublicationPriority[] storyPriorities = GetEntityAdminPublicationPriorities(language, storyId, AdminDataType.Story);
             if(storyPriorities != null)
             {
                 var prioritiesByLanguage = new Dictionary<AdminLanguage, List<AdminPublicationPriority>>();
                 prioritiesByLanguage.Add(language, new List<AdminPublicationPriority>(storyPriorities));
                 lists = FillAffectedLists(prioritiesByLanguage);
             }
             if (lists == null)
                 return new Dictionary<AdminDataType, Dictionary<string, List<AdminPartner>>>();
             return lists;
         }

         #endregion

        #region PublicationDisplay

        /// <summary>
        /// Both sets of rows are filtered first. When neither set keeps a row, no database call is
        /// made. Otherwise one call carries both tables.
        /// </summary>
        private void SavePublicationDisplay(List<AdminPublicationPriority> added, List<AdminPublicationPriority> removed)
        {
            object[][] valuesRemoved = BuildPublicationDisplayTVPValues(removed);
            object[][] valuesAdded = BuildPublicationDisplayTVPValues(added);
            if (valuesAdded.Length > 0 || valuesRemoved.Length > 0)
            {
                Query query = new Query();
                DataTable tvp_AddMod = Query.CreateParameterDatatable(DataTableHelper.TVP_ZSPD_STORY_PUBLICATION_DISPLAY, valuesAdded);
                DataTable tvp_Removed = Query.CreateParameterDatatable(DataTableHelper.TVP_ZSPD_STORY_PUBLICATION_DISPLAY, valuesRemoved);
                query.CreateParameter("@TVP_REMOVED", tvp_Removed);
                query.CreateParameter("@TVP_ADDMODIFY", tvp_AddMod);
                query.ExecuteProcedure(Database.Web, PI_ADMIN_PUBLICATION_DISPLAY);
            }
        }

        /// <summary>
        /// Keeps only entries whose partner has home customisation and whose topic is neither of
        /// the two flash topics, linked to a Story, AdvStoryInt, Slideshow or Document. Video links
        /// are not kept. LinkedObject and Topic must be non-null, and a null list gives an empty
        /// array.
        /// </summary>
        private object[][] BuildPublicationDisplayTVPValues(List<AdminPublicationPriority> priorities)
        {
            if (priorities == null) return new object[0][];
            var result = new List<object[]>(priorities.Count);
            for (int i = 0; i < priorities.Count; i++)
            {
                AdminPublicationPriority current = priorities[i];
                if (current.AdminPartner.HomeCustomisation && 
                    current.Topic.NetsportId != (int)AdminDefaultTopic.Flashes &&
                    current.Topic.NetsportId != (int)AdminDefaultTopic.FlashesHighlight)
                {
                    if (current.LinkedObject.DataType == AdminDataType.Story ||
                        current.LinkedObject.DataType == AdminDataType.AdvStoryInt ||
                        current.LinkedObject.DataType == AdminDataType.Slideshow ||
                        current.LinkedObject.DataType == AdminDataType.Document)
                    {
                        result.Add(new object[]
                                      {
                                          current.NetsportStoryId,
                                          current.AdminPartner.Code,
                                          (current.PictureFormat == null) ? null : (int?)current.PictureFormat.FormatId,
                                          current.HideBreadcrumb,
                                          current.IsTwinned
                                      });
                    }
                }
            }
            return result.ToArray();
        }

         /// <summary>
         /// Removes the display rows of one story; only the story id is sent.
         /// </summary>
         private void DeletePublicationDisplay(int storyId)
         {
             Query query = new Query();
             query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Story), storyId);
             query.ExecuteProcedure(Database.Web, PD_ADMIN_PUBLICATION_DISPLAY);
         }

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes one row per block, with the two flags, the language and the partner code. A null
        /// or empty array makes no call.
        /// </summary>
        public void SaveHomePublicationDisplay(AdminPublicationBlockShort[] adminPublicationBlockShorts)
        {
            if (adminPublicationBlockShorts == null || adminPublicationBlockShorts.Length == 0) return;
            Query query = new Query();

            var values = new object[adminPublicationBlockShorts.Length][];
            for(int i = 0; i < adminPublicationBlockShorts.Length; i++)
                values[i] = new object[] {
                                             adminPublicationBlockShorts[i].IsObama,
                                             adminPublicationBlockShorts[i].IsPackaged, 
                                             adminPublicationBlockShorts[i].AdminLanguage,
                                             adminPublicationBlockShorts[i].AdminPartner.Code
                                         };
            
            query.CreateParameter("@HPD_TVP", Query.CreateParameterDatatable(DataTableHelper.TVP_BIT_BIT_INT_CHAR, values));
            query.ExecuteProcedure(Database.Web, PI_ADMIN_HOME_PUBLICATION_DISPLAY);
        }

        /// <summary>
        /// Always returns a block. The two flags come from the first row for the language and
        /// partner, or are false when there is none. The page priority is only copied onto the
        /// block and is not part of the query.
        /// </summary>
        public AdminPublicationBlock GetHomePublicationDisplay(AdminLanguage adminLanguage, AdminPartner partner, AdminPagePriority pagePriority)
        {
            var block = new AdminPublicationBlock()
                            {
                                AdminLanguage = adminLanguage,
                                AdminPartner = partner,
                                PagePriority = pagePriority
                            };
            Query query = new Query();
            query.CreateParameter("@LAN_ID", adminLanguage);
            query.CreateParameter("@PAR_CODE_CH", partner.Code);
            DataRowCollection rows = query.GetRowsFromSP(Database.Web, PS_ADMIN_HOME_PUBLICATION_DISPLAY);
            if (rows != null && rows.Count > 0)
            {
                block.IsObama = (bool) rows[0]["OBAMA_BL"];
                block.IsPackaged = (bool)rows[0]["PACKAGE_BL"];
            }
            else
            {
                block.IsObama = false;
                block.IsPackaged = false;
            }

            return block;

        }

        /// <summary>
        /// The partner is looked up with the lowercased code and throws KeyNotFoundException when
        /// absent. Each optional association costs one AdminEntityF call, and only when its column
        /// is non-null. Topic and the story id are required. OrderDate comes from SPR_ENDDATE_DT
        /// and keeps its default when that is null. PictureFormat and HideBreadcrumb are reset
        /// whatever the row holds, and LinkedObject is left for the caller.
        /// </summary>
        private static AdminPublicationPriority BuildAdminPublicationPriorityFromDataRow(string partnerCode, AdminLanguage language, DataRow row, int order)
        {
            var publicationPriority = new AdminPublicationPriority(order);
            publicationPriority.AdminPartner = AdminPartners[partnerCode.ToLower()];

            if (row[QueryHelper.GetTypeString(AdminDataType.RecurringEvent)] != DBNull.Value)
                publicationPriority.RecurringEvent = AdminEntityF.GetAdminEntityLocalized(AdminDataType.RecurringEvent, (int)row[QueryHelper.GetTypeString(AdminDataType.RecurringEvent)], language);
            if (row[QueryHelper.GetTypeString(AdminDataType.Competition)] != DBNull.Value)
                publicationPriority.Competition = AdminEntityF.GetAdminEntityLocalized(AdminDataType.Competition, (int)row[QueryHelper.GetTypeString(AdminDataType.Competition)], language);
            if (row[QueryHelper.GetTypeString(AdminDataType.Event)] != DBNull.Value)
                publicationPriority.Event = AdminEntityF.GetAdminEntityLocalized(AdminDataType.Event, (int)row[QueryHelper.GetTypeString(AdminDataType.Event)], language);
            if (row[QueryHelper.GetTypeString(AdminDataType.Family)] != DBNull.Value)
                publicationPriority.Family = AdminEntityF.GetAdminEntityLocalized(AdminDataType.Family, (int)row[QueryHelper.GetTypeString(AdminDataType.Family)], language);
            if (row[QueryHelper.GetTypeString(AdminDataType.Sport)] != DBNull.Value)
                publicationPriority.Sport = AdminEntityF.GetAdminEntityLocalized(AdminDataType.Sport, (int)row[QueryHelper.GetTypeString(AdminDataType.Sport)], language);
            publicationPriority.Topic = AdminEntityF.GetAdminEntityLocalized(AdminDataType.Topic, (int)row[QueryHelper.GetTypeString(AdminDataType.Topic)], language);
            publicationPriority.NetsportStoryId = (int)row[QueryHelper.GetTypeString(AdminDataType.Story)];
            if (row["SPR_ENDDATE_DT"] != DBNull.Value)
                publicationPriority.OrderDate = (DateTime)row["SPR_ENDDATE_DT"];
            publicationPriority.PagePriority = (AdminPagePriority)row["PRI_ID"];
            if (row["SPR_VISIBILITYEND_DT"] != DBNull.Value)
                publicationPriority.VisibilityEndDate = (DateTime)row["SPR_VISIBILITYEND_DT"];
            if (row["SPR_VISIBILITYSTART_DT"] != DBNull.Value)
                publicationPriority.VisibilityStartDate = (DateTime)row["SPR_VISIBILITYSTART_DT"];
            publicationPriority.HasPicture = row["PIC_ID"] != DBNull.Value;
            publicationPriority.PictureFormat = null;
            publicationPriority.HideBreadcrumb = false;
            if (row["TWINNED_BL"] != DBNull.Value)
                publicationPriority.IsTwinned = (bool) row["TWINNED_BL"];
            else publicationPriority.IsTwinned = false;
            if (row["STO_DATE_DT"] != DBNull.Value)
                publicationPriority.StoryDate = (DateTime)row["STO_DATE_DT"];
            // The fixed position must be stored as a byte; it is unboxed as byte before being
            // widened to int.
            if (row["SPR_FIXED_POSITION_NU"] != DBNull.Value)
                publicationPriority.FixedPosition = (int) (byte) row["SPR_FIXED_POSITION_NU"];
            if (row["SPR_ISPASSTHROUGH_BL"] != DBNull.Value)
                publicationPriority.IsPassthrough = (bool) row["SPR_ISPASSTHROUGH_BL"];
            
            return publicationPriority;
        }

         /// <summary>
         /// Adds every (type, list key, partner) triple from the second dictionary into the first.
         /// Triples that are already present are ignored by AddListToAffectedLists.
         /// </summary>
         private void MergeAffectedLists(
            Dictionary<AdminDataType, Dictionary<string, List<AdminPartner>>> currentAffectedLists,
            Dictionary<AdminDataType, Dictionary<string, List<AdminPartner>>> tempAffectedLists)
         {
             foreach (AdminDataType nextType in tempAffectedLists.Keys)
             {
                 foreach (KeyValuePair<string, List<AdminPartner>> item in tempAffectedLists[nextType])
                 {
                     foreach (AdminPartner partner in item.Value)
                     {
                         AddListToAffectedLists(nextType, currentAffectedLists, item.Key, partner);
                     }
                 }
             }
         }

        /// <summary>
        /// Turns priorities into list keys grouped by linked type. The type is Story when the link
        /// is missing or is a story and the topic is not a ticker, or the linked type when that
        /// type is publishable. Anything else is skipped, including ticker stories. The language is
        /// padded to two digits, so language 3 gives "03" and 12 gives "12".
        /// </summary>
        private Dictionary<AdminDataType, Dictionary<string, List<AdminPartner>>> FillAffectedLists(Dictionary<AdminLanguage, List<AdminPublicationPriority>> storyPrioritiesByLanguage)
        {
            var affectedLists = new Dictionary<AdminDataType, Dictionary<string, List<AdminPartner>>>();

            foreach (KeyValuePair<AdminLanguage, List<AdminPublicationPriority>> item in storyPrioritiesByLanguage)
            {
                AdminLanguage nextLanguage = item.Key;

                foreach (AdminPublicationPriority prio in item.Value)
                {
                    AdminDataType? type = null;
                    if ((prio.LinkedObject == null ||
                            prio.LinkedObject.DataType == AdminDataType.Story) &&
                            !AdminStoryEntity.IsTicker(prio.Topic.NetsportId)) 
                                type = AdminDataType.Story;
                    else if (prio.LinkedObject != null && _publishableAdminDataType.Contains(prio.LinkedObject.DataType))
                        type = prio.LinkedObject.DataType;

                    if (type !=null)
                    {
                        int langInt = (int)nextLanguage;
                        string langIntString = string.Empty;
                        if (langInt < 10)
                            langIntString += "0";
                        langIntString += langInt.ToString();

                        // Each filter type that the page priority affects yields one key, such as
                        // "S-03-" followed by the sport id. A null filter yields the language-only
                        // key "H-03".
                        foreach (var impactedDataTypeFilter in PagePriorityHelper.GetImpactedDataTypeFilters(prio.PagePriority))
                        {
                            if (impactedDataTypeFilter != null)
                            {
                                switch (impactedDataTypeFilter.Value)
                                {
                                    case AdminDataType.Event:
                                        if (prio.Event != null)
                                            AddListToAffectedLists(type.Value, affectedLists,
                                                                   "E-" + langIntString + "-" + prio.Event.NetsportId, prio.AdminPartner);
                                        break;
                                    case AdminDataType.RecurringEvent:
                                        if (prio.RecurringEvent != null)
                                            AddListToAffectedLists(type.Value, affectedLists,
                                                                   "R-" + langIntString + "-" + prio.RecurringEvent.NetsportId, prio.AdminPartner);
                                        break;
                                    case AdminDataType.Sport:
                                        if (prio.Sport != null)
                                            AddListToAffectedLists(type.Value, affectedLists,
                                                                   "S-" + langIntString + "-" + prio.Sport.NetsportId, prio.AdminPartner);
                                        // A competition with id 109 adds the sport key ending in
                                        // 82. For Story entries it also adds a key made of the
                                        // entry's sport followed by "-C-109", which dereferences
                                        // Sport.
                                        if (prio.Competition != null && prio.Competition.NetsportId == 109)
                                        {
                                            AddListToAffectedLists(type.Value, affectedLists, "S-" + langIntString + "-82", prio.AdminPartner);
                                            if (type == AdminDataType.Story)
                                                AddListToAffectedLists(type.Value, affectedLists,
                                                                "S-" + langIntString + "-" + prio.Sport.NetsportId + "-C-109", prio.AdminPartner);
                                        }
                                        break;
                                    case AdminDataType.Family:
                                        if (prio.Family != null)
                                            AddListToAffectedLists(type.Value, affectedLists,
                                                                   "F-" + langIntString + "-" + prio.Family.NetsportId, prio.AdminPartner);
                                        break;
                                    case AdminDataType.Competition:
                                        if (prio.Competition != null)
                                            AddListToAffectedLists(type.Value, affectedLists,
                                                                  "C-" + langIntString + "-" + prio.Competition.NetsportId, prio.AdminPartner);
                                        break;
                                }
                            }
                            else
                            {
                                AddListToAffectedLists(type.Value, affectedLists, "H-" + langIntString, prio.AdminPartner);
                            }
                        }
                    }
                }
            }

            return affectedLists;
        }

        /// <summary>
        /// Creates the type entry and the list entry on demand. A partner is added to a list only
        /// once, using List.Contains and therefore the partner's Equals.
        /// </summary>
        private void AddListToAffectedLists(AdminDataType typeToGenerate, Dictionary<AdminDataType, Dictionary<string, List<AdminPartner>>> affectedLists, string list, AdminPartner partner)
        {
            if (!affectedLists.ContainsKey(typeToGenerate)) affectedLists.Add(typeToGenerate, new Dictionary<string, List<AdminPartner>>());
            if (!affectedLists[typeToGenerate].ContainsKey(list)) affectedLists[typeToGenerate].Add(list, new List<AdminPartner>(new[] { partner }));
            else
            {
                List<AdminPartner> listpartner = affectedLists[typeToGenerate][list];
                if (!listpartner.Contains(partner)) listpartner.Add(partner);
            }
        }

        /// <summary>
        /// Builds one row of the story priority table: story id, page priority, partner code, the
        /// three dates (with MinValue sent as null), topic id, sport id, optional event and family
        /// ids, and the fixed position. The value order must match the table's columns and the rows
        /// built in Publish.
        /// </summary>
        private static void AddToAddedModifiedValues(List<object[]> valuesAddedModified, AdminPublicationPriority current)
         {
             valuesAddedModified.Add(new object[]
                                         {
                                             current.NetsportStoryId,
                                             (int) current.PagePriority,
                                             current.AdminPartner.Code,
                                             current.OrderDate == DateTime.MinValue ? null : (DateTime?)current.OrderDate,
                                             current.VisibilityStartDate == DateTime.MinValue ? null : (DateTime?)current.VisibilityStartDate,
                                             current.VisibilityEndDate == DateTime.MinValue ? null : (DateTime?)current.VisibilityEndDate,
                                             current.Topic.NetsportId,
                                             current.Sport.NetsportId,
                                             (current.Event == null) ? null : (int?)current.Event.NetsportId,
                                             (current.Family == null) ? null : (int?)current.Family.NetsportId,
                                             current.FixedPosition == null? null:current.FixedPosition
                                         });

         }

         #endregion

        

    }
}
