using System.Windows;
using com.dranelio.oxygen.viewmodel.tools;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Translation of the technical fragments per domain, over FragmentTraductionViewModel (opened
    /// by WindowManager.OpenOtherWindow, which sets its view model).
    /// </summary>
    public partial class FragmentTraductionView : BaseOxygenView<FragmentTraductionViewModel>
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
