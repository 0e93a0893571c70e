using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Defines the context of the <see cref="Xsl"/>.
    /// </summary>
    /// This context will be checked against the current one.
    /// Each properties are optional and if the are no check on this one, it matches the context.
    public class ContextPartner
    {
        /// <summary>
        /// Gets or sets the sport id.
        /// </summary>
        /// Id of the sport of this context.
        public int? SportId { get; set; }

        /// <summary>
        /// Gets or sets the event ids.
        /// </summary>
        /// List of the id of the events of this context.
        public IEnumerable<int> EventIds { get; set; }

        /// <summary>
        /// Gets or sets the partner id.
        /// </summary>
        /// Id of the partner of this context.
        public int? PartnerId { get; set; }

        /// <summary>
        /// Gets or sets the language id.
        /// </summary>
        /// Id of the language of the content of this context.
        public int? LangId { get; set; }

        /// <summary>
        /// Gets or sets the Encoding type.
        /// </summary>
        /// The Encoding type from SPS. Used mainly for video partner rendering.
        public VideoEncodingType? EncodingType { get; set; }

        public IEnumerable<XElement> InnerXml { get; set; }

        /// <summary>
        /// Check that an id matches a filter id.
        /// </summary>
        /// <param name="asked">the id to check</param>
        /// <param name="filter">the filter which contains the value of id to match against</param>
        /// <returns>
        /// <c>true</c> if the filter is null or if the value of the id to check is the same as the filter's one.
        /// <c>false</c> otherwise.
        /// </returns>
        private static bool matchFilter(int? asked, int? filter)
        {
            return (
                filter == null  // no filter
                ||
                (
                    asked != null && asked.Value == (int)filter // value checked is the same as the filter's one
                )
                );
        }

        /// <summary>
        /// Check that an id matches a filter id.
        /// </summary>
        /// <param name="asked">the id to check</param>
        /// <param name="filter">list of the possible values the id to check should refer to</param>
        /// <returns>
        /// <c>true</c> if the filter is null or its value list is null or empty or if the value of the id to check is present in the filter.
        /// <c>false</c> otherwise.
        /// </returns>
        private static bool matchFilter(int? asked, IEnumerable<int> filter)
        {
            // A null or empty list both mean no constraint. Count() walks the whole sequence, so a
            // lazy EventIds sequence is enumerated here and again by Contains. For example, filter
            // {3, 7} with asked 7 gives true, and with asked null gives false.
            return (
                filter == null // no filter
                ||                
                filter.Count()==0 // filter is empty
                ||
                (
                    asked != null && filter.Contains((int)asked) // value checked is the same as the filter's one
                )
                );
        }

        /// <summary>
        /// Check that this instance match the current context.
        /// </summary>
        /// This method call <see cref="MatchContext(int?, int?, int?, AdminLanguage?, VideoEncodingType?)"/> with a null <see cref="VideoEncodingType?"/> parameter.
        /// <param name="sportId">the sport to check</param>
        /// <param name="eventId">the event to check</param>
        /// <param name="partnerId">the partner to check</param>
        /// <param name="langId">the lang to check</param>
        /// <returns></returns>
        public bool MatchContext(int? sportId, int? eventId, int? partnerId, AdminLanguage? langId)
        {
            //return method with no VideoEncodingType? set.
            return this.MatchContext(sportId, eventId, partnerId, langId, null);
        }

        /// <summary>
        /// Check that this instance match the current context.
        /// </summary>
        /// <param name="sportId">the sport to check</param>
        /// <param name="eventId">the event to check</param>
        /// <param name="partnerId">the partner to check</param>
        /// <param name="langId">the lang to check</param>
        /// <param name="encodingType">the encodingType to check</param>
        /// <returns>
        /// <c>true</c> if this instance's properties match the current context.
        /// <c>false</c> otherwise.
        /// </returns>
        public bool MatchContext(int? sportId, int? eventId, int? partnerId, AdminLanguage? langId, VideoEncodingType? encodingType)
        {
            // Every filter must pass. Each property left null on this instance is skipped, so an
            // instance with nothing set matches every context. Enum arguments are compared by
            // their underlying integer values.
            return (
                matchFilter(sportId, this.SportId)
                && matchFilter(eventId, this.EventIds) 
                && matchFilter(partnerId, this.PartnerId)
                && matchFilter((int?)langId, this.LangId)
                && matchFilter((int?)encodingType, (int?)this.EncodingType)
                );
        }
    }
}
