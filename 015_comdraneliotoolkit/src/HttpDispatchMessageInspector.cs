/*
 * Adapts WCF's dispatch inspector interface so that subclasses receive the HTTP request and
 * response properties directly. If a received request has no HTTP request property, a private
 * marker becomes the correlation state and the subclass is not called; otherwise the subclass's
 * return value becomes the state. Before the reply, the marker skips the subclass. Otherwise the
 * response property is fetched, or created and attached if absent, so that headers set on it are
 * sent.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace com.dranelio.toolkit
{
	public abstract class HttpDispatchMessageInspector : IDispatchMessageInspector
	{

		private struct InvalidHttpRequest
		{
			public readonly static InvalidHttpRequest Value;
		}

		object IDispatchMessageInspector.AfterReceiveRequest(ref Message request, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext)
		{
			if (request.Properties.ContainsKey(HttpRequestMessageProperty.Name))
			{
				var httpRequest = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];
				return this.AfterReceiveRequest(ref request, httpRequest, channel, instanceContext);
			}
			else
			{
				return InvalidHttpRequest.Value;
			}
		}

		void IDispatchMessageInspector.BeforeSendReply(ref Message reply, object correlationState)
		{
			// A null state gives null here, not the marker type, so subclasses returning null
			// still reach BeforeSendReply.
			if (!(correlationState?.GetType() == typeof(InvalidHttpRequest)))
			{
				HttpResponseMessageProperty response;
				if (reply.Properties.ContainsKey(HttpResponseMessageProperty.Name))
				{
					response = (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name];
				}
				else
				{
					response = new HttpResponseMessageProperty();
					reply.Properties.Add(HttpResponseMessageProperty.Name, response);
				}

				this.BeforeSendReply(ref reply, response, correlationState);
			}
		}

		/// <summary>
		/// Must override in implementors..
		/// </summary>
		public abstract object AfterReceiveRequest(ref Message request, HttpRequestMessageProperty httpRequest, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext);


		/// <summary>
		/// Must override in implementors...
		/// </summary>
		public abstract void BeforeSendReply(ref Message reply, HttpResponseMessageProperty httpResponse, object correlationState);
	}
}
