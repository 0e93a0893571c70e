/*
 * Profile contract that fixes the inherited entity operations to OxygenProfileEntity. It adds
 * reading profile rights, features and profiles, and saving a profile. Each addition is a
 * Begin/End asynchronous pair plus a Cancel operation keyed by the task Guid passed to Begin.
 */
using System;
using System.ServiceModel;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;

namespace com.dranelio.wcf.oxygen.admin
{
	[ServiceContract(SessionMode = SessionMode.Required)]
	public interface IOxygenProfileService
		: IBaseOxygenEntityService<OxygenProfileEntity>
	{
		#region GetProfileRights

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetProfileRights(GetProfileRightsParameters parameters, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<OxygenProfileRight[]> EndGetProfileRights(IAsyncResult ar);

		[OperationContract]
		bool CancelGetProfileRights(Guid taskId);

		#endregion

		#region GetFeatures

		/// <summary>
		/// Unlike the other Begin methods in this contract it carries no NetDataContractFormat
		/// attribute, and like GetProfiles it takes an untyped object argument.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		IAsyncResult BeginGetFeatures(object obj, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<OxygenAdminFeature[]> EndGetFeatures(IAsyncResult ar);

		[OperationContract]
		bool CancelGetFeatures(Guid taskId);

		#endregion
		
		#region GetProfiles

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetProfiles(object obj, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<OxygenProfileEntity[]> EndGetProfiles(IAsyncResult ar);

		[OperationContract]
		bool CancelGetProfiles(Guid taskId);

		#endregion

		#region SaveProfile

		/// <summary>
		/// Takes the entity directly and End returns an OxygenProfileEntity, separate from the
		/// inherited SaveOxygenEntity with its parameters wrapper and conflict faults.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginSaveProfile(OxygenProfileEntity entity, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<OxygenProfileEntity> EndSaveProfile(IAsyncResult ar);

		[OperationContract]
		bool CancelSaveProfile(Guid taskId);

		#endregion
	}
}
