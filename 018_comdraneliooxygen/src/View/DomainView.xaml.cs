/*
 * Code-behind for the view over a DomainViewModel, naming the element that receives the waiting
 * overlay.
 */
using com.dranelio.oxygen.viewmodel;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.view
{
    /// <summary>
    /// Logique d'interaction pour DomainView.xaml
    /// </summary>
    public partial class DomainView : BaseOxygenView<DomainViewModel>
    {
        public DomainView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the XAML element named AdornerContainer.
        /// </summary>
        public override UIElement GetAdornerContainer()
        {
            return AdornerContainer;
        }
    }
}
