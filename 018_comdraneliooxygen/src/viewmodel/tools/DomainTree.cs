/*
 * Root of one domain's tree: the constructor feeds every entity through Add while the tree is in
 * first-rendering mode, then ends that mode across all nodes. The root stays visible whatever its
 * children show, takes its name from the domain, and sorts ahead of other node kinds.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit.wpf;
using com.dranelio.url.v6;
using System.Collections.Generic;
using System.Windows;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainTree : BaseDomainTreeNodeWithChildren
    {
        public override Visibility Visibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override string Name
        {
            get { return Domain.Name; }
        }

        /// <summary>
        /// The base receives a null context and the first-rendering flag, so entities loaded here
        /// are built in first-rendering mode until TerminateFirstRendering runs.
        /// </summary>
        public DomainTree(OxygenAdminDomain domain, List<BaseOxygenContextualEntity> data, DomainTreeFilterSettings filterSettings)
            : base(domain,null,filterSettings,true)
        {
            foreach (BaseOxygenContextualEntity oe in data)
                Add(oe);
            TerminateFirstRendering();
        }

        public BaseDomainTreeNodeEntity getEntityNode(BaseOxygenContextualEntity toLookFor)
        {
            BaseDomainTreeNodeWithChildren toSearchIn = this;

            // Context must not be null. If no context node matches, the lookup returns null and
            // so does this method.
            if (toLookFor.Context.Count > 0)
                toSearchIn = this.getContextNode(toLookFor.Context);
            if (toSearchIn == null)
                return null;

            BaseDomainTreeNodeEntity res = null;

            // Only the direct children of the matched context node are asked, and the first
            // non-null result wins.
            foreach (BaseDomainTreeNode toBrowse in toSearchIn.Children)
            {
                res = toBrowse.getTheEntityNode(toLookFor);
                if(res!=null)
                    break;
            }
            return res;
        }

        // it is used to compare the domains
        public override int CompareTo(BaseDomainTreeNode other)
        {
            // Two roots compare through the base comparison; against any other node kind the root
            // returns -1 and sorts first.
            if (other is DomainTree)
                return base.CompareTo(other);
            else
                return -1;
        }
    }
}
