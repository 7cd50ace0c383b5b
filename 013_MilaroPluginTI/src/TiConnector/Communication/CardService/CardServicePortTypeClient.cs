namespace TiConnector.Communication.CardService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    public class CardServicePortTypeClient : System.ServiceModel.ClientBase<CardServicePortType>, CardServicePortType {
        public enum EndpointConfiguration {
            
            CardServicePort,
        }
        public CardServicePortTypeClient() : 
                base(CardServicePortTypeClient.GetDefaultBinding(), CardServicePortTypeClient.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.CardServicePort.ToString();
        }
        public CardServicePortTypeClient(EndpointConfiguration endpointConfiguration) : 
                base(CardServicePortTypeClient.GetBindingForEndpoint(endpointConfiguration), CardServicePortTypeClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        public CardServicePortTypeClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(CardServicePortTypeClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        public CardServicePortTypeClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(CardServicePortTypeClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        public CardServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<VerifyPinResponse> CardServicePortType.VerifyPinAsync(VerifyPinRequest request) {
            return base.Channel.VerifyPinAsync(request);
        }

        public System.Threading.Tasks.Task<VerifyPinResponse> VerifyPinAsync(VerifyPin VerifyPin) {
            VerifyPinRequest inValue = new VerifyPinRequest();
            inValue.VerifyPin = VerifyPin;
            return ((CardServicePortType)(this)).VerifyPinAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ChangePinResponse> CardServicePortType.ChangePinAsync(ChangePinRequest request) {
            return base.Channel.ChangePinAsync(request);
        }
        
        public System.Threading.Tasks.Task<ChangePinResponse> ChangePinAsync(ChangePin ChangePin) {
            ChangePinRequest inValue = new ChangePinRequest();
            inValue.ChangePin = ChangePin;
            return ((CardServicePortType)(this)).ChangePinAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UnblockPinResponse> CardServicePortType.UnblockPinAsync(UnblockPinRequest request) {
            return base.Channel.UnblockPinAsync(request);
        }
        
        public System.Threading.Tasks.Task<UnblockPinResponse> UnblockPinAsync(UnblockPin UnblockPin) {
            UnblockPinRequest inValue = new UnblockPinRequest();
            inValue.UnblockPin = UnblockPin;
            return ((CardServicePortType)(this)).UnblockPinAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPinStatusResponse1> CardServicePortType.GetPinStatusAsync(GetPinStatusRequest request) {
            return base.Channel.GetPinStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPinStatusResponse1> GetPinStatusAsync(GetPinStatus GetPinStatus) {
            GetPinStatusRequest inValue = new GetPinStatusRequest();
            inValue.GetPinStatus = GetPinStatus;
            return ((CardServicePortType)(this)).GetPinStatusAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AuthorizeSMCResponse1> CardServicePortType.AuthorizeSMCAsync(AuthorizeSMCRequest request) {
            return base.Channel.AuthorizeSMCAsync(request);
        }
        
        public System.Threading.Tasks.Task<AuthorizeSMCResponse1> AuthorizeSMCAsync(AuthorizeSmc AuthorizeSmc) {
            AuthorizeSMCRequest inValue = new AuthorizeSMCRequest();
            inValue.AuthorizeSmc = AuthorizeSmc;
            return ((CardServicePortType)(this)).AuthorizeSMCAsync(inValue);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.CardServicePort)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.CardServicePort)) {
                return new System.ServiceModel.EndpointAddress("http://ti-konnektor/cardservice");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return CardServicePortTypeClient.GetBindingForEndpoint(EndpointConfiguration.CardServicePort);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return CardServicePortTypeClient.GetEndpointAddress(EndpointConfiguration.CardServicePort);
        }
    }
}
