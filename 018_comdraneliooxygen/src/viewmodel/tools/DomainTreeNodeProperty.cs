/*
 * Leaf node for a property entity, with the same version-based enabling of publication actions as
 * pages and visibility driven by the property filter checkbox. Copying puts the entity itself on
 * the clipboard, and sorting places plain properties before zone properties.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using System.Windows;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainTreeNodeProperty : BaseDomainTreeNodeEntity
    {
        public override Visibility Visibility
        {
            get
            {
                // The same filters as pages apply, except that the property checkbox, not the page
                // checkbox, controls the first condition.
                if ((!FilterSettings.ShowDomainPropertiesIsChecked) || ((!FilterSettings.ShowEntitiesDeleted) && IsDeleted) || ((!string.IsNullOrEmpty(FilterSettings.FilterText)) && !FilterSettings.Matches(Name)) || ((!FilterSettings.ShowEntitiesPublished) && IsInProduction))
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        public virtual string DomainsName
        {
            get
            {
                OxygenAdminProperty page = (OxygenAdminProperty)Entity;
                return BuildDomainsList(page.Domains);
            }
        }

        public DomainTreeNodeProperty(OxygenAdminDomain Domain, BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
            : base(Domain, entity, filterSettings)
        {
            IsPublishEnabled = Entity.Version != null && (Entity.IntegrationVersion != Entity.Version || (Entity.IsDeleted && Entity.IntegrationVersion.HasValue));
            IsUnpublishEnabled = Entity.IntegrationVersion == Entity.Version && (Entity.BackupVersion == null || (Entity.BackupVersion != null && Entity.BackupVersion != Entity.IntegrationVersion));
            IsRestoreBackupEnabled = Entity.BackupVersion != null && Entity.IntegrationVersion != Entity.BackupVersion;
            IsRestoreProdEnabled = Entity.IntegrationVersion != null && Entity.IntegrationVersion != Entity.Version;
            IsDeleteFromProdEnabled = Entity.IntegrationVersion != null;
        }

        protected override void CopyPageProperty()
        {
            // The entity itself is handed to the clipboard, whereas the page node builds a new
            // page object first.
            OxygenClipboard.SetData(Entity);
        }

        public override int CompareTo(BaseDomainTreeNode other)
        {
            if (other is DomainTreeNodeProperty)
            {
                // Example: a plain property against a zone property returns -1 and a zone property
                // against a plain one returns 1; two of the same kind, or any other node type,
                // fall through to the base comparison.
                if (!(this is DomainTreeNodeZoneProperty) && (other is DomainTreeNodeZoneProperty))
                    return -1;
                else if ((this is DomainTreeNodeZoneProperty) && !(other is DomainTreeNodeZoneProperty))
                    return 1;
            }
            return base.CompareTo(other);
        }

    }
}
