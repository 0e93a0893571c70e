using System.ServiceModel;
using com.dranelio.oxygen.admin;

namespace com.dranelio.wcf.oxygen.admin
{
	/// <summary>
	/// Service of the page models: the operations common to the Oxygen entities.
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Required)]
	public interface IOxygenPageModelService
		: IBaseOxygenEntityService<OxygenAdminPageModel>
	{
	}
}
