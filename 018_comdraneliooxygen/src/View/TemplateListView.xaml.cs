/*
 * Code-behind for the template list: a double-click climbs the visual tree from the clicked
 * element to its ListViewItem. It then passes that item's template to the view model's
 * OpenCommand. Clicks that reach no item do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using com.dranelio.oxygen.viewmodel;
using com.dranelio.oxygen.admin;

namespace com.dranelio.oxygen.view
{
    /// <summary>
    /// Interaction logic for TemplateListView.xaml
    /// </summary>
    public partial class TemplateListView : UserControl
    {
        #region Constructors
        public TemplateListView()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        /// <summary>
        /// Open template onDoubleClick event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TemplatesListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // This cast runs before the click position is checked, so any double-click throws if
            // the DataContext is not a TemplateListViewModel.
            TemplateListViewModel vm = (TemplateListViewModel)this.DataContext;
            DependencyObject originalSource = (DependencyObject)e.OriginalSource;

            // Find ListViewItem in the click path
            while ((originalSource != null) && !(originalSource is ListViewItem))
            {
                originalSource = VisualTreeHelper.GetParent(originalSource);
            }

            // A double-click on the header, a scrollbar or empty space climbs to the root and ends
            // here with null.
            if (originalSource == null)
            {
                return;    // Not clicked on any item
            }

            ListViewItem item = originalSource as ListViewItem;

            if (item != null)
            {
                // The item's DataContext is the bound template, and this cast throws if it is not
                // an OxygenAdminTemplate.
                vm.OpenCommand.Execute((OxygenAdminTemplate)item.DataContext);
            }

            // The event is left unhandled, so it keeps routing to handlers further up the tree.
            e.Handled = false;
        }
        #endregion
    }
}
