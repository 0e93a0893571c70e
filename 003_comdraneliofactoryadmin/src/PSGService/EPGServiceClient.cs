namespace com.dranelio.factory.admin.PSGService {
    using System;
    using System.ServiceModel;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EPGServiceClient : System.ServiceModel.ClientBase<IEPGService>, IEPGService {
        
        private System.ServiceModel.ClientBase<IEPGService>.BeginOperationDelegate onBeginSetPartnersAndGenerateEPGFilesDelegate;
        
        private System.ServiceModel.ClientBase<IEPGService>.EndOperationDelegate onEndSetPartnersAndGenerateEPGFilesDelegate;
        
        private System.Threading.SendOrPostCallback onSetPartnersAndGenerateEPGFilesCompletedDelegate;
        
        public EPGServiceClient() {
        }
        
        public EPGServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EPGServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EPGServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EPGServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPartnersAndGenerateEPGFilesCompleted;
        
        public void SetPartnersAndGenerateEPGFiles(int liveCoverageGroup, int channelId, int[] partners) {
            base.Channel.SetPartnersAndGenerateEPGFiles(liveCoverageGroup, channelId, partners);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPartnersAndGenerateEPGFiles(int liveCoverageGroup, int channelId, int[] partners, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPartnersAndGenerateEPGFiles(liveCoverageGroup, channelId, partners, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPartnersAndGenerateEPGFiles(System.IAsyncResult result) {
            base.Channel.EndSetPartnersAndGenerateEPGFiles(result);
        }

        private System.IAsyncResult OnBeginSetPartnersAndGenerateEPGFiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int liveCoverageGroup = ((int)(inValues[0]));
            int channelId = ((int)(inValues[1]));
            int[] partners = ((int[])(inValues[2]));
            return this.BeginSetPartnersAndGenerateEPGFiles(liveCoverageGroup, channelId, partners, callback, asyncState);
        }
        
        private object[] OnEndSetPartnersAndGenerateEPGFiles(System.IAsyncResult result) {
            this.EndSetPartnersAndGenerateEPGFiles(result);
            return null;
        }
        
        private void OnSetPartnersAndGenerateEPGFilesCompleted(object state) {
            if ((this.SetPartnersAndGenerateEPGFilesCompleted != null)) {
                System.ServiceModel.ClientBase<IEPGService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IEPGService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetPartnersAndGenerateEPGFilesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPartnersAndGenerateEPGFilesAsync(int liveCoverageGroup, int channelId, int[] partners) {
            this.SetPartnersAndGenerateEPGFilesAsync(liveCoverageGroup, channelId, partners, null);
        }
        
        public void SetPartnersAndGenerateEPGFilesAsync(int liveCoverageGroup, int channelId, int[] partners, object userState) {
            if ((this.onBeginSetPartnersAndGenerateEPGFilesDelegate == null)) {
                this.onBeginSetPartnersAndGenerateEPGFilesDelegate = new System.ServiceModel.ClientBase<IEPGService>.BeginOperationDelegate(this.OnBeginSetPartnersAndGenerateEPGFiles);
            }
            if ((this.onEndSetPartnersAndGenerateEPGFilesDelegate == null)) {
                this.onEndSetPartnersAndGenerateEPGFilesDelegate = new System.ServiceModel.ClientBase<IEPGService>.EndOperationDelegate(this.OnEndSetPartnersAndGenerateEPGFiles);
            }
            if ((this.onSetPartnersAndGenerateEPGFilesCompletedDelegate == null)) {
                this.onSetPartnersAndGenerateEPGFilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPartnersAndGenerateEPGFilesCompleted);
            }
            base.InvokeAsync(this.onBeginSetPartnersAndGenerateEPGFilesDelegate, new object[] {
                        liveCoverageGroup,
                        channelId,
                        partners}, this.onEndSetPartnersAndGenerateEPGFilesDelegate, this.onSetPartnersAndGenerateEPGFilesCompletedDelegate, userState);
        }
    }
}
