namespace Shared.Integration.WsPrimavera.wsPri {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="wsPri.wsVendasSoap")]
    public interface wsVendasSoap {
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CriarDocumentoVenda", ReplyAction="*")]
        CriarDocumentoVendaResponse CriarDocumentoVenda(CriarDocumentoVendaRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CriarDocumentoVenda", ReplyAction="*")]
        System.Threading.Tasks.Task<CriarDocumentoVendaResponse> CriarDocumentoVendaAsync(CriarDocumentoVendaRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ObterDocumento", ReplyAction="*")]
        ObterDocumentoResponse ObterDocumento(ObterDocumentoRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ObterDocumento", ReplyAction="*")]
        System.Threading.Tasks.Task<ObterDocumentoResponse> ObterDocumentoAsync(ObterDocumentoRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ObterPendentesCliente", ReplyAction="*")]
        ObterPendentesClienteResponse ObterPendentesCliente(ObterPendentesClienteRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ObterPendentesCliente", ReplyAction="*")]
        System.Threading.Tasks.Task<ObterPendentesClienteResponse> ObterPendentesClienteAsync(ObterPendentesClienteRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/TestarUtilizador", ReplyAction="*")]
        TestarUtilizadorResponse TestarUtilizador(TestarUtilizadorRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/TestarUtilizador", ReplyAction="*")]
        System.Threading.Tasks.Task<TestarUtilizadorResponse> TestarUtilizadorAsync(TestarUtilizadorRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AnularDocumento", ReplyAction="*")]
        AnularDocumentoResponse AnularDocumento(AnularDocumentoRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AnularDocumento", ReplyAction="*")]
        System.Threading.Tasks.Task<AnularDocumentoResponse> AnularDocumentoAsync(AnularDocumentoRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CriarCliente", ReplyAction="*")]
        CriarClienteResponse CriarCliente(CriarClienteRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CriarCliente", ReplyAction="*")]
        System.Threading.Tasks.Task<CriarClienteResponse> CriarClienteAsync(CriarClienteRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ObterCliente", ReplyAction="*")]
        ObterClienteResponse ObterCliente(ObterClienteRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ObterCliente", ReplyAction="*")]
        System.Threading.Tasks.Task<ObterClienteResponse> ObterClienteAsync(ObterClienteRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ObterClientes", ReplyAction="*")]
        ObterClientesResponse ObterClientes(ObterClientesRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ObterClientes", ReplyAction="*")]
        System.Threading.Tasks.Task<ObterClientesResponse> ObterClientesAsync(ObterClientesRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ObterDocumentoPDF", ReplyAction="*")]
        ObterDocumentoPDFResponse ObterDocumentoPDF(ObterDocumentoPDFRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ObterDocumentoPDF", ReplyAction="*")]
        System.Threading.Tasks.Task<ObterDocumentoPDFResponse> ObterDocumentoPDFAsync(ObterDocumentoPDFRequest request);
    }
}
