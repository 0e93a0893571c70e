using System.Collections.Generic;
using System.ServiceModel.Channels;

namespace com.dranelio.toolkit
{
	/// <summary>
	/// <see cref="HttpDispatchMessageInspector"/> wich intercepts the response from a Wcf Service
	/// and adds the necessary Headers required by the caching policy.
	/// </summary>
	public class HttpCachePolicyMessageInspector : HttpDispatchMessageInspector
	{

		/// <summary>
		/// Cache the <see cref="HttpCachePolicyBehavior"/> from the event handler instance this <seealso cref="HttpCachePolicyMessageInspector"/> was attached to.
		/// </summary>
		private HttpCachePolicyBehavior behavior;

		/// <summary>
		/// Create HttpCachePolicyMessageInspector.. Deals with WCF caching policies..
		/// </summary>
		public HttpCachePolicyMessageInspector(HttpCachePolicyBehavior behavior)
		{
			this.behavior = behavior;
		}


		/// <summary>
		/// Overrides HttpDispatchMessageInspector.AfterReceiveRequest
		/// </summary>
		public override object AfterReceiveRequest(ref Message request, HttpRequestMessageProperty httpRequest, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext)
		{
			// Null is not the base class's non-HTTP marker, so BeforeSendReply still runs for
			// every HTTP request.
			return null;
		}


		/// <summary>
		/// called when the response from the requested is intercepted.
		/// Uses the <see cref="WebServiceCachingModule"/> HttpResponse's Property configuration
		/// to populate the Networking Headers to be returned to upper layers (routers)
		/// so that they can route and cache - or not - request to/from the service.
		/// </summary>
		public override void BeforeSendReply(ref Message reply, HttpResponseMessageProperty httpResponse, object correlationState)
		{
			// Fault replies never get cache headers.
			if (!reply.IsFault)
			{
				// Akamai instructions
				object akamaiObj;
				// The property must be a Dictionary<int,int> mapping HTTP status code to seconds;
				// a reply whose status has no entry keeps its headers. Example: {200: 60} on a 200
				// reply sets "max-age=60s dca=noop".
				if (reply.Properties.TryGetValue(WebServiceCachingModule.s_AkamaiCacheDuration_Key_Str, out akamaiObj) &&
					((Dictionary<int, int>)akamaiObj).TryGetValue((int)httpResponse.StatusCode, out int akamaiMaxAge)
				   )
				{
					httpResponse.Headers.Set("Edge-control", "max-age=" + akamaiMaxAge + "s dca=noop");
				}

				// Varnish instructions
				object varnishObj;
				if (reply.Properties.TryGetValue(WebServiceCachingModule.s_VarnishCacheDuration_Key_Str, out varnishObj) &&
					((Dictionary<int, int>)varnishObj).TryGetValue((int)httpResponse.StatusCode, out int varnishMaxAge)
				   )
				{
					// Set replaces any Cache-Control already on the response. {200: 300} gives
					// "public, max-age=300".
					httpResponse.Headers.Set("Cache-Control", $"public, max-age={varnishMaxAge}");
				}
			}
		}
	}
}
