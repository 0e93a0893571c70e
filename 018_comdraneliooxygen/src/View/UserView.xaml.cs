/*
 * Code-behind for the user screen, bound to a UserViewModel, which returns the markup's
 * AdornerContainer element whenever the base view asks for its adorner container.
 */
using com.dranelio.oxygen.viewmodel;
using System.Windows;

namespace com.dranelio.oxygen.view
{
	/// <summary>
	/// Interaction logic for UserView.xaml
	/// </summary>
	public partial class UserView : BaseOxygenView<UserViewModel>
    {
		public UserView()
		{
			InitializeComponent();
		}

        public override UIElement GetAdornerContainer()
        {
            return AdornerContainer;
        }
    }
}
