namespace Shared.Pagamentos.HiPay.HiPayMB {
    
    
    /// <summary>
    /// Service contract of the CompraFacil web service (SOAP 1.1, namespace http://www.comprafacil.pt/);
    /// the client and the message contracts beside it use these operations.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.comprafacil.pt/", ConfigurationName="HiPayMB.CompraFacilWSSoap")]
    public interface CompraFacilWSSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/GetReferencesInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo1 getInfo(Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/GetReferencesInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo1> getInfoAsync(Shared.Pagamentos.HiPay.HiPayMB.GetReferencesInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/getInfoReference", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceResponse getInfoReference(Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/getInfoReference", ReplyAction="*")]
        System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceResponse> getInfoReferenceAsync(Shared.Pagamentos.HiPay.HiPayMB.getInfoReferenceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/getReferenceMB", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBResponse getReferenceMB(Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/getReferenceMB", ReplyAction="*")]
        System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBResponse> getReferenceMBAsync(Shared.Pagamentos.HiPay.HiPayMB.getReferenceMBRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/getReferenceMB2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Response getReferenceMB2(Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/getReferenceMB2", ReplyAction="*")]
        System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Response> getReferenceMB2Async(Shared.Pagamentos.HiPay.HiPayMB.getReferenceMB2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/getReferencePS", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Shared.Pagamentos.HiPay.HiPayMB.getReferencePSResponse getReferencePS(Shared.Pagamentos.HiPay.HiPayMB.getReferencePSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/getReferencePS", ReplyAction="*")]
        System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.getReferencePSResponse> getReferencePSAsync(Shared.Pagamentos.HiPay.HiPayMB.getReferencePSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/getReferencePS2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Response getReferencePS2(Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.comprafacil.pt/getReferencePS2", ReplyAction="*")]
        System.Threading.Tasks.Task<Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Response> getReferencePS2Async(Shared.Pagamentos.HiPay.HiPayMB.getReferencePS2Request request);
    }
}
