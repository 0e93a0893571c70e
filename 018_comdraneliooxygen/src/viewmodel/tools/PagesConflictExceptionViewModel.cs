/*
 * Backs a window that lists existing pages similar to a page being created and shows a read-only
 * detail panel for the selected page, property or page metadata. The SelectedNodeChanged command
 * checks the type of the clicked tree node and loads its entity into the matching child view
 * model. It then sets the IsCurrentItem flags so the matching panel is the one flagged. The child
 * view models are created disabled and with hidden toolbars, and editing is turned off again after
 * each load.
 */
using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Input;
using com.dranelio.asynchronous.wcf;
using GalaSoft.MvvmLight.Command;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.oxygen.view.tools;
using com.dranelio.oxygen.tools;

namespace com.dranelio.oxygen.viewmodel.tools
{
  public class PagesConflictExceptionViewModel : BaseOxygenViewModel
  {
    public ObservableCollection<ResultsTree> RootsCollection { get; set; }
    public DomainTreeFilterSettings FilterSettings { get; set; }
    public PageViewModel PageVM { get; set; }
    public PropertyViewModel PropertyVM { get; set; }
    public PageMetadataViewModel PageMetadataVM { get; set; }
    public RelayCommand<Object> SelectedNodeChanged { get; private set; }
    /// <summary>
    /// Set once in the constructor to the guidance text shown to the user.
    /// </summary>
    public string Explanation { get; private set; }

    public const string SelectedNodePropertyName = "SelectedNode";
    private BaseDomainTreeNode _selectednode = null;
    public BaseDomainTreeNode SelectedNode
    {
      get
      {
        return _selectednode;
      }
      set
      {
        if (_selectednode == value)
          return;
        _selectednode = value;
        RaisePropertyChanged(SelectedNodePropertyName);
      }
    }

    public const string IsCurrentItemPagePropertyName = "IsCurrentItemPage";
    private bool _isCurrentItemPage = false;
    public bool IsCurrentItemPage
    {
      get
      {
        return _isCurrentItemPage;
      }

      set
      {
        if (_isCurrentItemPage == value)
          return;
        _isCurrentItemPage = value;
        RaisePropertyChanged(IsCurrentItemPagePropertyName);
      }
    }

    private bool _isCurrentItemProperty = false;
    public bool IsCurrentItemProperty
    {
      get
      {
        return _isCurrentItemProperty;
      }

      set
      {
        if (_isCurrentItemProperty == value)
          return;
        _isCurrentItemProperty = value;
        RaisePropertyChanged("IsCurrentItemProperty");
      }
    }

    private bool _isCurrentItemPageMetadata = false;
    public bool IsCurrentItemPageMetadata
    {
      get
      {
        return _isCurrentItemPageMetadata;
      }

      set
      {
        if (_isCurrentItemPageMetadata == value)
          return;
        _isCurrentItemPageMetadata = value;
        RaisePropertyChanged("IsCurrentItemPageMetadata");
      }
    }

    /// <summary>
    /// The child view models are disabled and their toolbars hidden, so the panels only display the
    /// loaded entity.
    /// </summary>
    public PagesConflictExceptionViewModel()
      : base()
    {
      RootsCollection = new ObservableCollection<ResultsTree>();
      FilterSettings = new DomainTreeFilterSettings();
      PageVM = new PageViewModel();
      PageVM.IsToolbarVisible = false;
      PageVM.IsEnabled = false;
      PropertyVM = new PropertyViewModel();
      PropertyVM.IsEnabled = false;
      PropertyVM.IsToolbarVisible = false;
      PageMetadataVM = new PageMetadataViewModel();
      PageMetadataVM.IsEnabled = false;
      PageMetadataVM.IsToolbarVisible = false;
      IsCurrentItemPage = false;
      IsCurrentItemProperty = false;
      IsCurrentItemPageMetadata = false;
      // Node types are tested in the order page, property, page metadata; the first match loads
      // its entity and returns, and anything else, null included, falls through to the unselect
      // branch.
      SelectedNodeChanged = new RelayCommand<object>((item) =>
      {
        // Example: clicking a page node loads the page with the node entity's id and sets
        // IsCurrentItemPage alone.
        ResultsTreeNodePage pageNode = item as ResultsTreeNodePage;
        if (pageNode != null)
        {
          // sync PropertyConflictExceptionView with Tree selection
          this.SelectedNode = pageNode; // need to do auto cast to BaseDomainTreeNode
          // Open when clicking
          PageVM.GetEntity(pageNode.Entity.Id);
          // AllowEditing is set to false after each GetEntity call, so a loaded page stays
          // read-only.
          PageVM.AllowEditing = false;
          IsCurrentItemPage = true;
          IsCurrentItemProperty = false;
          IsCurrentItemPageMetadata = false;
          return;
        }
        ResultsTreeNodeProperty propertyNode = item as ResultsTreeNodeProperty;
        if (propertyNode != null)
        {
          this.SelectedNode = propertyNode; // need to do auto cast to BaseDomainTreeNode
          // Open when clicking
          PropertyVM.GetEntity(propertyNode.Entity.Id);
          PropertyVM.AllowEditing = false;
          // IsCurrentItemPage is cleared here, so after a page node a property selection
          // leaves only the property flag set.
          IsCurrentItemPage = false;
          IsCurrentItemProperty = true;
          IsCurrentItemPageMetadata = false;
          return;
        }
        ResultTreeNodePageMetadata pageMetadataNode = item as ResultTreeNodePageMetadata;
        if (pageMetadataNode != null)
        {
          this.SelectedNode = pageMetadataNode; // need to do auto cast to BaseDomainTreeNode
          // Open when clicking
          PageMetadataVM.GetEntity(pageMetadataNode.Entity.Id);
          // As in the other branches, editing is turned off after the load so the metadata stays
          // read-only.
          PageMetadataVM.AllowEditing = false;
          IsCurrentItemProperty = false;
          IsCurrentItemPage = false;
          IsCurrentItemPageMetadata = true;
          return;
        }
        // unselect
        this.IsCurrentItemPage = false;
        this.IsCurrentItemProperty = false;
        this.SelectedNode = null;
      }
      );
      // The text tells the user that similar pages share the context plus the name or the url
      // fragment, and that "Save Anyway" still creates the new page.
      Explanation = "You are trying to create a new Page. Here are similar pages (different domains, same context + same Name or same context + same url fragment)." + Environment.NewLine
        + "In most cases, creating a new page is overkill and useless. It should be better to add the missing domains to the existing page you want to edit." + Environment.NewLine
        + "You can view the full pages by clicking on them and open them from this window." + Environment.NewLine
        + "If you really want to create a new page, clic on \"Save Anyway\".";
    }

    public RelayCommand<MouseButtonEventArgs> PreviewMouseLeftButtonDownCommand
    { get; private set; }

    public RelayCommand OpenCommand
    {
      get;
      private set;
    }

    /// <summary>
    /// The base commands are created first, and then the mouse-down command is added.
    /// </summary>
    protected override void InitializeCommands()
    {
      base.InitializeCommands();
      PreviewMouseLeftButtonDownCommand = new RelayCommand<MouseButtonEventArgs>((MouseButtonEventArgs e) =>
      {
        // A ClickCount above one, that is a double or triple click, runs OpenCommand, but only
        // when OpenCommand reports that it can execute.
        if (e.ClickCount > 1 && OpenCommand.CanExecute(null))
        {
          OpenCommand.Execute(null);
        }
        // set to false, to allow the event to be processed by inherited control
        // so that the context menu will appear on right clic.
        e.Handled = false;
      }
        );
    }

  }
}
