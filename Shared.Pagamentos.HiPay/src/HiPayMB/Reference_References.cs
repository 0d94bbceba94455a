namespace Shared.Pagamentos.HiPay.HiPayMB {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getReferenceMB", WrapperNamespace = "http://www.comprafacil.pt/", IsWrapped = true)]
    public partial class getReferenceMBRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 0)]
        public string origin;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 1)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 2)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 3)]
        public decimal amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 4)]
        public string additionalInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 5)]
        public string name;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 6)]
        public string address;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 7)]
        public string postCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 8)]
        public string city;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 9)]
        public string NIC;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 10)]
        public string externalReference;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 11)]
        public string contactPhone;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 12)]
        public string email;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 13)]
        public int IDUserBackoffice;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 14)]
        public int timeLimitDays;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 15)]
        public bool sendEmailBuyer;
        
        public getReferenceMBRequest() {
        }
        
        public getReferenceMBRequest(string origin, string username, string password, decimal amount, string additionalInfo, string name, string address, string postCode, string city, string NIC, string externalReference, string contactPhone, string email, int IDUserBackoffice, int timeLimitDays, bool sendEmailBuyer) {
            this.origin = origin;
            this.username = username;
            this.password = password;
            this.amount = amount;
            this.additionalInfo = additionalInfo;
            this.name = name;
            this.address = address;
            this.postCode = postCode;
            this.city = city;
            this.NIC = NIC;
            this.externalReference = externalReference;
            this.contactPhone = contactPhone;
            this.email = email;
            this.IDUserBackoffice = IDUserBackoffice;
            this.timeLimitDays = timeLimitDays;
            this.sendEmailBuyer = sendEmailBuyer;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getReferenceMBResponse", WrapperNamespace = "http://www.comprafacil.pt/", IsWrapped = true)]
    public partial class getReferenceMBResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 0)]
        public bool getReferenceMBResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 1)]
        public string reference;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 2)]
        public string entity;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 3)]
        public decimal amountOut;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.comprafacil.pt/", Order = 4)]
        public string error;
        
        public getReferenceMBResponse() {
        }
        
        public getReferenceMBResponse(bool getReferenceMBResult, string reference, string entity, decimal amountOut, string error) {
            this.getReferenceMBResult = getReferenceMBResult;
            this.reference = reference;
            this.entity = entity;
            this.amountOut = amountOut;
            this.error = error;
        }
    }
}
