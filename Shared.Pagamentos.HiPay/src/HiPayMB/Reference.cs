namespace Shared.Pagamentos.HiPay.HiPayMB {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReferenceMB2", WrapperNamespace="http://www.comprafacil.pt/", IsWrapped=true)]
    public partial class getReferenceMB2Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=0)]
        public string origin;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=1)]
        public string productID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=2)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=3)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=4)]
        public int quantity;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=5)]
        public string additionalInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=6)]
        public string name;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=7)]
        public string address;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=8)]
        public string postCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=9)]
        public string city;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=10)]
        public string NIC;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=11)]
        public string externalReference;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=12)]
        public string contactPhone;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=13)]
        public string email;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=14)]
        public int IDUserBackoffice;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=15)]
        public int timeLimitDays;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=16)]
        public bool sendEmailBuyer;
        
        public getReferenceMB2Request() {
        }
        
        public getReferenceMB2Request(string origin, string productID, string username, string password, int quantity, string additionalInfo, string name, string address, string postCode, string city, string NIC, string externalReference, string contactPhone, string email, int IDUserBackoffice, int timeLimitDays, bool sendEmailBuyer) {
            this.origin = origin;
            this.productID = productID;
            this.username = username;
            this.password = password;
            this.quantity = quantity;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReferenceMB2Response", WrapperNamespace="http://www.comprafacil.pt/", IsWrapped=true)]
    public partial class getReferenceMB2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=0)]
        public bool getReferenceMB2Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=1)]
        public string reference;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=2)]
        public string entity;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=3)]
        public decimal amountOut;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=4)]
        public string error;
        
        public getReferenceMB2Response() {
        }
        
        public getReferenceMB2Response(bool getReferenceMB2Result, string reference, string entity, decimal amountOut, string error) {
            this.getReferenceMB2Result = getReferenceMB2Result;
            this.reference = reference;
            this.entity = entity;
            this.amountOut = amountOut;
            this.error = error;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReferencePS", WrapperNamespace="http://www.comprafacil.pt/", IsWrapped=true)]
    public partial class getReferencePSRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=0)]
        public string origin;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=1)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=2)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=3)]
        public decimal amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=4)]
        public string additionalInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=5)]
        public string name;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=6)]
        public string address;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=7)]
        public string postCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=8)]
        public string city;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=9)]
        public string NIC;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=10)]
        public string externalReference;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=11)]
        public string contactPhone;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=12)]
        public string email;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=13)]
        public int IDUserBackoffice;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=14)]
        public bool sendEmailBuyer;
        
        public getReferencePSRequest() {
        }
        
        public getReferencePSRequest(string origin, string username, string password, decimal amount, string additionalInfo, string name, string address, string postCode, string city, string NIC, string externalReference, string contactPhone, string email, int IDUserBackoffice, bool sendEmailBuyer) {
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
            this.sendEmailBuyer = sendEmailBuyer;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReferencePSResponse", WrapperNamespace="http://www.comprafacil.pt/", IsWrapped=true)]
    public partial class getReferencePSResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=0)]
        public bool getReferencePSResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=1)]
        public string reference;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=2)]
        public string paymentDeadline;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=3)]
        public decimal amountOut;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=4)]
        public string error;
        
        public getReferencePSResponse() {
        }
        
        public getReferencePSResponse(bool getReferencePSResult, string reference, string paymentDeadline, decimal amountOut, string error) {
            this.getReferencePSResult = getReferencePSResult;
            this.reference = reference;
            this.paymentDeadline = paymentDeadline;
            this.amountOut = amountOut;
            this.error = error;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReferencePS2", WrapperNamespace="http://www.comprafacil.pt/", IsWrapped=true)]
    public partial class getReferencePS2Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=0)]
        public string origin;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=1)]
        public string productID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=2)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=3)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=4)]
        public int quantity;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=5)]
        public string additionalInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=6)]
        public string name;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=7)]
        public string address;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=8)]
        public string postCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=9)]
        public string city;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=10)]
        public string NIC;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=11)]
        public string externalReference;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=12)]
        public string contactPhone;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=13)]
        public string email;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=14)]
        public int IDUserBackoffice;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=15)]
        public bool sendEmailBuyer;
        
        public getReferencePS2Request() {
        }
        
        public getReferencePS2Request(string origin, string productID, string username, string password, int quantity, string additionalInfo, string name, string address, string postCode, string city, string NIC, string externalReference, string contactPhone, string email, int IDUserBackoffice, bool sendEmailBuyer) {
            this.origin = origin;
            this.productID = productID;
            this.username = username;
            this.password = password;
            this.quantity = quantity;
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
            this.sendEmailBuyer = sendEmailBuyer;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReferencePS2Response", WrapperNamespace="http://www.comprafacil.pt/", IsWrapped=true)]
    public partial class getReferencePS2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=0)]
        public bool getReferencePS2Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=1)]
        public string reference;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=2)]
        public string paymentDeadline;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=3)]
        public decimal valor;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.comprafacil.pt/", Order=4)]
        public string error;
        
        public getReferencePS2Response() {
        }
        
        public getReferencePS2Response(bool getReferencePS2Result, string reference, string paymentDeadline, decimal valor, string error) {
            this.getReferencePS2Result = getReferencePS2Result;
            this.reference = reference;
            this.paymentDeadline = paymentDeadline;
            this.valor = valor;
            this.error = error;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface CompraFacilWSSoapChannel : CompraFacilWSSoap, System.ServiceModel.IClientChannel {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class CompraFacilWSSoapClient : System.ServiceModel.ClientBase<CompraFacilWSSoap>, CompraFacilWSSoap {
        
        public CompraFacilWSSoapClient() {
        }
        
        public CompraFacilWSSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CompraFacilWSSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CompraFacilWSSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CompraFacilWSSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo1 Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap.getInfo(Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo request) {
            return base.Channel.getInfo(request);
        }
        
        public bool getInfo(string username, string password, string dateStartStr, string dataEndStr, string type, out string referencesList, out string IDsList, out string error) {
            Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo inValue = new Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo();
            inValue.username = username;
            inValue.password = password;
            inValue.dateStartStr = dateStartStr;
            inValue.dataEndStr = dataEndStr;
            inValue.type = type;
            Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo1 retVal = ((Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap)(this)).getInfo(inValue);
            referencesList = retVal.referencesList;
            IDsList = retVal.IDsList;
            error = retVal.error;
            return retVal.GetReferencesInfoResult;
        }
        
        public System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo1> getInfoAsync(Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo request) {
            return base.Channel.getInfoAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceResponse Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap.getInfoReference(Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceRequest request) {
            return base.Channel.getInfoReference(request);
        }
        
        public bool getInfoReference(string reference, string username, string password, out bool paid, out string status, out string lastPaymentDate, out int totalPayments, out string error) {
            Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceRequest inValue = new Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceRequest();
            inValue.reference = reference;
            inValue.username = username;
            inValue.password = password;
            Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceResponse retVal = ((Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap)(this)).getInfoReference(inValue);
            paid = retVal.paid;
            status = retVal.status;
            lastPaymentDate = retVal.lastPaymentDate;
            totalPayments = retVal.totalPayments;
            error = retVal.error;
            return retVal.getInfoReferenceResult;
        }
        
        public System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceResponse> getInfoReferenceAsync(Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceRequest request) {
            return base.Channel.getInfoReferenceAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBResponse Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap.getReferenceMB(Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBRequest request) {
            return base.Channel.getReferenceMB(request);
        }
        
        public bool getReferenceMB(string origin, string username, string password, decimal amount, string additionalInfo, string name, string address, string postCode, string city, string NIC, string externalReference, string contactPhone, string email, int IDUserBackoffice, int timeLimitDays, bool sendEmailBuyer, out string reference, out string entity, out decimal amountOut, out string error) {
            Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBRequest inValue = new Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBRequest();
            inValue.origin = origin;
            inValue.username = username;
            inValue.password = password;
            inValue.amount = amount;
            inValue.additionalInfo = additionalInfo;
            inValue.name = name;
            inValue.address = address;
            inValue.postCode = postCode;
            inValue.city = city;
            inValue.NIC = NIC;
            inValue.externalReference = externalReference;
            inValue.contactPhone = contactPhone;
            inValue.email = email;
            inValue.IDUserBackoffice = IDUserBackoffice;
            inValue.timeLimitDays = timeLimitDays;
            inValue.sendEmailBuyer = sendEmailBuyer;
            Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBResponse retVal = ((Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap)(this)).getReferenceMB(inValue);
            reference = retVal.reference;
            entity = retVal.entity;
            amountOut = retVal.amountOut;
            error = retVal.error;
            return retVal.getReferenceMBResult;
        }
        
        public System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBResponse> getReferenceMBAsync(Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBRequest request) {
            return base.Channel.getReferenceMBAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Response Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap.getReferenceMB2(Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Request request) {
            return base.Channel.getReferenceMB2(request);
        }
        
        public bool getReferenceMB2(string origin, string productID, string username, string password, int quantity, string additionalInfo, string name, string address, string postCode, string city, string NIC, string externalReference, string contactPhone, string email, int IDUserBackoffice, int timeLimitDays, bool sendEmailBuyer, out string reference, out string entity, out decimal amountOut, out string error) {
            Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Request inValue = new Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Request();
            inValue.origin = origin;
            inValue.productID = productID;
            inValue.username = username;
            inValue.password = password;
            inValue.quantity = quantity;
            inValue.additionalInfo = additionalInfo;
            inValue.name = name;
            inValue.address = address;
            inValue.postCode = postCode;
            inValue.city = city;
            inValue.NIC = NIC;
            inValue.externalReference = externalReference;
            inValue.contactPhone = contactPhone;
            inValue.email = email;
            inValue.IDUserBackoffice = IDUserBackoffice;
            inValue.timeLimitDays = timeLimitDays;
            inValue.sendEmailBuyer = sendEmailBuyer;
            Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Response retVal = ((Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap)(this)).getReferenceMB2(inValue);
            reference = retVal.reference;
            entity = retVal.entity;
            amountOut = retVal.amountOut;
            error = retVal.error;
            return retVal.getReferenceMB2Result;
        }
        
        public System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Response> getReferenceMB2Async(Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Request request) {
            return base.Channel.getReferenceMB2Async(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Shared.Pagamentos.HiPay.HiPayMB.getReferencePSResponse Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap.getReferencePS(Shared.Pagamentos.HiPay.HiPayMB.getReferencePSRequest request) {
            return base.Channel.getReferencePS(request);
        }
        
        public bool getReferencePS(string origin, string username, string password, decimal amount, string additionalInfo, string name, string address, string postCode, string city, string NIC, string externalReference, string contactPhone, string email, int IDUserBackoffice, bool sendEmailBuyer, out string reference, out string paymentDeadline, out decimal amountOut, out string error) {
            Shared.Pagamentos.HiPay.HiPayMB.getReferencePSRequest inValue = new Shared.Pagamentos.HiPay.HiPayMB.getReferencePSRequest();
            inValue.origin = origin;
            inValue.username = username;
            inValue.password = password;
            inValue.amount = amount;
            inValue.additionalInfo = additionalInfo;
            inValue.name = name;
            inValue.address = address;
            inValue.postCode = postCode;
            inValue.city = city;
            inValue.NIC = NIC;
            inValue.externalReference = externalReference;
            inValue.contactPhone = contactPhone;
            inValue.email = email;
            inValue.IDUserBackoffice = IDUserBackoffice;
            inValue.sendEmailBuyer = sendEmailBuyer;
            Shared.Pagamentos.HiPay.HiPayMB.getReferencePSResponse retVal = ((Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap)(this)).getReferencePS(inValue);
            reference = retVal.reference;
            paymentDeadline = retVal.paymentDeadline;
            amountOut = retVal.amountOut;
            error = retVal.error;
            return retVal.getReferencePSResult;
        }
        
        public System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.getReferencePSResponse> getReferencePSAsync(Shared.Pagamentos.HiPay.HiPayMB.getReferencePSRequest request) {
            return base.Channel.getReferencePSAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Response Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap.getReferencePS2(Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Request request) {
            return base.Channel.getReferencePS2(request);
        }
        
        public bool getReferencePS2(string origin, string productID, string username, string password, int quantity, string additionalInfo, string name, string address, string postCode, string city, string NIC, string externalReference, string contactPhone, string email, int IDUserBackoffice, bool sendEmailBuyer, out string reference, out string paymentDeadline, out decimal valor, out string error) {
            Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Request inValue = new Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Request();
            inValue.origin = origin;
            inValue.productID = productID;
            inValue.username = username;
            inValue.password = password;
            inValue.quantity = quantity;
            inValue.additionalInfo = additionalInfo;
            inValue.name = name;
            inValue.address = address;
            inValue.postCode = postCode;
            inValue.city = city;
            inValue.NIC = NIC;
            inValue.externalReference = externalReference;
            inValue.contactPhone = contactPhone;
            inValue.email = email;
            inValue.IDUserBackoffice = IDUserBackoffice;
            inValue.sendEmailBuyer = sendEmailBuyer;
            Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Response retVal = ((Shared.Pagamentos.HiPay.HiPayMB.CompraFacilWSSoap)(this)).getReferencePS2(inValue);
            reference = retVal.reference;
            paymentDeadline = retVal.paymentDeadline;
            valor = retVal.valor;
            error = retVal.error;
            return retVal.getReferencePS2Result;
        }
        
        public System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Response> getReferencePS2Async(Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Request request) {
            return base.Channel.getReferencePS2Async(request);
        }
    }
}
