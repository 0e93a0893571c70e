/*
 * Search-result tree node that takes its label, domain list and visibility from the wrapped entity
 * and the shared DomainTreeFilterSettings instead of the base DomainTreeNodeProperty behaviour.
 * Name and DomainsName read Entity directly. Visibility combines the filter's deleted, text and
 * published switches, so a node is shown only when all three allow it. The filter settings reach
 * the base class through the constructor.
 */
using System.Windows;
using com.dranelio.business.admin;
using GalaSoft.MvvmLight;
using com.dranelio.oxygen.admin;
using Visibility = System.Windows.Visibility;

namespace com.dranelio.oxygen.viewmodel.tools
{
    /// <summary>
    /// Custom tree node code for search results
    /// </summary>
    public class ResultsTreeNodeProperty : DomainTreeNodeProperty
    {
        #region overriden
        /// <summary>
        /// Name of the current entity
        /// </summary>
        public override string Name
        {
            get
            {
                // A null Entity yields an empty name, which the text filter in Visibility then
                // tests with Matches.
                return Entity != null ? Entity.Name : string.Empty;
            }
        }

        /// <summary>
        /// List of domains for this entity.
        /// </summary>
        public override string DomainsName
        {
            get
            {
                // Precondition: Entity must be an OxygenAdminPropertySearchable, since the as-cast
                // gives null otherwise and reading Domains would then throw.
                OxygenAdminPropertySearchable o = this.Entity as OxygenAdminPropertySearchable;
                BaseOxygenDomanialEntity result = o;
                return BuildDomainsList(result.Domains);
            }
        }
        #endregion

        /// <summary>
        /// New instance creator
        /// </summary>
        /// <param name="Domain"></param>
        /// <param name="entity"></param>
        /// <param name="filterSettings"></param>
        public ResultsTreeNodeProperty(com.dranelio.oxygen.admin.OxygenAdminDomain Domain, com.dranelio.oxygen.admin.BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
            : base(Domain, entity, filterSettings)
        { }

        /// <summary>
        /// Visibility
        /// </summary>
        public override Visibility Visibility
        {
            get
            {
                Visibility visibility;

                // Checks run in the order deleted, text filter, published, and the first that
                // fails collapses the node, so with ShowEntitiesDeleted false a deleted entity is
                // hidden without Matches being called.
                if (FilterSettings.ShowEntitiesDeleted || !IsDeleted)
                {
                    if (string.IsNullOrEmpty(FilterSettings.FilterText) || FilterSettings.Matches(Name))
                    {
                        if (FilterSettings.ShowEntitiesPublished || !IsInProduction)
                        {
                            visibility = Visibility.Visible;
                        }
                        else
                        {
                            visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        visibility = Visibility.Collapsed;
                    }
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
