/*
 * Code-behind for the profile view: it loads its markup and gives the base view the element that
 * hosts its adorners.
 */
using System.Windows.Controls;

namespace com.dranelio.oxygen.view
{
    /// <summary>
    /// Logique d'interaction pour ProfileView.xaml
    /// </summary>
    public partial class ProfileView : BaseOxygenView
    {
        #region Constructors

        public ProfileView()
        {
            InitializeComponent();
        }
        #endregion

        #region IOxygenView
        /// <summary>
        /// Adorners attach to the AdornerContainer element rather than to the view itself.
        /// </summary>
        public override System.Windows.UIElement GetAdornerContainer()
        {
            return this.AdornerContainer;
        }
        #endregion
    }
}
