/*
 * Makes WCF serialize an operation's messages with NetDataContractSerializer. Both
 * CreateSerializer overrides ignore the requested type and known types and build that serializer
 * from the root name and namespace only; NetDataContractFormatAttribute installs this behavior on
 * a copied operation description.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Description;
using System.Runtime.Serialization;
using System.Xml;

namespace com.dranelio.toolkit
{
	public class NetDataContractSerializerOperationBehavior : DataContractSerializerOperationBehavior
	{
		public NetDataContractSerializerOperationBehavior(OperationDescription operationDescription) : base(operationDescription) { }

		public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, System.Collections.Generic.IList<Type> knownTypes)
		{
			return new NetDataContractSerializer(name, ns);
		}

		public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
		{
			return new NetDataContractSerializer(name, ns);
		}
	}
}
