/*
 * Code-behind for the PropertyViewModel view, exposing its overlay container to the base class.
 */
using System.Windows;
using System.Windows.Controls;
using com.dranelio.oxygen.viewmodel;

namespace com.dranelio.oxygen.view
{
    /// <summary>
    /// Logique d'interaction pour PropertyView.xaml
    /// </summary>
    public partial class PropertyView : BaseOxygenView<PropertyViewModel>
    {
        public PropertyView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The element named AdornerContainer in the XAML is the overlay target.
        /// </summary>
        public override UIElement GetAdornerContainer()
        {
            return AdornerContainer;
        }
    }
}
