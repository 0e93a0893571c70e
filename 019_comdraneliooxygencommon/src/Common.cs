/*
 * Shared enums and the property-definition contract used by the zone and property classes. The
 * [Flags] enums are meant to be combined bitwise and tested with masks, so each named flag other
 * than a zero member takes its own bit.
 */
using System;

namespace com.dranelio.oxygen.common
{
    public enum MimeType { NotSet, Html, Rss, Xml, Json, React, Graphql }
    [Flags]
    public enum AggregatedProperty {
        None = 0,
        Labels = 1 << 0,
        Javascript = 1 << 1,
        Css = 1 << 2
    }

    [Flags]
    public enum ZoneType
    {
        /// <summary>
        /// Classic is zero, so a mask test against it is always true. A classic zone is one with
        /// none of the other bits set.
        /// </summary>
        Classic = 0,
        Menu = 1 << 0, 
        NeedsPageUrl = 1 << 1,
        OAS = 1 << 2,
        Aggregate = 1 << 3,
        MayBeGeolocalized = 1 << 4
    }

    [Flags]
    public enum AggregatedPropertyType
    {
        None = 0,
        FilterDuplicates = 1 << 0,
        Flatten = 1 << 1,
        KeepNullAndEmpty = 1 << 2

    }

    public enum DomainType
    {
        NotSet,
        Server,
        API
    }

    public enum EPropertyType
    {
        Unknown,
        String,
        Boolean,
        Integer
    }

    public enum ZoneProvider
    {
        None = 0,
        Twilight = 1,
        Ets = 3,
        Graphql = 4,
        Shared = 5,
        InDatabase = 6
    }

    [Flags]
    public enum PropertySerializationOption
    {
        /// <summary>
        /// AppendAsAttribute is zero and works as the default when neither AppendAsChild nor
        /// UnFlatten is set.
        /// </summary>
        AppendAsAttribute = 0,
        AppendAsChild = 1,
        UnFlatten = 1 << 1
    }

    /// <summary>
    /// Id is read-only here. The implementations shown compute it as a hash of Name.
    /// </summary>
    public interface IPropertyDefinition 
    {
        int Id { get; }
        string Name { get; set; }
        string Description { get; set; }
        string PropertyType { get; set; }
    }
}
