using System.Windows;
using com.dranelio.business.admin;
using GalaSoft.MvvmLight;
using com.dranelio.oxygen.admin;
using Visibility = System.Windows.Visibility;

namespace com.dranelio.oxygen.viewmodel.tools
{
    /// <summary>
    /// Defines the node zone possible manipulation
    /// </summary>
    public class DomainTreeNodeZoneProperty : DomainTreeNodeProperty
    {
        /// <summary>
        /// Defines the visibility mode for the domain propeties on a zone
        /// </summary>
        public override Visibility Visibility
        {
            get
            {
                Visibility visibility;
                // The zone-properties option is tested first. While it is off, every zone property
                // node collapses whatever the filter text, deleted and published settings are, and
                // Matches is not called. When it is on, the remaining three tests are the same as
                // for search result nodes.
                if (FilterSettings.ShowZonePropertiesIsChecked &&
                    (string.IsNullOrEmpty(FilterSettings.FilterText) || FilterSettings.Matches(Name)) &&
                    (FilterSettings.ShowEntitiesDeleted || !IsDeleted) &&
                    (FilterSettings.ShowEntitiesPublished || !IsInProduction))
                {
                    visibility = Visibility.Visible;
                }
                else
                {
                    visibility = Visibility.Collapsed;
                }

                return visibility;
            }
        }

        /// <summary>
        /// New instance creator
        /// </summary>
        /// <param name="Domain"></param>
        /// <param name="entity"></param>
        /// <param name="filterSettings"></param>
        public DomainTreeNodeZoneProperty(com.dranelio.oxygen.admin.OxygenAdminDomain Domain, com.dranelio.oxygen.admin.BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
            : base(Domain, entity, filterSettings)
        { }
    }
}
