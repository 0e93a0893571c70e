using com.dranelio.oxygen.common;
using com.dranelio.toolkit.wpf.controls.generic;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Filter of the zone lists of ExternalZoneListView: a zone stays when its name, description
    /// or category holds every word of the filter text.
    /// </summary>
    public class ExternalZoneFilter : GridViewCustomFilter
    {
        public override bool FilterCallback(object item)
        {
            ExternalZone zone = item as ExternalZone;

            if (zone == null)
                return false;

            return Matches(zone.Name) || Matches(zone.Description) || Matches(zone.Category);
        }
    }
}
