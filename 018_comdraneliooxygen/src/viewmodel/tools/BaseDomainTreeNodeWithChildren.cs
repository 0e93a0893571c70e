/*
 * Builds a tree node that owns a sorted list of child nodes and files contextual entities under
 * it: first by the entity's context elements in sorted order, then by directory name, and
 * otherwise as leaf entity nodes. Add(entity) sorts the context and starts a recursion whose
 * position index picks the context element for each level. The node also wires the add-page,
 * add-property, add-directory and paste commands, which open entity windows prefilled with this
 * node's domain and context. Publish selection and the end of first rendering both cascade down
 * through Children.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.message;
using com.dranelio.oxygen.view.tools;
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.url.v6;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public abstract class BaseDomainTreeNodeWithChildren : BaseDomainTreeNode
    {
        public const string IsSelectedForPublishPropertyName = "IsSelectedForPublish";

        private bool _isSelectedForPublish;

        /// <summary>
        /// Created in the constructor, so it is not null once construction finishes; new nodes are
        /// placed by the collection's sort order, not by insertion order.
        /// </summary>
        public SortedObservableCollection<BaseDomainTreeNode> Children { get; private set; }

        public override bool IsSelectedForPublish
        {
            get
            {
                return _isSelectedForPublish;
            }
            set
            {
                // The early return stops both the cascade and the change notification when nothing
                // changes; nodes that have children pass the value on the same way, so one
                // assignment reaches the whole subtree.
                if (_isSelectedForPublish == value)
                    return;

                _isSelectedForPublish = value;
                foreach (var child in Children)
                    child.IsSelectedForPublish = value;

                RaisePropertyChanged(IsSelectedForPublishPropertyName);
            }
        }

        public override Visibility Visibility
        {
            get
            {
                // With no children, All returns true, so an empty node is collapsed as well.
                if (Children.All(n => n.Visibility == Visibility.Collapsed))
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public BaseDomainTreeNodeWithChildren(OxygenAdminDomain Domain, IList<IContextReference> context, DomainTreeFilterSettings filterSettings, bool isFirstRendering = false)
            : base(Domain, context, filterSettings, isFirstRendering)
        {
            Children = new SortedObservableCollection<BaseDomainTreeNode>();
        }

        #region Associated Command 

        protected override void InitializeCommands()
        {
            base.InitializeCommands();

            AddPageCommand = new RelayCommand(AddPage, CanAddPage);
            AddPropertyCommand = new RelayCommand(AddProperty, CanAddProperty);
            AddDirectoryCommand = new RelayCommand(AddDirectory, CanAddDirectory);
            PasteCommand = new RelayCommand(PastePageProperty, CanPaste);
        }

        private void AddPage()
        {
            // The new page gets a Context built from this node's context, or an empty Context at
            // the root, and gets this node's domain; it is assigned to the view model only after
            // the window has opened.
            OxygenAdminPage newPage = new OxygenAdminPage(OxygenApplication.Current.AppClient.CurrentUserDate);
            if (Context == null)
                newPage.Context = new Context();
            else
                newPage.Context = new Context(Context);
            newPage.Domains.Add(Domain);

            var VM = (PageViewModel)WindowManager.OpenNewEntityWindow(OxygenDataType.Page);
            VM.OxygenEntity = newPage;
        }

        private void AddProperty()
        {
            var VM = (PropertyViewModel)WindowManager.OpenNewEntityWindow(OxygenDataType.Property);

            // Each context reference is cast to IOxygenAdminContextElement and added one by one,
            // so the new property starts under the same context path as this node.
            if (Context != null && Context.Count > 0)
                foreach (var cr in Context)
                    VM.ContextVM.ContextCollection.Add((IOxygenAdminContextElement)cr);

            VM.EntityDomainsVM.AddDomain(Domain);
        }

        private void AddDirectory()
        {
            NewDirectoryViewModel newDirDialog = new NewDirectoryViewModel();
            NewDirectoryView newDirWindow = new NewDirectoryView
            {
                DataContext = newDirDialog
            };
            newDirWindow.ShowDialog();
            // The directory node is created only when the dialog is confirmed; it receives this
            // node's context as a list (null at the root) and starts with no children.
            if (newDirWindow.DialogResult.Value)
            {
                string dirName = newDirDialog.DirName;
                DomainTreeNodeDirectory newDir = new DomainTreeNodeDirectory(Domain, Context == null ? null : Context.ToList(), FilterSettings, dirName);
                Children.Add(newDir);
            }
        }

        /// <summary>
        /// These four checks return true by default; DomainTreeNodeDirectory overrides them all to
        /// return false, so those commands are disabled on directory nodes.
        /// </summary>
        protected virtual bool CanAddPage()
        {
            return true;
        }

        protected virtual bool CanAddProperty()
        {
            return true;
        }

        protected virtual bool CanAddDirectory()
        {
            return true;
        }

        private void PastePageProperty()
        {
            // A page or property from the clipboard is retargeted before it opens: its context is
            // replaced with this node's context (kept at the root), this domain is added, and its
            // directory is cleared; any other clipboard content is ignored.
            object obj = OxygenClipboard.GetData();
            if (obj is OxygenAdminPage)
            {
                OxygenAdminPage oxyPage = (OxygenAdminPage)obj;
                if (Context != null)
                    oxyPage.Context = new Context(Context);
                oxyPage.Domains.Add(Domain);
                oxyPage.Directory = null;
                WindowManager.OpenEntityWindow(oxyPage, true);
            }
            else if (obj is OxygenAdminProperty)
            {
                OxygenAdminProperty oxyProp = (OxygenAdminProperty)obj;
                if (Context != null)
                    oxyProp.Context = new Context(Context);
                oxyProp.Domains.Add(Domain);
                oxyProp.Directory = null;
                WindowManager.OpenEntityWindow(oxyProp, true);
            }
        }

        protected virtual bool CanPaste()
        {
            return true;
        }
        #endregion 

        #region First rendering mode

        /// <summary>
        /// Each node ends its own first rendering and then its children's, so one call on the root
        /// reaches every node depth first.
        /// </summary>
        public override void TerminateFirstRendering()
        {
            base.TerminateFirstRendering();

            if (Children != null)
            {
                foreach (var child in Children)
                {
                    child.TerminateFirstRendering();
                }
            }
        }

        /// <summary>
        /// Use this method to create the hierachy (first element is the culture)
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public override bool Add(BaseOxygenContextualEntity entity)
        {
            // Sorting first makes entities whose contexts hold the same elements in a different
            // order follow the same path of context nodes instead of creating duplicate branches.
            if(entity.Context!=null)
                entity.Context.Sort();
            return Add(entity, 0);
        }

        /// <summary>
        /// This method is used by the leaf to hang up the entity 
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="ContextElementPosition"></param>
        /// <returns></returns>
        protected override bool Add(BaseOxygenContextualEntity entity, int ContextElementPosition)
        {
         
            bool AddedItemSelected = false;

            // Example: an entity with context [A, B] and no directory. At position 0 the root
            // finds or creates a node for A with context [A]; that node at position 1 does the
            // same for B with [A, B]; at position 2 the count is no longer greater, so the node
            // for B holds the leaf.
            if (entity.Context != null && entity.Context.Count > ContextElementPosition)
            {
                BaseDomainTreeNodeWithChildren child = getChild(entity.Context[ContextElementPosition]);
                if (child == null)
                {
                    child = new DomainTreeNodeContextElement(Domain, entity.Context.ToList().GetRange(0, ContextElementPosition + 1), entity.Context[ContextElementPosition], FilterSettings);
                    Children.Add(child);
                }

                // Only this branch passes a child's result upward; the directory branch drops the
                // child's result and the leaf branch returns false.
                AddedItemSelected = child.Add(entity, ContextElementPosition + 1);
            }
            else if (!string.IsNullOrEmpty(entity.Directory))
            {
                // The directory node is created with this node's context and the same position;
                // DomainTreeNodeDirectory.Add ignores the position and adds the entity directly as
                // a leaf.
                BaseDomainTreeNodeWithChildren child = getDirectory(entity.Directory);
                if (child == null)
                {
                    child = new DomainTreeNodeDirectory(Domain, Context, FilterSettings, entity.Directory);
                    Children.Add(child);
                }
                child.Add(entity, ContextElementPosition);
            }
            else
            {
                // Both factories receive Domain; the null check alone decides whether Create or
                // ResultsCreate builds the leaf.
                if (Domain != null)
                    Children.Add(BaseDomainTreeNodeEntity.Create(Domain, entity, FilterSettings));
                else
                    Children.Add(BaseDomainTreeNodeEntity.ResultsCreate(Domain, entity , FilterSettings));
            }
            return AddedItemSelected;
        }

        protected override BaseDomainTreeNodeWithChildren getChild(IContextReference toLookFor)
        {
            if (Children == null)
                return null;

            // Returns the first context-element child whose element Equals the reference, or null,
            // which makes Add create a new branch.
            return (DomainTreeNodeContextElement)Children.FirstOrDefault(c => c is DomainTreeNodeContextElement && ((DomainTreeNodeContextElement)c).ContextElement != null && ((DomainTreeNodeContextElement)c).ContextElement.Equals(toLookFor));
        }

        private BaseDomainTreeNodeWithChildren getDirectory(string toLookFor)
        {
            if (Children == null)
                return null;

            // Directories are matched by their Name with an ordinal, case-sensitive string
            // comparison, so "News" and "news" become two separate nodes.
            return (DomainTreeNodeDirectory)Children.FirstOrDefault(c => c is DomainTreeNodeDirectory && ((DomainTreeNodeDirectory)c).Name != null && ((DomainTreeNodeDirectory)c).Name.Equals(toLookFor));
        }

        internal override DomainTreeNodeContextElement getContextNode(IContextReference toLookFor)
        {
            DomainTreeNodeContextElement res = null;

            if (Children != null)
            {
                // Depth-first search: each child is asked in collection order and the first
                // non-null match ends the loop.
                for (int i = 0; i < (Children as ObservableCollection<BaseDomainTreeNode>).Count; i++)
                {
                    res = Children[i].getContextNode(toLookFor);
                    if (res != null)
                        break;
                }
            }
            return res;
        }

        /// <summary>
        /// A node with children never matches an entity itself; DomainTree.getEntityNode asks each
        /// child, so a match can come only from a node that overrides this.
        /// </summary>
        internal override BaseDomainTreeNodeEntity getTheEntityNode(IOxygenEntity toLookFor)
        {
            return null;
        }
        #endregion 
    }
}
