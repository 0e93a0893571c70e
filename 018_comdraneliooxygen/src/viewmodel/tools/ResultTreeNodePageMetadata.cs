/*
 * Wraps a page-metadata search result as a tree node, exposing the entity's name and, for
 * searchable entities, a domains list, and hiding the node when an active filter does not match
 * its name.
 */
using com.dranelio.oxygen.admin;
using System.Windows;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class ResultTreeNodePageMetadata : DomainTreeNodePageMetadata
    {
        public override string Name
        {
            get
            {
                return (Entity != null) ? Entity.Name : string.Empty;
            }
        }

        public override string DomainsName
        {
            get
            {
                // The "as" cast yields null for entities of other types, which then get an empty
                // domains string instead of an exception.
                var entity = Entity as OxygenAdminPageMetadataSearchable;
                return (entity != null) ? BuildDomainsList(entity.Domains) : string.Empty;
            }
        }

        public ResultTreeNodePageMetadata(OxygenAdminDomain Domain, BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
            : base(Domain, entity, filterSettings)
        {
        }

        public override Visibility Visibility
        {
            get
            {
                // An empty or null filter text short-circuits to Visible without calling Matches;
                // otherwise the name, empty when Entity is null, decides.
                return string.IsNullOrEmpty(FilterSettings.FilterText) || FilterSettings.Matches(Name) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
