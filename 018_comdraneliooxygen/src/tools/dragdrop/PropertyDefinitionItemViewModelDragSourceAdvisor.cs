/*
 * Supplies the PropDef of a PropertyDefinitionItemViewModel as drag data; any other data context
 * type makes the cast throw.
 */
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.dragdrop;

namespace com.dranelio.oxygen.tools.dragdrop
{
	public class PropertyDefinitionItemViewModelDragSourceAdvisor : DefaultDragSourceAdvisor
	{
		public override object GetDragDataFromDataContext(object dataContextSource)
		{
			return ((PropertyDefinitionItemViewModel)dataContextSource).PropDef;
		}
	}
}
