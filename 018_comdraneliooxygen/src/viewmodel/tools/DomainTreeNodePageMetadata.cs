/*
 * A leaf in the domain tree that wraps a page metadata entity: it shows the entity's name and its
 * domains, hides itself according to the shared filter settings, and can put a full page metadata
 * copy on the clipboard.
 */
namespace com.dranelio.oxygen.viewmodel.tools
{
    using System.Windows;

    using com.dranelio.oxygen.admin;
    using com.dranelio.oxygen.viewmodel;
    using helper;

    public class DomainTreeNodePageMetadata : BaseDomainTreeNodeEntity
    {
        #region Properties

        public override string Name
        {
            get { return Entity != null ? Entity.Name : string.Empty; }
        }

        public virtual string DomainsName
        {
            get {

                // The entity can be either the full page metadata or the searchable variant it
                // derives from; both carry the domains.
                OxygenAdminPageMetadataSearchable pm = (OxygenAdminPageMetadataSearchable)Entity;
                return this.BuildDomainsList(pm.Domains);
            }
        }

        /// <summary>
        /// Visible only while page metadata is shown in the filter and the filter text is empty or
        /// Matches the name; with that option unchecked the text is never consulted and the node is
        /// collapsed.
        /// </summary>
        public override Visibility Visibility
        {
            get
            {
                if (FilterSettings.ShowPageMetadatasIsChecked)
                {
                    if (string.IsNullOrEmpty(FilterSettings.FilterText) ||
                        FilterSettings.Matches(Name))
                        return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The icon is turned on for every page metadata node.
        /// </summary>
        public DomainTreeNodePageMetadata(OxygenAdminDomain Domain, BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
            : base(Domain, entity, filterSettings)
        {
            this.IconVisible = true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds a full OxygenAdminPageMetadata from either kind of entity, using the constructor
        /// for the type actually held and the source's Context, sets the source's Id on it, and
        /// places the copy on OxygenClipboard.
        /// </summary>
        protected override void CopyPageProperty()
        {
            OxygenAdminPageMetadata OtherEntity = Entity as OxygenAdminPageMetadata;
            OxygenAdminPageMetadata OxyEntity = null;

            if (OtherEntity != null)
                OxyEntity = new OxygenAdminPageMetadata(OtherEntity, Entity.Context);
            else
                OxyEntity = new OxygenAdminPageMetadata((OxygenAdminPageMetadataSearchable)Entity, Entity.Context);
                
            OxyEntity.Id = Entity.Id;

            OxygenClipboard.SetData(OxyEntity);
        }
        #endregion

    }
}
