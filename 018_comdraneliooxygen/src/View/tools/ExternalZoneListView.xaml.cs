/*
 * Shows external zones in three list views that share one filter text box. The view model comes
 * from a new ViewModelLocator's ExternalZoneVM at construction.
 */
using com.dranelio.oxygen.component.filter;
using com.dranelio.oxygen.viewmodel;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.controls.generic;
using System.Windows;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Interaction logic for ExternalZoneListView.xaml
    /// </summary>
    public partial class ExternalZoneListView : BaseOxygenView<ExternalZoneListViewModel>
    {
        public ExternalZoneListView(): base(new ViewModelLocator().ExternalZoneVM)
        {
            InitializeComponent();
        }

        public override UIElement GetAdornerContainer()
        {
            return AdornerContainer;
        }

       /// <summary>
       /// Each filter change passes the same text to the GridViewFilterHandler attached to each of
       /// the three lists, so all of them stay filtered by one query.
       /// </summary>
       private void FilterTb_FilterChanged(object sender, RoutedEventArgs e)
        {
            (ZonesTwilightListView.GetValue(GridViewFilterHandler.GridViewFilterHandlerProperty) as GridViewFilterHandler).FilterList(FilterTb.Text);
            (ZonesEtsListView.GetValue(GridViewFilterHandler.GridViewFilterHandlerProperty) as GridViewFilterHandler).FilterList(FilterTb.Text);
            (ZonesAllListView.GetValue(GridViewFilterHandler.GridViewFilterHandlerProperty) as GridViewFilterHandler).FilterList(FilterTb.Text);
        }

        private void FilterTb_ResetFilter(object sender, RoutedEventArgs e)
        {
        }
    }
}
