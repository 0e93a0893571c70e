/*
 * Wraps a searchable admin page as a node in a domain tree. It maps the page's MIME type to an
 * icon path, takes its name and domains label from the wrapped entity, and shows or collapses
 * itself according to the shared filter settings.
 */
using System;
using System.Windows;
using com.dranelio.oxygen.admin;

namespace com.dranelio.oxygen.viewmodel.tools
{
	public class ResultsTreeNodePage : DomainTreeNodePage
	{
		public override string PageTypeIconName
        {
            get
            {
                // Entity is cast directly, so an entity of another type throws an
                // InvalidCastException, and a MimeType not listed below throws an
                // ApplicationException.
                switch (((OxygenAdminPageSearchable)Entity).Type)
                {
                    case common.MimeType.Rss:
                        return "/resources/icons/18/rss.png";
                    case common.MimeType.Xml:
                        return "/resources/icons/18/xml.png";
                    case common.MimeType.Json:
                        return "/resources/icons/18/js.png";
                    case common.MimeType.Html:
                        return "/resources/icons/18/html.png";
                    case common.MimeType.React:
                        return "/resources/icons/18/react.png";
                    case common.MimeType.Graphql:
                        return "/resources/icons/18/graphql.png";
                    default:
                        throw new ApplicationException("This page has a wrong PageType");
                }
            }
        }

        public override string DomainsName
        {
            get
            {
                var ooap = Entity as OxygenAdminPageSearchable;
                return this.BuildDomainsList(ooap.Domains);
            }
        }

        public override string Name
		{
			get
			{
				// A null entity yields an empty name, so the filter match in Visibility gets an
				// empty string.
				if (Entity != null)
				{
					return Entity.Name;
				}
				return string.Empty;
			}
		}

		public ResultsTreeNodePage(OxygenAdminDomain Domain, admin.BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
			: base(Domain, entity, filterSettings)
		{
		}

		public override Visibility Visibility
		{
			get
			{
				// All three conditions must hold; for example, empty filter text,
				// ShowEntitiesPublished false and IsInProduction true make the node Collapsed.
				if (
					(string.IsNullOrEmpty(FilterSettings.FilterText) || FilterSettings.Matches(Name))
					&& (FilterSettings.ShowEntitiesDeleted || !IsDeleted)
					&& (FilterSettings.ShowEntitiesPublished || !IsInProduction)
					)
				{
					return Visibility.Visible;
				}

				// Collapsed rather than Hidden, so the node takes no space in the tree's layout.
				return Visibility.Collapsed;
			}
		}
	}
}
