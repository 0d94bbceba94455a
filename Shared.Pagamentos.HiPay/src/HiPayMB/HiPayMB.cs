namespace Shared.Pagamentos.HiPay.HiPayMB {
    using System.Diagnostics;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReferencesInfo", WrapperNamespace="http://www.comprafacil.pt/", IsWrapped=true)]
    public partial class GetReferencesInfo {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=2)]
        public string dateStartStr;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=3)]
        public string dataEndStr;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=4)]
        public string type;
        
        public GetReferencesInfo() {
        }
        
        public GetReferencesInfo(string username, string password, string dateStartStr, string dataEndStr, string type) {
            this.username = username;
            this.password = password;
            this.dateStartStr = dateStartStr;
            this.dataEndStr = dataEndStr;
            this.type = type;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReferencesInfoResponse", WrapperNamespace="http://www.comprafacil.pt/", IsWrapped=true)]
    public partial class GetReferencesInfo1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=0)]
        public bool GetReferencesInfoResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=1)]
        public string referencesList;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=2)]
        public string IDsList;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=3)]
        public string error;
        
        public GetReferencesInfo1() {
        }
        
        public GetReferencesInfo1(bool GetReferencesInfoResult, string referencesList, string IDsList, string error) {
            this.GetReferencesInfoResult = GetReferencesInfoResult;
            this.referencesList = referencesList;
            this.IDsList = IDsList;
            this.error = error;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getInfoReference", WrapperNamespace="http://www.comprafacil.pt/", IsWrapped=true)]
    public partial class getInfoReferenceRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=0)]
        public string reference;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=1)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=2)]
        public string password;
        
        public getInfoReferenceRequest() {
        }
        
        public getInfoReferenceRequest(string reference, string username, string password) {
            this.reference = reference;
            this.username = username;
            this.password = password;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getInfoReferenceResponse", WrapperNamespace="http://www.comprafacil.pt/", IsWrapped=true)]
    public partial class getInfoReferenceResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=0)]
        public bool getInfoReferenceResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=1)]
        public bool paid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=2)]
        public string status;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=3)]
        public string lastPaymentDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=4)]
        public int totalPayments;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=5)]
        public string error;
        
        public getInfoReferenceResponse() {
        }
        
        public getInfoReferenceResponse(bool getInfoReferenceResult, bool paid, string status, string lastPaymentDate, int totalPayments, string error) {
            this.getInfoReferenceResult = getInfoReferenceResult;
            this.paid = paid;
            this.status = status;
            this.lastPaymentDate = lastPaymentDate;
            this.totalPayments = totalPayments;
            this.error = error;
        }
    }
}
