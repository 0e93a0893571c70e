/*
 * Leaf node for a page entity. It picks an icon from the page's MIME type, lists the page's
 * domains, marks the name with an asterisk when fixed property values exist, and derives from
 * version numbers which publication actions are enabled. Filter settings decide visibility,
 * publishing notifies page view models, and copying places a new page object on the clipboard.
 */
using System;
using com.dranelio.oxygen.admin;
using System.Windows;
using com.dranelio.oxygen.message;
using GalaSoft.MvvmLight.Messaging;
using com.dranelio.oxygen.view.tools;
using com.dranelio.oxygen.helper;
using GalaSoft.MvvmLight.Command;
using com.dranelio.oxygen.common;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainTreeNodePage : BaseDomainTreeNodeEntity
    {
        public virtual string PageTypeIconName
        {
            get
            {
                // Any MIME type without a case here throws an ApplicationException from the
                // getter.
                switch (((OxygenAdminPage)Entity).Type)
                {
                    case MimeType.Rss: return "/resources/icons/18/rss.png";
                    case MimeType.Xml: return "/resources/icons/18/xml.png";
                    case MimeType.Json: return "/resources/icons/18/js.png";
                    case MimeType.Html: return "/resources/icons/18/html.png";
                    case MimeType.React: return "/resources/icons/18/react.png";
                    case MimeType.Graphql: return "/resources/icons/18/graphql.png";
                    default: throw new ApplicationException("This page has a wrong PageType");
                }
            }
        }

        public virtual string DomainsName
        {
            get
            {
                OxygenAdminPage page = (OxygenAdminPage)Entity;
                return BuildDomainsList(page.Domains);
            }
        }

        public override string Name
        {
            // Example: "Home" with two fixed property values shows "Home *", with none "Home", and
            // with no entity an empty string; the filter text is matched against this decorated
            // name.
            get { return Entity != null ? ((OxygenAdminPage)Entity).FixedPropertiesValues.Count > 0 ? Entity.Name + " *" : Entity.Name : string.Empty; }
        }

        public DomainTreeNodePage(OxygenAdminDomain Domain, BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
            : base(Domain, entity, filterSettings)
        {
            // Example: Version 5 and IntegrationVersion 4 enable publish, restore-from-production
            // and delete-from-production but not unpublish. Version 5 and IntegrationVersion 5
            // with no backup, not deleted, enable unpublish and delete-from-production only.
            IsPublishEnabled = Entity.Version != null && (Entity.IntegrationVersion != Entity.Version || (Entity.IsDeleted && Entity.IntegrationVersion.HasValue));
            IsUnpublishEnabled = Entity.IntegrationVersion == Entity.Version && (Entity.BackupVersion == null || (Entity.BackupVersion != null && Entity.BackupVersion != Entity.IntegrationVersion));
            IsRestoreBackupEnabled = Entity.BackupVersion != null && Entity.IntegrationVersion != Entity.BackupVersion;
            IsRestoreProdEnabled = Entity.IntegrationVersion != null && Entity.IntegrationVersion != Entity.Version;
            IsDeleteFromProdEnabled = Entity.IntegrationVersion != null;
        }

        public override Visibility Visibility
        {
            get {
               // Any one condition collapses the page: pages unchecked, filter text not matching,
               // deleted entities hidden while this one is deleted, or published entities hidden
               // while this one is in production.
               if (!FilterSettings.ShowPagesIsChecked || 
                   ((!string.IsNullOrEmpty(FilterSettings.FilterText)) && !FilterSettings.Matches(Name)) || 
                   ((!FilterSettings.ShowEntitiesDeleted) && IsDeleted) || 
                   ((!FilterSettings.ShowEntitiesPublished) && IsInProduction))
                   {
                       return Visibility.Collapsed;
                   }
               return Visibility.Visible;
            }
        }

        protected override void RefreshScreen(PublicationType type)
        {
            base.RefreshScreen(type);
            // After the base refresh, the page and publication type are sent only to PageViewModel
            // recipients.
            Messenger.Default.Send<RefreshPageAfterPublishEvent, PageViewModel>(new RefreshPageAfterPublishEvent((OxygenAdminPage)Entity, type));
        }

        protected override void CopyPageProperty()
        {
            // The entity is either a full page or an OxygenAdminPageSearchable; either way a new
            // page is built with the entity's context, and the id is set afterwards.
            OxygenAdminPage entityPage = Entity as OxygenAdminPage;
            OxygenAdminPage newPage = null;
            if (entityPage != null)
            {
                newPage = new OxygenAdminPage(entityPage, Entity.Context);
            }
            else
            {
                newPage = new OxygenAdminPage((OxygenAdminPageSearchable)Entity, Entity.Context);
            }
            newPage.Id = Entity.Id;
            OxygenClipboard.SetData(newPage);
        }  
    }
}
