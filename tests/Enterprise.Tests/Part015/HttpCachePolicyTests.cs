using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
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
            properties[WebServiceCachingModule.s_AkamaiCacheDuration_Key_Str] = new Dictionary<int, int> { { 200, 600 } };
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

        [Fact]
        public void ReplyCarriesTheCacheHeadersSetForItsStatus()
        {
            var address = new Uri("http://127.0.0.1:" + FreePort() + "/cached");
            var host = new ServiceHost(typeof(CachedService), address);
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(ICachedService), new WebHttpBinding(), "");
            endpoint.Behaviors.Add(new WebHttpBehavior());
            endpoint.Behaviors.Add(new HttpCachePolicyBehavior());
            host.Open();
            try
            {
                using (var client = new HttpClient())
                {
                    HttpResponseMessage found = client.GetAsync(address + "/item/1").GetAwaiter().GetResult();
                    Assert.Equal(HttpStatusCode.OK, found.StatusCode);
                    Assert.Equal("max-age=600s dca=noop", found.Headers.GetValues("Edge-control").Single());
                    Assert.True(found.Headers.CacheControl.Public);
                    Assert.Equal(TimeSpan.FromSeconds(60), found.Headers.CacheControl.MaxAge);

                    // No Akamai duration for 404: only Varnish's header is sent.
                    HttpResponseMessage missing = client.GetAsync(address + "/item/missing").GetAwaiter().GetResult();
                    Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
                    Assert.False(missing.Headers.Contains("Edge-control"));
                    Assert.Equal(TimeSpan.FromSeconds(5), missing.Headers.CacheControl.MaxAge);
                }
            }
            finally
            {
                host.Close();
            }
        }
    }
}
