using System.Windows;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Translation of the technical fragments per domain, over FragmentTraductionViewModel (opened
    /// by WindowManager.OpenOtherWindow, which sets its view model).
    /// </summary>
    public partial class FragmentTraductionView : BaseOxygenView
    {
        public FragmentTraductionView()
        {
            InitializeComponent();
        }

        public override UIElement GetAdornerContainer()
        {
            return AdornerContainer;
        }
    }
}
