/*
 * Code-behind linking PageMetadataViewModel to its XAML and to the overlay helpers of its base
 * view.
 */
using com.dranelio.oxygen.viewmodel;
using System.Windows;
using System.Windows.Controls;


namespace com.dranelio.oxygen.view
{
    /// <summary>
    /// Logique d'interaction pour PageMetadataView.xaml
    /// </summary>
    public partial class PageMetadataView : BaseOxygenView<PageMetadataViewModel>
    {
        public PageMetadataView()
        {
            // The parameterless base constructor runs first, so ViewModel is already set when the
            // XAML loads.
            InitializeComponent();
        }

        public override UIElement GetAdornerContainer()
        {
            return AdornerContainer;
        }
    }
}
