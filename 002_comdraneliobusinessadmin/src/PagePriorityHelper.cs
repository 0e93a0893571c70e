/*
 * Static lookup tables relating page priorities to data types. GetDataTypeFilter maps a page to
 * the one data type that filters it, and GetPagePriorities lists the pages a content type can be
 * prioritized on. The last two walk the page hierarchy Home, Competition, Family, Sport,
 * RecurringEvent, Event in opposite directions: GetImpactedDataTypeFilters goes down to the
 * narrower filters a page reaches, and GetIncludedPriorities goes up to the broader pages a page
 * includes. Every list or array is built fresh per call, so callers may modify it.
 */
using System.Collections.Generic;

namespace com.dranelio.business.admin
{
    public static class PagePriorityHelper
    {
        /// <summary>
        /// Pages without a case, such as Home, AudioVideo, Slideshow and Schedule, return null,
        /// meaning no data-type filter; AudioVideoSport and Sport both return Sport.
        /// </summary>
        public static AdminDataType? GetDataTypeFilter(AdminPagePriority pagePriority)
        {
            switch (pagePriority)
            {
                case AdminPagePriority.AudioVideoSport:
                    return AdminDataType.Sport;
                case AdminPagePriority.Competition:
                    return AdminDataType.Competition;
                case AdminPagePriority.Family:
                    return AdminDataType.Family;
                case AdminPagePriority.Sport:
                    return AdminDataType.Sport;
                case AdminPagePriority.Event:
                    return AdminDataType.Event;
                case AdminPagePriority.RecurringEvent:
                    return AdminDataType.RecurringEvent;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Story is the only type offered the Competition page. Slideshow, QuickPoll and Animation
        /// get the same pages minus Competition, and any type without a case gets an empty array
        /// rather than null.
        /// </summary>
        public static AdminPagePriority[] GetPagePriorities(AdminDataType dataType)
        {
            switch (dataType)
            {
                case AdminDataType.Video:
                    return new [] { AdminPagePriority.AudioVideo, AdminPagePriority.AudioVideoSport, AdminPagePriority.Schedule };
                case AdminDataType.Story:
                    return new [] { AdminPagePriority.Home, AdminPagePriority.Competition, AdminPagePriority.Family, AdminPagePriority.Sport, AdminPagePriority.RecurringEvent, AdminPagePriority.Event };
                case AdminDataType.Slideshow:
                case AdminDataType.QuickPoll:
                case AdminDataType.Animation:
                    return new [] { AdminPagePriority.Home, AdminPagePriority.Family, AdminPagePriority.Sport, AdminPagePriority.RecurringEvent, AdminPagePriority.Event };
                default:
                    return new AdminPagePriority[0];
            }
        }

        /// <summary>
        /// Each page yields its own filter plus every narrower one; e.g. Family gives Family,
        /// Sport, RecurringEvent, Event. Home and AudioVideo also add null first, and
        /// AudioVideoSport matches Competition. Slideshow, Schedule and any unlisted page give an
        /// empty list.
        /// </summary>
        public static IList<AdminDataType?> GetImpactedDataTypeFilters(AdminPagePriority priority)
        {
            List<AdminDataType?> result = new List<AdminDataType?>();
            switch (priority)
            {
                case AdminPagePriority.Home:
                case AdminPagePriority.AudioVideo:
                    // null stands for the unfiltered listing, which only these top-level pages
                    // reach.
                    result.Add(null);
                    result.Add(AdminDataType.Competition);
                    result.Add(AdminDataType.Family);
                    result.Add(AdminDataType.Sport);
                    result.Add(AdminDataType.RecurringEvent);
                    result.Add(AdminDataType.Event);
                    break;
                case AdminPagePriority.AudioVideoSport:
                case AdminPagePriority.Competition:
                    result.Add(AdminDataType.Competition);
                    result.Add(AdminDataType.Family);
                    result.Add(AdminDataType.Sport);
                    result.Add(AdminDataType.RecurringEvent);
                    result.Add(AdminDataType.Event);
                    break;
                case AdminPagePriority.Family:
                    result.Add(AdminDataType.Family);
                    result.Add(AdminDataType.Sport);
                    result.Add(AdminDataType.RecurringEvent);
                    result.Add(AdminDataType.Event);
                    break;
                case AdminPagePriority.Sport:
                    result.Add(AdminDataType.Sport);
                    result.Add(AdminDataType.RecurringEvent);
                    result.Add(AdminDataType.Event);
                    break;
                case AdminPagePriority.RecurringEvent:
                    result.Add(AdminDataType.RecurringEvent);
                    result.Add(AdminDataType.Event);
                    break;
                case AdminPagePriority.Event:
                    result.Add(AdminDataType.Event);
                    break;
                case AdminPagePriority.Slideshow:
                    break;
                case AdminPagePriority.Schedule:
                    break;
            }
            return result;
        } 

        /// <summary>
        /// The given priority always comes first, so the list is never empty. Broader pages follow
        /// from nearest up to Home, e.g. Sport gives Sport, Family, Competition, Home.
        /// AudioVideoSport adds only AudioVideo, while Home, AudioVideo, Slideshow, Schedule and
        /// unlisted pages return just themselves.
        /// </summary>
        public static IList<AdminPagePriority> GetIncludedPriorities(AdminPagePriority priority)
        {
            List<AdminPagePriority> result = new List<AdminPagePriority>();
            result.Add(priority);
            switch (priority)
            {
                case AdminPagePriority.AudioVideoSport:
                    result.Add(AdminPagePriority.AudioVideo);
                    break;
                case AdminPagePriority.Event:
                    result.Add(AdminPagePriority.RecurringEvent);
                    result.Add(AdminPagePriority.Sport);
                    result.Add(AdminPagePriority.Family);
                    result.Add(AdminPagePriority.Competition);
                    result.Add(AdminPagePriority.Home);
                    break;
                case AdminPagePriority.RecurringEvent:
                    result.Add(AdminPagePriority.Sport);
                    result.Add(AdminPagePriority.Family);
                    result.Add(AdminPagePriority.Competition);
                    result.Add(AdminPagePriority.Home);
                    break;
                case AdminPagePriority.Sport:
                    result.Add(AdminPagePriority.Family);
                    result.Add(AdminPagePriority.Competition);
                    result.Add(AdminPagePriority.Home);
                    break;
                case AdminPagePriority.Family:
                    result.Add(AdminPagePriority.Competition);
                    result.Add(AdminPagePriority.Home);
                    break;
                case AdminPagePriority.Competition:
                    result.Add(AdminPagePriority.Home);
                    break;
                case AdminPagePriority.Slideshow:
                    break;
                case AdminPagePriority.Schedule:
                    break;
            }
            return result;
        }
    }
}
