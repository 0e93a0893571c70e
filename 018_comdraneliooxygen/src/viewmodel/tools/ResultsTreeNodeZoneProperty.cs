/*
 * Variant of the search-result node for zone properties that keeps the inherited Name and
 * DomainsName and only redefines Visibility. It evaluates the same three filter tests as a single
 * conjunction, with the text test first.
 */
using System.Windows;
using com.dranelio.business.admin;
using GalaSoft.MvvmLight;
using Visibility = System.Windows.Visibility;
namespace com.dranelio.oxygen.viewmodel.tools
{
    /// <summary>
    /// Custom tree node code for search results
    /// </summary>
    public class ResultsTreeNodeZoneProperty : ResultsTreeNodeProperty
    {
        /// <summary>
        /// New instance creator
        /// </summary>
        /// <param name="Domain"></param>
        /// <param name="entity"></param>
        /// <param name="filterSettings"></param>
        public ResultsTreeNodeZoneProperty(com.dranelio.oxygen.admin.OxygenAdminDomain Domain, com.dranelio.oxygen.admin.BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
            : base(Domain, entity, filterSettings)
        {
        }
        /// <summary>
        /// Visibility
        /// </summary>
        public override Visibility Visibility
        {
            get
            {
                Visibility visibility;

                // Unlike the domain-tree zone node, this makes no ShowZonePropertiesIsChecked
                // test. Short-circuiting skips Matches when FilterText is null or empty, so an
                // empty filter shows every node that passes the deleted and published switches.
                if ((string.IsNullOrEmpty(FilterSettings.FilterText) || FilterSettings.Matches(Name)) &&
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
    }
}
