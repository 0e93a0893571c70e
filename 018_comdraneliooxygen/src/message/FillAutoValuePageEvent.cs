using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// The automatic values computed for the zone properties of the page opened under PageGuid.
    /// </summary>
    public class FillAutoValuePageEvent
    {
        public FillAutoValuePageEvent(Guid pageGuid, Dictionary<FillAutoValuesResult.ZonePropKey, string> zonePropertyValueCollection)
        {
            PageGuid = pageGuid;
            ZonePropertyValueCollection = zonePropertyValueCollection;
        }

        public Guid PageGuid { get; private set; }
        public Dictionary<FillAutoValuesResult.ZonePropKey, string> ZonePropertyValueCollection { get; private set; }
    }
}
