/*
 * Holds one request and one response message contract for each of nine wsVendasSoap operations,
 * each with a single Body member. With IsWrapped set to false WCF adds no wrapper element, so the
 * Body member's Name and Namespace give exactly the element placed under the SOAP Body. Requests
 * use the operation name and responses add "Response". Changing a Name or Namespace changes the
 * XML element sent or expected.
 */
namespace Shared.Integration.WsPrimavera.wsPri {
    // Message wrappers of the wsVendasSoap operations: each carries its Body element in the tempuri.org namespace.

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CriarDocumentoVendaRequest {
        
        /// <summary>
        /// This element sits directly under the SOAP Body because the contract is not wrapped.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CriarDocumentoVenda", Namespace="http://tempuri.org/", Order=0)]
        public CriarDocumentoVendaRequestBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CriarDocumentoVendaResponse {
        
        /// <summary>
        /// A reply is read into Body only when its element has exactly this name and namespace.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CriarDocumentoVendaResponse", Namespace="http://tempuri.org/", Order=0)]
        public CriarDocumentoVendaResponseBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObterDocumentoRequest {
        
        /// <summary>
        /// Request element for ObterDocumento. Body has to be set before sending.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObterDocumento", Namespace="http://tempuri.org/", Order=0)]
        public ObterDocumentoRequestBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObterDocumentoResponse {
        
        /// <summary>
        /// Name and Namespace have to match the reply for Body to be filled.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObterDocumentoResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObterDocumentoResponseBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObterPendentesClienteRequest {
        
        /// <summary>
        /// Same pattern as the other requests: the operation name in tempuri.org.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObterPendentesCliente", Namespace="http://tempuri.org/", Order=0)]
        public ObterPendentesClienteRequestBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObterPendentesClienteResponse {
        
        /// <summary>
        /// Response element name is the operation name plus "Response".
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObterPendentesClienteResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObterPendentesClienteResponseBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TestarUtilizadorRequest {
        
        /// <summary>
        /// Request element for TestarUtilizador. Order 0 places the only member first.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TestarUtilizador", Namespace="http://tempuri.org/", Order=0)]
        public TestarUtilizadorRequestBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TestarUtilizadorResponse {
        
        /// <summary>
        /// Reply element name is the operation name plus "Response".
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TestarUtilizadorResponse", Namespace="http://tempuri.org/", Order=0)]
        public TestarUtilizadorResponseBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class AnularDocumentoRequest {
        
        /// <summary>
        /// Request element for AnularDocumento, placed directly in the SOAP Body.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="AnularDocumento", Namespace="http://tempuri.org/", Order=0)]
        public AnularDocumentoRequestBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class AnularDocumentoResponse {
        
        /// <summary>
        /// Reply element for AnularDocumento, in the same namespace as its request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="AnularDocumentoResponse", Namespace="http://tempuri.org/", Order=0)]
        public AnularDocumentoResponseBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CriarClienteRequest {
        
        /// <summary>
        /// Request element for CriarCliente, placed directly in the SOAP Body.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CriarCliente", Namespace="http://tempuri.org/", Order=0)]
        public CriarClienteRequestBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CriarClienteResponse {
        
        /// <summary>
        /// Reply element for CriarCliente, in the same tempuri.org namespace.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CriarClienteResponse", Namespace="http://tempuri.org/", Order=0)]
        public CriarClienteResponseBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObterClienteRequest {
        
        /// <summary>
        /// Request element for the single-customer lookup ObterCliente.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObterCliente", Namespace="http://tempuri.org/", Order=0)]
        public ObterClienteRequestBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObterClienteResponse {
        
        /// <summary>
        /// Reply element for ObterCliente, matched by name and namespace.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObterClienteResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObterClienteResponseBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObterClientesRequest {
        
        /// <summary>
        /// ObterClientes differs from ObterCliente only by its final s, and the element name alone
        /// decides which operation is sent.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObterClientes", Namespace="http://tempuri.org/", Order=0)]
        public ObterClientesRequestBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObterClientesResponse {
        
        /// <summary>
        /// Reply element for ObterClientes.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObterClientesResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObterClientesResponseBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObterDocumentoPDFRequest {
        
        /// <summary>
        /// Request element for ObterDocumentoPDF, placed directly in the SOAP Body.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObterDocumentoPDF", Namespace="http://tempuri.org/", Order=0)]
        public ObterDocumentoPDFRequestBody Body;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObterDocumentoPDFResponse {
        
        /// <summary>
        /// Reply element for ObterDocumentoPDF, the last of the nine pairs.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObterDocumentoPDFResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObterDocumentoPDFResponseBody Body;
    }
}
