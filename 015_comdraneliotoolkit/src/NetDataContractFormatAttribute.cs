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
			// The serializer behavior is looked up on the copy, so the formatter is built from the
			// copy's messages using NetDataContractSerializer.
			OperationDescription netDescription = WithNetDataContractSerializer(description);
			((IOperationBehavior)netDescription.Behaviors.Find<NetDataContractSerializerOperationBehavior>()).ApplyClientBehavior(netDescription, proxy);
		}

		public void ApplyDispatchBehavior(OperationDescription description, System.ServiceModel.Dispatcher.DispatchOperation dispatch)
		{
			OperationDescription netDescription = WithNetDataContractSerializer(description);
			((IOperationBehavior)netDescription.Behaviors.Find<NetDataContractSerializerOperationBehavior>()).ApplyDispatchBehavior(netDescription, dispatch);
		}

		public void Validate(OperationDescription description) { }

		/// <summary>
		/// Copy of the operation whose serializer behavior is the NetDataContractSerializer one: the formatter
		/// takes its serializers from the behaviors of the description it is built on (the list being walked
		/// here cannot be changed).
		/// </summary>
		private static OperationDescription WithNetDataContractSerializer(OperationDescription description)
		{
			// The copy shares message, fault and known-type objects with the original but none of
			// its behaviors. The original description's behaviors stay unchanged.
			OperationDescription copy = new OperationDescription(description.Name, description.DeclaringContract);
			foreach (MessageDescription message in description.Messages) copy.Messages.Add(message);
			foreach (FaultDescription fault in description.Faults) copy.Faults.Add(fault);
			foreach (Type knownType in description.KnownTypes) copy.KnownTypes.Add(knownType);
			copy.SyncMethod = description.SyncMethod;
			copy.BeginMethod = description.BeginMethod;
			copy.EndMethod = description.EndMethod;
			// Built on the copy so it reads the copy's messages.
			copy.Behaviors.Add(new NetDataContractSerializerOperationBehavior(copy));
			return copy;
		}
	}
}
