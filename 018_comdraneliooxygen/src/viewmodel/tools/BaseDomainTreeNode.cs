/*
 * Base view model for one node of a domain tree: it holds the domain, the list of context
 * references and shared filter settings, and it exposes change-notifying flags for the publish,
 * unpublish, restore and delete actions. Subclasses supply the name, the visibility, the add logic
 * and the child and entity lookups through abstract members, while this class supplies command
 * placeholders and a sort order for sibling nodes. The full constructor subscribes to the filter
 * settings, so any filter change re-announces Visibility for bindings to re-read.
 * getContextNode(Context) builds on the abstract single-reference lookup to walk down the tree one
 * context element at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using com.dranelio.oxygen.admin;
using com.dranelio.url.v6;
using GalaSoft.MvvmLight.Command;
using IComparable = System.IComparable;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public abstract class BaseDomainTreeNode : BaseOxygenViewModel,IComparable<BaseDomainTreeNode>, IComparable
    {
        #region Observable properties
        /// <summary>
        /// Set only by the constructor and cleared only by TerminateFirstRendering, so it stays
        /// true from construction until that call.
        /// </summary>
        public Boolean IsFirstRendering { get; private set; }

        public OxygenAdminDomain Domain { get; private set; }
        
        public IList<IContextReference> Context { get; protected set; }

        public DomainTreeFilterSettings FilterSettings { get; set; }
        
        public abstract String Name { get; }

        public virtual string TooltipValue { get { return null; } }

        public Boolean IsSelected { get; set; }
        
        public abstract Boolean IsSelectedForPublish { get; set; }

        /// <summary>
        /// The <see cref="IsPublishEnabled" /> property's name.
        /// </summary>
        public const string IsPublishEnabledPropertyName = "IsPublishEnabled";

        /// <summary>
        /// Backing fields for the action flags below start false, so every action reads as disabled
        /// until a subclass or caller sets it.
        /// </summary>
        private Boolean _isPublishEnabled;

        /// <summary>
        /// Sets and gets the IsPublishEnabled property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Boolean IsPublishEnabled
        {
            get
            {
                return _isPublishEnabled;
            }

            set
            {
                // Returning early on an unchanged value means PropertyChanged fires only on a real
                // change, so repeated assignments do not make bindings refresh; the other flag
                // setters in this region follow the same pattern.
                if (_isPublishEnabled == value)
                {
                    return;
                }

                _isPublishEnabled = value;
                RaisePropertyChanged(IsPublishEnabledPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="IsUnpublishEnabled" /> property's name.
        /// </summary>
        public const string IsUnpublishEnabledPropertyName = "IsUnpublishEnabled";

        private Boolean _isUnpublishEnabled;

        /// <summary>
        /// Sets and gets the IsUnpublishEnabled property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Boolean IsUnpublishEnabled
        {
            get
            {
                return _isUnpublishEnabled;
            }

            set
            {
                if (_isUnpublishEnabled == value)
                {
                    return;
                }

                _isUnpublishEnabled = value;
                RaisePropertyChanged(IsUnpublishEnabledPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="IsRestoreBackupEnabled" /> property's name.
        /// </summary>
        public const string IsRestoreBackupEnabledPropertyName = "IsRestoreBackupEnabled";

        private Boolean _isRestoreBackupEnabled;

        /// <summary>
        /// Sets and gets the IsRestoreBackupEnabled property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Boolean IsRestoreBackupEnabled
        {
            get
            {
                return _isRestoreBackupEnabled;
            }

            set
            {
                if (_isRestoreBackupEnabled == value)
                {
                    return;
                }

                _isRestoreBackupEnabled = value;
                RaisePropertyChanged(IsRestoreBackupEnabledPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="IsRestoreProdEnabled" /> property's name.
        /// </summary>
        public const string IsRestoreProdEnabledPropertyName = "IsRestoreProdEnabled";

        private Boolean _isRestoreProdEnabled;

        /// <summary>
        /// Sets and gets the IsRestoreProdEnabled property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Boolean IsRestoreProdEnabled
        {
            get
            {
                return _isRestoreProdEnabled;
            }

            set
            {
                if (_isRestoreProdEnabled == value)
                {
                    return;
                }

                _isRestoreProdEnabled = value;
                RaisePropertyChanged(IsRestoreProdEnabledPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="IsDeleteFromProdEnabled" /> property's name.
        /// </summary>
        public const string IsDeleteFromProdEnabledPropertyName = "IsDeleteFromProdEnabled";

        private Boolean _isDeleteFromProdEnabled;

        /// <summary>
        /// Sets and gets the IsDeleteFromProdEnabled property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Boolean IsDeleteFromProdEnabled
        {
            get
            {
                return _isDeleteFromProdEnabled;
            }

            set
            {
                if (_isDeleteFromProdEnabled == value)
                {
                    return;
                }

                _isDeleteFromProdEnabled = value;
                RaisePropertyChanged(IsDeleteFromProdEnabledPropertyName);
            }
        }


        /// <summary>
        /// The <see cref="IsExpanded" /> property's name.
        /// </summary>
        public const string IsExpandedPropertyName = "IsExpanded";

        /// <summary>
        /// Starts true, so newly built nodes show as expanded until the UI or code collapses them.
        /// </summary>
        private Boolean _isexpanded = true;

        /// <summary>
        /// Sets and gets the IsExpanded property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Boolean IsExpanded
        {

            get
            {
                return _isexpanded;
            }


            set
            {
                if( _isexpanded == value )
                {

                    return;
                }


                _isexpanded = value;
                RaisePropertyChanged(IsExpandedPropertyName);
            }
        }

        #endregion

        /// <summary>
        /// Leaves Domain, Context and FilterSettings null and subscribes to nothing; nodes built
        /// this way get no Visibility notifications from filter changes.
        /// </summary>
        public BaseDomainTreeNode()
        {}

        /// <summary>
        /// filterSettings must not be null, because its PropertyChanged event is subscribed to
        /// right away and a null value would throw there.
        /// </summary>
        public BaseDomainTreeNode(OxygenAdminDomain Domain, IList<IContextReference> context,DomainTreeFilterSettings filterSettings, Boolean isFirstRendering = false) : this()
        {
            FilterSettings = filterSettings;
            // Only this instance's event is hooked; a later assignment to the public
            // FilterSettings setter does not add a subscription on the new object.
            FilterSettings.PropertyChanged +=FilterSettings_PropertyChanged;

            this.Domain = Domain;
            Context = context;
          
            IsFirstRendering = isFirstRendering;
        }

        protected virtual void FilterSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Visibility is an abstract computed property with no setter, so the notification has
            // to be raised by hand here for bindings to re-evaluate it after any filter property
            // changes.
            this.RaisePropertyChanged("Visibility", true);
        }

        public abstract bool Add(BaseOxygenContextualEntity entity);

        /// <summary>
        /// Overload taking a position into the context list, so a subclass can add an entity one
        /// context level at a time.
        /// </summary>
        protected abstract bool Add(BaseOxygenContextualEntity entity, int ContextElementPosition);

        protected abstract BaseDomainTreeNodeWithChildren getChild(IContextReference toLookFor);

        internal abstract BaseDomainTreeNodeEntity getTheEntityNode(IOxygenEntity toLookFor);

        internal abstract DomainTreeNodeContextElement getContextNode(IContextReference toLookFor);

        /// <summary>
        /// Computed by each subclass; FilterSettings_PropertyChanged re-announces it whenever a
        /// filter setting changes.
        /// </summary>
        public abstract Visibility Visibility { get; }

        #region Commands

        public RelayCommand OpenCommand { get; set; }
        public RelayCommand AddPageCommand { get; set;}
        public RelayCommand AddPropertyCommand { get; set;}
        public RelayCommand AddDirectoryCommand { get; set;}
        public RelayCommand CopyCommand { get; set;}
        public RelayCommand PasteCommand { get; set;}
        public RelayCommand PublishCurrentItemCommand { get; set;}
        public RelayCommand OpenEntityProductionCommand { get; set; }
        public RelayCommand UnpublishCommand { get; set; }
        public RelayCommand RestoreBackupCommand { get; set; }
        public RelayCommand RestoreProdCommand { get; set; }
        public RelayCommand DeleteFromProdCommand { get; set; }
        public RelayCommand MouseDoubleClickCommand { get; set; }      

        #endregion

        /// <summary>
        /// Gives every command a no-op action whose CanExecute always returns false, so bound
        /// controls stay disabled and no command is null; subclasses replace the ones they support.
        /// base.InitializeCommands() runs first so the base class's own commands are set up before
        /// these.
        /// </summary>
        protected override void InitializeCommands()
        {
            base.InitializeCommands();

            #region Commands init
            this.OpenCommand = new RelayCommand(() => {}, () => false);
            this.AddPageCommand = new RelayCommand(() => { }, () => false);
            this.AddPropertyCommand = new RelayCommand(() => { }, () => false);
            this.AddDirectoryCommand = new RelayCommand(() => { }, () => false);
            this.CopyCommand = new RelayCommand(() => { }, () => false);
            this.PasteCommand = new RelayCommand(() => { }, () => false);
            this.PublishCurrentItemCommand = new RelayCommand(() => { }, () => false);
            this.OpenEntityProductionCommand = new RelayCommand(() => { }, () => false);
            this.UnpublishCommand = new RelayCommand(() => { }, () => false);
            this.RestoreBackupCommand = new RelayCommand(() => { }, () => false);
            this.DeleteFromProdCommand = new RelayCommand(() => { }, () => false);
            this.RestoreProdCommand = new RelayCommand(() => { }, () => false);
            this.MouseDoubleClickCommand = new RelayCommand(() => { }, () => false);
            #endregion
        }

        /// <summary>
        /// Virtual so subclasses can also clear first-rendering state on their children.
        /// </summary>
        public virtual void TerminateFirstRendering()
        {
            IsFirstRendering = false;
        }

        /// <summary>
        /// Sorts ctxt in place, which also changes the caller's object, then resolves its first
        /// element from this node and each following element from the node found one step before.
        /// Example: a sorted context [a, b, c] gives the node for a under this, then b under a,
        /// then c under b; if b is not found, the loop stops and null is returned. ctxt[0] is read
        /// unconditionally, so the context must hold at least one element.
        /// </summary>
        public DomainTreeNodeContextElement getContextNode(Context ctxt)
        {
            ctxt.Sort();
            DomainTreeNodeContextElement dtn = this.getContextNode(ctxt[0]);
            if (dtn != null)
            {
                for (Int32 i = 1; i < ctxt.Count && dtn != null; i++)
                {
                    dtn = dtn.getContextNode(ctxt[i]);
                }
            }
            return dtn;
        }

        #region IComparable implementation
        /// <summary>
        /// A null argument or one that is not a BaseDomainTreeNode throws ArgumentException;
        /// otherwise the typed overload decides.
        /// </summary>
        public Int32 CompareTo(object obj)
        {
            BaseDomainTreeNode ctn = obj as BaseDomainTreeNode;
            if (ctn != null)
                return this.CompareTo(ctn);
            else
                throw new ArgumentException("object is not a ContextTreeNode");
        }

        public virtual Int32 CompareTo(BaseDomainTreeNode other)
        {
            // Because && binds tighter than ||, this branch covers two pages or two properties
            // only; there a deleted entity sorts after a non-deleted one, and when both or neither
            // are deleted the comparison falls through to the names.
            if (this is DomainTreeNodePage && other is DomainTreeNodePage || this is DomainTreeNodeProperty && other is DomainTreeNodeProperty)
            {
                BaseDomainTreeNodeEntity Entity = this as BaseDomainTreeNodeEntity;
                BaseDomainTreeNodeEntity otherEntity = other as BaseDomainTreeNodeEntity;
                int comparaison = 0;
                if (Entity.IsDeleted && !otherEntity.IsDeleted)
                {
                    comparaison = 1;
                }
                else if (!Entity.IsDeleted && otherEntity.IsDeleted)
                {
                    comparaison = -1;
                }
                if (comparaison != 0)
                {
                    return comparaison;
                }
            }
            else
            {
                //Directories before entities
                if (this is DomainTreeNodeDirectory && other is BaseDomainTreeNodeEntity)
                {
                    return -1;
                }
                if (this is BaseDomainTreeNodeEntity && other is DomainTreeNodeDirectory)
                {
                    return 1;
                }
                //Entities after  Contexts
                if (this is DomainTreeNodeDirectory && other is DomainTreeNodeContextElement)
                {
                    return -1;
                }
                if (this is BaseDomainTreeNodeEntity && other is DomainTreeNodeContextElement)
                {
                    return 1;
                }
                if (this is DomainTreeNodeContextElement && other is DomainTreeNodeDirectory)
                {
                    return 1;
                }
            }
            // Final tie-break on the abstract Name using string.CompareTo, which is
            // culture-sensitive, so for example "Alpha" sorts before "beta" even though 'A' and
            // 'b' differ in case; a null Name on this node throws.
            return this.Name.CompareTo(other.Name);
        }
        #endregion
    }
}
