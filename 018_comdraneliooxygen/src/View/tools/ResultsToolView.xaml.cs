/*
 * Displays search results with a filter box; callers bracket a search with ShowSearchingAdorner
 * and HideSearchingAdorner, which the base view draws over AdornerContainer.
 */
using System.Windows;
using com.dranelio.oxygen.viewmodel;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.controls.generic;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Results of the search tools, in the FindResultsTool pane of the main window, over the
    /// shared ResultsToolViewModel.
    /// </summary>
    public partial class ResultsToolView : BaseOxygenView<ResultsToolViewModel>
    {
        /// <summary>
        /// The base receives the locator's ResultsToolVM before InitializeComponent loads the XAML.
        /// </summary>
        public ResultsToolView() : base(new ViewModelLocator().ResultsToolVM)
        {
            InitializeComponent();
        }

        public override UIElement GetAdornerContainer()
        {
            return AdornerContainer;
        }

        public void ShowSearchingAdorner()
        {
            ShowAdorner("Searching...");
        }

        public void HideSearchingAdorner()
        {
            HideAdorner();
        }

        private void EqxFilterTb_FilterChanged(object sender, RoutedEventArgs e)
        {
            // Each filter change reapplies the whole filter text to the results list's filter
            // handler.
            GridViewFilterHandler.GetGridViewFilterHandler(EqxResultsListView).FilterList(EqxFilterTb.Text);
        }
    }
}
