/*
 * Runs CachedService under a WebHttp endpoint that also carries HttpCachePolicyBehavior and checks
 * the cache headers on real HTTP replies. The service sets the reply status from the id and puts
 * two status-to-seconds tables into the outgoing message properties. The test asserts which
 * headers each status yields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using com.dranelio.toolkit;
using Xunit;

namespace Enterprise.Tests.Part015
{
    [ServiceContract]
    public interface ICachedService
    {
        [OperationContract]
        [WebGet(UriTemplate = "item/{id}")]
        string GetItem(string id);
    }

    public class CachedService : ICachedService
    {
        public string GetItem(string id)
        {
            // Mono leaves the reply's status at 0 until it is set; .NET Framework starts it at 200.
            WebOperationContext.Current.OutgoingResponse.StatusCode = id == "missing" ? HttpStatusCode.NotFound : HttpStatusCode.OK;
            var properties = OperationContext.Current.OutgoingMessageProperties;
            // Only status 200 has an entry here, 600 seconds, which the test sees as the
            // Edge-control max-age.
            properties[WebServiceCachingModule.s_AkamaiCacheDuration_Key_Str] = new Dictionary<int, int> { { 200, 600 } };
            // Status 200 maps to 60 seconds and 404 to 5 seconds, seen as the Cache-Control
            // max-age of the two requests.
            properties[WebServiceCachingModule.s_VarnishCacheDuration_Key_Str] = new Dictionary<int, int> { { 200, 60 }, { 404, 5 } };
            return id;
        }
    }

    /// <summary>
    /// Hosts a WebHttp service with the behavior on 127.0.0.1 (Mono's WCF) and reads the headers of its replies.
    /// </summary>
    public class HttpCachePolicyTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// HttpWebRequest throws WebException for error statuses such as 404. The filter returns
        /// that response so its status and headers can be checked, while failures with no response
        /// still throw.
        /// </summary>
        private static HttpWebResponse Get(string url)
        {
            try
            {
                return (HttpWebResponse)WebRequest.Create(url).GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                return (HttpWebResponse)e.Response;
            }
        }

        [Fact]
        public void ReplyCarriesTheCacheHeadersSetForItsStatus()
        {
            // The port is taken from a listener that is stopped right away and then bound by the
            // host.
            var address = new Uri("http://127.0.0.1:" + FreePort() + "/cached");
            var host = new ServiceHost(typeof(CachedService), address);
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(ICachedService), new WebHttpBinding(), "");
            endpoint.Behaviors.Add(new WebHttpBehavior());
            endpoint.Behaviors.Add(new HttpCachePolicyBehavior());
            host.Open();
            try
            {
                // address prints without a trailing slash, so this requests /cached/item/1.
                using (HttpWebResponse found = Get(address + "/item/1"))
                {
                    Assert.Equal(HttpStatusCode.OK, found.StatusCode);
                    Assert.Equal("max-age=600s dca=noop", found.Headers["Edge-control"]);
                    Assert.Equal("public, max-age=60", found.Headers["Cache-Control"]);
                }
                // No Akamai duration for 404: only Varnish's header is sent.
                using (HttpWebResponse missing = Get(address + "/item/missing"))
                {
                    Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
                    Assert.Null(missing.Headers["Edge-control"]);
                    Assert.Equal("public, max-age=5", missing.Headers["Cache-Control"]);
                }
            }
            finally
            {
                // Closed in finally so that a failed assertion still frees the port.
                host.Close();
            }
        }
    }
}
