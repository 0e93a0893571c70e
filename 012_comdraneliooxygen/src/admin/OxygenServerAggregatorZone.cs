/*
 * Builds a server zone whose query string carries values collected from other zones. Each
 * aggregated property of the ExternalAggregatorZone has a list, keyed by property Id, which
 * AggregateZones extends zone by zone. How each value is added depends on the property's Flatten,
 * KeepNullAndEmpty and FilterDuplicates flags. QueryStringToSerialize then adds one comma-joined
 * entry for every property that has a list. The lists are only ever added to, so repeated
 * AggregateZones calls accumulate values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.dranelio.oxygen.common;
using com.dranelio.toolkit;

namespace com.dranelio.oxygen.admin
{
    [Serializable]
    [XmlRoot("aggregatorzone")]
    public class OxygenServerAggregatorZone : OxygenServerZone
    {
        public OxygenServerAggregatorZone()
            : base()
        {
        }
        
        public OxygenServerAggregatorZone(ExternalZone externalZone, MimeType mime)
            : base(externalZone, mime)
        {
        }

        public OxygenServerAggregatorZone(OxygenServerAggregatorZone source)
            : base(source)
        {
        }

        [XmlIgnore]
        public override ExternalZone ExternalZone
        {
            get { return _externalZone; }
            // Only an ExternalAggregatorZone or null is accepted; any other zone throws
            // ArgumentException. The members below read AggregatedProperties from the stored zone.
            set
            {
                ExternalAggregatorZone externalAggregatorZone = value as ExternalAggregatorZone;
                if (externalAggregatorZone == null && value != null)
                {
                    throw new ArgumentException("The ExternalZone of an OxygenAggregatorZone must be an aggregator one", "value");
                }
                _externalZone = externalAggregatorZone;
            }
        }
        private ExternalAggregatorZone _externalZone; 

        public override string GetPropertyValue(string propertyName)
        {
            string value = base.GetPropertyValue(propertyName);

            // A property the base cannot resolve, but whose name matches an aggregated property
            // ignoring case, yields an empty string rather than null.
            if (value == null)
            {
                bool isAggregatedProperty = _externalZone.AggregatedProperties.FirstOrDefault(p => p.NameInZone.Equals(propertyName, StringComparison.OrdinalIgnoreCase)) != null;
                if (isAggregatedProperty)
                {
                    return String.Empty;
                }
            }

            return value;
        }

        /// <summary>
        /// The per-zone result, which tells whether anything was added, is not used here.
        /// </summary>
        public void AggregateZones(IEnumerable<OxygenServerZone> zonesToAggregate)
        {
            foreach (OxygenServerZone zoneToAggregate in zonesToAggregate)
            {
                AggregateZone(zoneToAggregate);
            }
        }

        /// <summary>
        /// Exposes the live dictionary, so any change made through it affects what is serialized.
        /// </summary>
        [XmlIgnore]
        public Dictionary<int, List<string>> ValuesToAggregateByPropId
        {
            get { return valuesToAggregateByPropId; }
        }

        private Dictionary<int, List<string>> valuesToAggregateByPropId = new Dictionary<int, List<string>>();
        private bool AggregateZone(OxygenServerZone otherZone)
        {
            bool valueHaveBeenUpdated = false;
            IEnumerable<string> enumerableValues = null;
            foreach (ExternalAggregatedPropertyDefinition aggregatedProperty in _externalZone.AggregatedProperties)
            {
                List<string> alreadyAggregatedValues = null;
                // The list is created before the zone is checked. After any call, every aggregated
                // property therefore has an entry, even an empty one, and is serialized as an
                // empty value.
                if (!ValuesToAggregateByPropId.TryGetValue(aggregatedProperty.Id, out alreadyAggregatedValues))
                {
                    alreadyAggregatedValues = new List<string>();
                    ValuesToAggregateByPropId[aggregatedProperty.Id] = alreadyAggregatedValues;
                }

                // A zone rejected by the property's helper contributes nothing to that property.
                if (aggregatedProperty.PropertyAggregatorHelper.IsZoneOK(otherZone))
                {
                    string valueFromOtherZone = aggregatedProperty.PropertyAggregatorHelper.GetPropertyValue(otherZone);

                    // With Flatten, "a,b" yields two values; a null value is kept as a
                    // single null element.
                    if (valueFromOtherZone != null && ((aggregatedProperty.AggregatedPropertyType & AggregatedPropertyType.Flatten) == AggregatedPropertyType.Flatten))
                    {
                        enumerableValues = valueFromOtherZone.Split(',');
                    }
                    else
                    {
                        enumerableValues = new string[] { valueFromOtherZone };
                    }

                    foreach (string valueToAggregate in enumerableValues)
                    {
                        // no really null, but presenting empty or really null value as counting as one element, no more, no less
                        if (((aggregatedProperty.AggregatedPropertyType & AggregatedPropertyType.KeepNullAndEmpty) == AggregatedPropertyType.KeepNullAndEmpty) || !String.IsNullOrEmpty(valueFromOtherZone))
                        {
                            if ((aggregatedProperty.AggregatedPropertyType & AggregatedPropertyType.FilterDuplicates) == AggregatedPropertyType.FilterDuplicates)
                            {
                                // Duplicates are matched ignoring case, so after "A" a later "a"
                                // is dropped and the first spelling stays.
                                if (!alreadyAggregatedValues.Contains(valueToAggregate, StringComparer.OrdinalIgnoreCase))
                                {
                                    alreadyAggregatedValues.Add(valueToAggregate);
                                    valueHaveBeenUpdated = true;
                                }
                            }
                            else
                            {
                                alreadyAggregatedValues.Add(valueToAggregate);
                                valueHaveBeenUpdated = true;
                            }
                        }
                    }
                    enumerableValues = null;
                }
            }

            // True when at least one value was added for any property.
            return valueHaveBeenUpdated;
        }

        private static string aggregateValues(IEnumerable<string> values)
        {
            // Null elements join as empty text, so ["a", null, "b"] becomes "a,,b".
            return String.Join(",", values);
        }

        [XmlIgnore]
        protected override QueryStringCollection QueryStringToSerialize
        {
            get
            {
                QueryStringCollection qs = base.QueryStringToSerialize;

                foreach(ExternalAggregatedPropertyDefinition aggregatedPropertyDefinition in _externalZone.AggregatedProperties)
                {
                    List<string> properties = null;
                    // A property with no list, because no zone has been aggregated yet, adds no
                    // query string entry.
                    if (ValuesToAggregateByPropId.TryGetValue(aggregatedPropertyDefinition.Id, out properties))
                    {
                        qs.Add(aggregatedPropertyDefinition.NameInZone, aggregateValues(properties));
                    }
                }

                return qs;
            }
        }
    }
}
