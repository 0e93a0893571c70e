/*
 * Supplies the domain search tool's query by overriding CreateParameters to wrap the current
 * search text in parameters tagged with the Domain data type.
 */
using com.dranelio.oxygen.common;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainSearchToolViewModel : BaseSearchToolViewModel<OxygenDomainServiceClient>
    {
        protected override FindOxygenEntitiesParameters CreateParameters()
        {
            return new FindOxygenEntitiesParameters(OxygenDataType.Domain)
            {
                SearchString = this.SearchText
            };
        }
    }
}
