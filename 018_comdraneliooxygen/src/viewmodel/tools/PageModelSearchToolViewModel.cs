/*
 * Searches page models by free text only: CreateParameters sends base FindOxygenEntitiesParameters
 * with just SearchText set.
 */
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class PageModelSearchToolViewModel : BaseSearchToolViewModel<OxygenPageModelServiceClient>
    {
        protected override FindOxygenEntitiesParameters CreateParameters()
        {
            return new FindOxygenEntitiesParameters
            {
                SearchString = SearchText
            };
        }
    }
}
