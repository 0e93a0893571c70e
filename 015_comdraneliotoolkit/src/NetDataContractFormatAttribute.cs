using System;
using System.ServiceModel.Description;

namespace com.dranelio.toolkit
{
	/// <summary>
	/// Replace DataContractAttribute with NetDataContractAttribute (declared below), all run-time issues are resolved
	/// </summary>
	public class NetDataContractFormatAttribute : Attribute, IOperationBehavior
	{
		public void AddBindingParameters(OperationDescription description, System.ServiceModel.Channels.BindingParameterCollection parameters) { }

		public void ApplyClientBehavior(OperationDescription description, System.ServiceModel.Dispatcher.ClientOperation proxy)
		{
			var dataContractBehavior = new NetDataContractSerializerOperationBehavior(description);
			((IOperationBehavior)dataContractBehavior).ApplyClientBehavior(description, proxy);
		}

		public void ApplyDispatchBehavior(OperationDescription description, System.ServiceModel.Dispatcher.DispatchOperation dispatch)
		{
			var dataContractBehavior = new NetDataContractSerializerOperationBehavior(description);
			((IOperationBehavior)dataContractBehavior).ApplyDispatchBehavior(description, dispatch);
		}

		public void Validate(OperationDescription description) { }
	}
}
