namespace Shared.Pagamentos.HiPay.HiPayMBWay {
    
    
    /// <summary>
    /// Service contract of the MB WAY web service (V2); only the operation the gateway class calls.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HiPayMBWay.IMBWayWebServiceV2")]
    public interface IMBWayWebServiceV2 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMBWayWebServiceV2/CreatePayment", ReplyAction="http://tempuri.org/IMBWayWebServiceV2/CreatePaymentResponse")]
        Shared.Pagamentos.HiPay.HiPayMBWay.ResultOperation CreatePayment(string username, string password, int entity, decimal amount, string phone, string description, string email, string vatNumber, string externalReference, string name, int categoryId, string callbackUrl);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IMBWayWebServiceV2Channel : Shared.Pagamentos.HiPay.HiPayMBWay.IMBWayWebServiceV2, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MBWayWebServiceV2Client : System.ServiceModel.ClientBase<Shared.Pagamentos.HiPay.HiPayMBWay.IMBWayWebServiceV2>, Shared.Pagamentos.HiPay.HiPayMBWay.IMBWayWebServiceV2 {
        
        public MBWayWebServiceV2Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Shared.Pagamentos.HiPay.HiPayMBWay.ResultOperation CreatePayment(string username, string password, int entity, decimal amount, string phone, string description, string email, string vatNumber, string externalReference, string name, int categoryId, string callbackUrl) {
            return base.Channel.CreatePayment(username, password, entity, amount, phone, description, email, vatNumber, externalReference, name, categoryId, callbackUrl);
        }
    }
}
