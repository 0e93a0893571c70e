/*
 * Code-behind for the PageModelViewModel view, giving the base class its overlay target.
 */
using com.dranelio.oxygen.viewmodel;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.view
{
    /// <summary>
    /// Logique d'interaction pour PageModelView.xaml
    /// </summary>
    public partial class PageModelView : BaseOxygenView<PageModelViewModel>
    {
        public PageModelView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Whatever this returns is disabled-over and covered by ShowAdorner.
        /// </summary>
        public override UIElement GetAdornerContainer()
        {
            return AdornerContainer;
        }
    }
}
