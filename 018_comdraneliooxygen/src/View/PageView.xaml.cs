/*
 * Code-behind for the PageViewModel view, supplying the element used for waiting overlays.
 */
using System.Windows;
using System.Windows.Controls;
using com.dranelio.oxygen.viewmodel;

namespace com.dranelio.oxygen.view
{
    /// <summary>
    /// Logique d'interaction pour PageView.xaml
    /// </summary>
    public partial class PageView : BaseOxygenView<PageViewModel>
    {
        public PageView()
        {
            // DataContext already holds a new PageViewModel here.
            InitializeComponent();
        }

        public override UIElement GetAdornerContainer()
        {
            return AdornerContainer;
        }
    }
}
