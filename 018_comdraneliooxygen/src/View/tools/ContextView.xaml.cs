using System.Windows.Controls;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Context of an entity (its context elements), over the entity's ContextViewModel.
    /// </summary>
    public partial class ContextView : UserControl
    {
        public ContextView()
        {
            InitializeComponent();
        }
    }
}
