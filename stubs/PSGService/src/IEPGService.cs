// Stand-in for the service contract of the outside PSG EPG WCF service (its service reference):
// only the operation that com.dranelio.factory.admin calls, in its plain and asynchronous forms.
// The service itself is not rebuilt; part 003's EPGServiceClient reaches it through the endpoint
// configured for "PSGService.IEPGService" in the program's configuration.
namespace com.dranelio.factory.admin.PSGService
{
    using System;
    using System.ServiceModel;

    [ServiceContract(ConfigurationName = "PSGService.IEPGService")]
    public interface IEPGService
    {
        [OperationContract(Action = "http://tempuri.org/IEPGService/SetPartnersAndGenerateEPGFiles", ReplyAction = "http://tempuri.org/IEPGService/SetPartnersAndGenerateEPGFilesResponse")]
        void SetPartnersAndGenerateEPGFiles(int liveCoverageGroup, int channelId, int[] partners);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IEPGService/SetPartnersAndGenerateEPGFiles", ReplyAction = "http://tempuri.org/IEPGService/SetPartnersAndGenerateEPGFilesResponse")]
        IAsyncResult BeginSetPartnersAndGenerateEPGFiles(int liveCoverageGroup, int channelId, int[] partners, AsyncCallback callback, object asyncState);

        void EndSetPartnersAndGenerateEPGFiles(IAsyncResult result);
    }
}
