// Stand-in for the client contract of the outside Avid OnVip WCF service (its service reference):
// only the types and members that com.dranelio.factory.admin calls. The service itself is not
// rebuilt; the client reaches it through the endpoint configured under the name
// "BasicHttpBinding_IAvidOnVipService" in the program's configuration.
namespace com.dranelio.factory.admin.AvidOnVipService
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract(Name = "DTOBase", Namespace = "http://schemas.datacontract.org/2004/07/WSInterplayEquinoxeOnVip.Entities")]
    [KnownType(typeof(GetOnVipFolderContentResponse))]
    public class DTOBase : INotifyPropertyChanged
    {
        [OptionalField]
        private string ErrorField;

        [DataMember]
        public string Error
        {
            get { return ErrorField; }
            set
            {
                if (!ReferenceEquals(ErrorField, value))
                {
                    ErrorField = value;
                    RaisePropertyChanged("Error");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [DataContract(Name = "AvidItem", Namespace = "http://schemas.datacontract.org/2004/07/WSInterplayEquinoxeOnVip.Entities")]
    public class AvidItem
    {
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string FtpPath { get; set; }
        [DataMember] public TimeSpan Duration { get; set; }
        [DataMember] public string ModifiedBy { get; set; }
        [DataMember] public DateTime ModifiedDate { get; set; }
    }

    [ServiceContract(ConfigurationName = "AvidOnVipService.IAvidOnVipService")]
    public interface IAvidOnVipService
    {
        [OperationContract]
        GetOnVipFolderContentResponse GetOnVipFolderContent();
    }

    public class AvidOnVipServiceClient : ClientBase<IAvidOnVipService>, IAvidOnVipService
    {
        public AvidOnVipServiceClient()
        {
        }

        public GetOnVipFolderContentResponse GetOnVipFolderContent()
        {
            return Channel.GetOnVipFolderContent();
        }
    }
}
