/*
 * Code-behind for the template screen, bound to a TemplateViewModel, which hands the markup's
 * AdornerContainer element to the base view on request.
 */
using com.dranelio.oxygen.viewmodel;
using System.Windows;

namespace com.dranelio.oxygen.view
{
	/// <summary>
	/// Interaction logic for TemplateView.xaml
	/// </summary>
	public partial class TemplateView : BaseOxygenView<TemplateViewModel>
	{
		public TemplateView()
		{
			InitializeComponent();
		}

		public override UIElement GetAdornerContainer()
		{
			return AdornerContainer;
		}
    }
}
