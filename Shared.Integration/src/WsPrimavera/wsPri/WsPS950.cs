using Shared.Integration.WsPrimavera.Data;
using Shared.Integration.WsPrimavera.wsPri;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Shared.Integration.WsPrimavera.wsPri
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WsPriSoftware.org/")]
    public partial class ClientePRI
    {

        private string codigoField;

        private string nomeField;

        private string outrasMoradasField;

        private string moradaField;

        private string cpostalField;

        private string cidadeField;

        private int categoriaField;

        private int taxaIvaField;

        private int txDescontoField;

        private string telefoneField;

        private string faxField;

        private string emailField;

        /// <remarks/>
        public string codigo
        {
            get
            {
                return this.codigoField;
            }
            set
            {
                this.codigoField = value;
            }
        }

        /// <remarks/>
        public string nome
        {
            get
            {
                return this.nomeField;
            }
            set
            {
                this.nomeField = value;
            }
        }

        /// <remarks/>
        public string outrasMoradas
        {
            get
            {
                return this.outrasMoradasField;
            }
            set
            {
                this.outrasMoradasField = value;
            }
        }

        /// <remarks/>
        public string morada
        {
            get
            {
                return this.moradaField;
            }
            set
            {
                this.moradaField = value;
            }
        }

        /// <remarks/>
        public string cpostal
        {
            get
            {
                return this.cpostalField;
            }
            set
            {
                this.cpostalField = value;
            }
        }

        /// <remarks/>
        public string cidade
        {
            get
            {
                return this.cidadeField;
            }
            set
            {
                this.cidadeField = value;
            }
        }

        /// <remarks/>
        public int categoria
        {
            get
            {
                return this.categoriaField;
            }
            set
            {
                this.categoriaField = value;
            }
        }

        /// <remarks/>
        public int taxaIva
        {
            get
            {
                return this.taxaIvaField;
            }
            set
            {
                this.taxaIvaField = value;
            }
        }

        /// <remarks/>
        public int txDesconto
        {
            get
            {
                return this.txDescontoField;
            }
            set
            {
                this.txDescontoField = value;
            }
        }

        /// <remarks/>
        public string telefone
        {
            get
            {
                return this.telefoneField;
            }
            set
            {
                this.telefoneField = value;
            }
        }

        /// <remarks/>
        public string fax
        {
            get
            {
                return this.faxField;
            }
            set
            {
                this.faxField = value;
            }
        }

        /// <remarks/>
        public string email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }
    }
}

namespace Shared.Integration.WsPrimavera.wsPri
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WsPriSoftware.org/")]
    public partial class PendenteClientePRI
    {

        private string erroField;

        private PendentesClientePRIPDoc[] pDocField;

        /// <remarks/>
        public string erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PDoc", Namespace = "", IsNullable = false)]
        public PendentesClientePRIPDoc[] PDoc
        {
            get
            {
                return this.pDocField;
            }
            set
            {
                this.pDocField = value;
            }
        }
    }
}

namespace Shared.Integration.WsPrimavera.wsPri
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class PendentesClientePRIPDoc
    {

        private int doctoField;

        private string numdocField;

        private string serieField;

        private string cabStampField;

        private string linhaStampField;

        private string refproductoField;

        private string produtoField;

        private double quantidadeField;

        private double entregueField;

        private double abatidoField;

        private double pendenteField;

        private string ccustoField;

        /// <remarks/>
        public int docto
        {
            get
            {
                return this.doctoField;
            }
            set
            {
                this.doctoField = value;
            }
        }

        /// <remarks/>
        public string numdoc
        {
            get
            {
                return this.numdocField;
            }
            set
            {
                this.numdocField = value;
            }
        }

        /// <remarks/>
        public string serie
        {
            get
            {
                return this.serieField;
            }
            set
            {
                this.serieField = value;
            }
        }

        /// <remarks/>
        public string cabStamp
        {
            get
            {
                return this.cabStampField;
            }
            set
            {
                this.cabStampField = value;
            }
        }

        /// <remarks/>
        public string linhaStamp
        {
            get
            {
                return this.linhaStampField;
            }
            set
            {
                this.linhaStampField = value;
            }
        }

        /// <remarks/>
        public string refproduto
        {
            get
            {
                return this.refproductoField;
            }
            set
            {
                this.refproductoField = value;
            }
        }

        /// <remarks/>
        public string produto
        {
            get
            {
                return this.produtoField;
            }
            set
            {
                this.produtoField = value;
            }
        }

        /// <remarks/>
        public double quantidade
        {
            get
            {
                return this.quantidadeField;
            }
            set
            {
                this.quantidadeField = value;
            }
        }

        /// <remarks/>
        public double entregue
        {
            get
            {
                return this.entregueField;
            }
            set
            {
                this.entregueField = value;
            }
        }

        /// <remarks/>
        public double abatido
        {
            get
            {
                return this.abatidoField;
            }
            set
            {
                this.abatidoField = value;
            }
        }

        /// <remarks/>
        public double pendente
        {
            get
            {
                return this.pendenteField;
            }
            set
            {
                this.pendenteField = value;
            }
        }

        /// <remarks/>
        public string ccusto
        {
            get
            {
                return this.ccustoField;
            }
            set
            {
                this.ccustoField = value;
            }
        }
    }
}

namespace Shared.Integration.WsPrimavera.wsPri
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WsPriSoftware.org/")]
    public partial class ResultadoPRIM
    {

        private string erroField;

        private bool errosField;

        private bool resultadoField;

        /// <remarks/>
        public string erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        /// <remarks/>
        public bool erros
        {
            get
            {
                return this.errosField;
            }
            set
            {
                this.errosField = value;
            }
        }

        /// <remarks/>
        public bool resultado
        {
            get
            {
                return this.resultadoField;
            }
            set
            {
                this.resultadoField = value;
            }
        }
    }
}

namespace Shared.Integration.WsPrimavera.wsPri
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class CriarDocumentoVendaResponseBody
    {

        private ResultadoPRIM criarDocumentoVendaResultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CriarDocumentoVendaResult", Namespace = "http://WsPriSoftware.org/")]
        public ResultadoPRIM CriarDocumentoVendaResult
        {
            get
            {
                return this.criarDocumentoVendaResultField;
            }
            set
            {
                this.criarDocumentoVendaResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class ObterPendentesClienteResponseBody
    {

        private PendenteClientePRI obterPendentesClienteResultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ObterPendentesClienteResult", Namespace = "http://WsPriSoftware.org/")]
        public PendenteClientePRI ObterPendentesClienteResult
        {
            get
            {
                return this.obterPendentesClienteResultField;
            }
            set
            {
                this.obterPendentesClienteResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class TestarUtilizadorResponseBody
    {

        private string testarUtilizadorResultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "TestarUtilizadorResult", Namespace = "http://WsPriSoftware.org/")]
        public string TestarUtilizadorResult
        {
            get
            {
                return this.testarUtilizadorResultField;
            }
            set
            {
                this.testarUtilizadorResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class AnularDocumentoResponseBody
    {

        private ResultadoPRIM anularDocumentoResultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "AnularDocumentoResult", Namespace = "http://WsPriSoftware.org/")]
        public ResultadoPRIM AnularDocumentoResult
        {
            get
            {
                return this.anularDocumentoResultField;
            }
            set
            {
                this.anularDocumentoResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class CriarClienteResponseBody
    {

        private ResultadoPRIM criarClienteResultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CriarClienteResult", Namespace = "http://WsPriSoftware.org/")]
        public ResultadoPRIM CriarClienteResult
        {
            get
            {
                return this.criarClienteResultField;
            }
            set
            {
                this.criarClienteResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class ObterClienteResponseBody
    {

        private ClientePRI obterClienteResultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ObterClienteResult", Namespace = "http://WsPriSoftware.org/")]
        public ClientePRI ObterClienteResult
        {
            get
            {
                return this.obterClienteResultField;
            }
            set
            {
                this.obterClienteResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class ObterClientesResponseBody
    {

        private ClientePRI[] obterClientesResultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(ElementName = "ObterClientesResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Namespace = "http://WsPriSoftware.org/")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Cliente", IsNullable = false)]
        public ClientePRI[] ObterClientesResult
        {
            get
            {
                return this.obterClientesResultField;
            }
            set
            {
                this.obterClientesResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class ObterDocumentoResponseBody
    {

        private CabecDocPRI obterDocumentoResultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ObterDocumentoResult", Namespace = "http://WsPriSoftware.org/")]
        public CabecDocPRI ObterDocumentoResult
        {
            get
            {
                return this.obterDocumentoResultField;
            }
            set
            {
                this.obterDocumentoResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class ObterDocumentoPDFResponseBody
    {

        private byte[] obterDocumentoPDFResultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ObterDocumentoPDFResult", DataType = "base64Binary", Namespace = "http://WsPriSoftware.org/")]
        public byte[] ObterDocumentoPDFResult
        {
            get
            {
                return this.obterDocumentoPDFResultField;
            }
            set
            {
                this.obterDocumentoPDFResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class CriarDocumentoVendaRequestBody
    {

        private EmpresaPRIM objEPField;

        private CabecDocPRI objCabecField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://WsPriSoftware.org/", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EmpresaPRIM objEP
        {
            get
            {
                return this.objEPField;
            }
            set
            {
                this.objEPField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://WsPriSoftware.org/")]
        public CabecDocPRI objCabec
        {
            get
            {
                return this.objCabecField;
            }
            set
            {
                this.objCabecField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class ObterPendentesClienteRequestBody
    {

        private EmpresaPRIM objEPField;

        private string clienteField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EmpresaPRIM objEP
        {
            get
            {
                return this.objEPField;
            }
            set
            {
                this.objEPField = value;
            }
        }

        /// <remarks/>
        public string Cliente
        {
            get
            {
                return this.clienteField;
            }
            set
            {
                this.clienteField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class TestarUtilizadorRequestBody
    {

        private int tipoempField;

        private string empresaField;

        private string userField;

        private string passField;

        /// <remarks/>
        public int tipoemp
        {
            get
            {
                return this.tipoempField;
            }
            set
            {
                this.tipoempField = value;
            }
        }

        /// <remarks/>
        public string empresa
        {
            get
            {
                return this.empresaField;
            }
            set
            {
                this.empresaField = value;
            }
        }

        /// <remarks/>
        public string user
        {
            get
            {
                return this.userField;
            }
            set
            {
                this.userField = value;
            }
        }

        /// <remarks/>
        public string pass
        {
            get
            {
                return this.passField;
            }
            set
            {
                this.passField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class CriarClienteRequestBody
    {

        private EmpresaPRIM objEPField;

        private ClientePRI objCLField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EmpresaPRIM objEP
        {
            get
            {
                return this.objEPField;
            }
            set
            {
                this.objEPField = value;
            }
        }

        /// <remarks/>
        public ClientePRI objCL
        {
            get
            {
                return this.objCLField;
            }
            set
            {
                this.objCLField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class ObterClienteRequestBody
    {

        private EmpresaPRIM objEPField;

        private string clienteField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EmpresaPRIM objEP
        {
            get
            {
                return this.objEPField;
            }
            set
            {
                this.objEPField = value;
            }
        }

        /// <remarks/>
        public string Cliente
        {
            get
            {
                return this.clienteField;
            }
            set
            {
                this.clienteField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class ObterClientesRequestBody
    {

        private EmpresaPRIM objEPField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EmpresaPRIM objEP
        {
            get
            {
                return this.objEPField;
            }
            set
            {
                this.objEPField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class ObterDocumentoRequestBody
    {

        private EmpresaPRIM objEPField;

        private string chaveControloField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EmpresaPRIM objEP
        {
            get
            {
                return this.objEPField;
            }
            set
            {
                this.objEPField = value;
            }
        }

        /// <remarks/>
        public string ChaveControlo
        {
            get
            {
                return this.chaveControloField;
            }
            set
            {
                this.chaveControloField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class ObterDocumentoPDFRequestBody
    {

        private string chaveControloField;

        private string dirExpField;

        private EmpresaPRIM objEPField;

        /// <remarks/>
        public string ChaveControlo
        {
            get
            {
                return this.chaveControloField;
            }
            set
            {
                this.chaveControloField = value;
            }
        }

        /// <remarks/>
        public string DirExp
        {
            get
            {
                return this.dirExpField;
            }
            set
            {
                this.dirExpField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EmpresaPRIM objEP
        {
            get
            {
                return this.objEPField;
            }
            set
            {
                this.objEPField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3190.0")]
    public interface wsVendasSoapChannel : wsVendasSoap, System.ServiceModel.IClientChannel
    {
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class wsVendasSoapClient : System.ServiceModel.ClientBase<wsVendasSoap>, wsVendasSoap
    {

        /// <remarks/>
        public wsVendasSoapClient()
        {
        }

        /// <remarks/>
        public wsVendasSoapClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        /// <remarks/>
        public wsVendasSoapClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <remarks/>
        public wsVendasSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <remarks/>
        public wsVendasSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CriarDocumentoVendaResponse wsVendasSoap.CriarDocumentoVenda(CriarDocumentoVendaRequest request)
        {
            return base.Channel.CriarDocumentoVenda(request);
        }

        /// <remarks/>
        public ResultadoPRIM CriarDocumentoVenda(EmpresaPRIM objEP, CabecDocPRI objCabec)
        {
            CriarDocumentoVendaRequest inValue = new CriarDocumentoVendaRequest();
            inValue.Body = new CriarDocumentoVendaRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.objCabec = objCabec;
            CriarDocumentoVendaResponse retVal = ((wsVendasSoap)(this)).CriarDocumentoVenda(inValue);
            return retVal.Body.CriarDocumentoVendaResult;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CriarDocumentoVendaResponse> wsVendasSoap.CriarDocumentoVendaAsync(CriarDocumentoVendaRequest request)
        {
            return base.Channel.CriarDocumentoVendaAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<CriarDocumentoVendaResponse> CriarDocumentoVendaAsync(EmpresaPRIM objEP, CabecDocPRI objCabec)
        {
            CriarDocumentoVendaRequest inValue = new CriarDocumentoVendaRequest();
            inValue.Body = new CriarDocumentoVendaRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.objCabec = objCabec;
            return ((wsVendasSoap)(this)).CriarDocumentoVendaAsync(inValue);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterDocumentoResponse wsVendasSoap.ObterDocumento(ObterDocumentoRequest request)
        {
            return base.Channel.ObterDocumento(request);
        }

        /// <remarks/>
        public CabecDocPRI ObterDocumento(EmpresaPRIM objEP, string ChaveControlo)
        {
            ObterDocumentoRequest inValue = new ObterDocumentoRequest();
            inValue.Body = new ObterDocumentoRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.ChaveControlo = ChaveControlo;
            ObterDocumentoResponse retVal = ((wsVendasSoap)(this)).ObterDocumento(inValue);
            return retVal.Body.ObterDocumentoResult;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ObterDocumentoResponse> wsVendasSoap.ObterDocumentoAsync(ObterDocumentoRequest request)
        {
            return base.Channel.ObterDocumentoAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<ObterDocumentoResponse> ObterDocumentoAsync(EmpresaPRIM objEP, string ChaveControlo)
        {
            ObterDocumentoRequest inValue = new ObterDocumentoRequest();
            inValue.Body = new ObterDocumentoRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.ChaveControlo = ChaveControlo;
            return ((wsVendasSoap)(this)).ObterDocumentoAsync(inValue);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterPendentesClienteResponse wsVendasSoap.ObterPendentesCliente(ObterPendentesClienteRequest request)
        {
            return base.Channel.ObterPendentesCliente(request);
        }

        /// <remarks/>
        public PendenteClientePRI ObterPendentesCliente(EmpresaPRIM objEP, string Cliente)
        {
            ObterPendentesClienteRequest inValue = new ObterPendentesClienteRequest();
            inValue.Body = new ObterPendentesClienteRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.Cliente = Cliente;
            ObterPendentesClienteResponse retVal = ((wsVendasSoap)(this)).ObterPendentesCliente(inValue);
            return retVal.Body.ObterPendentesClienteResult;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ObterPendentesClienteResponse> wsVendasSoap.ObterPendentesClienteAsync(ObterPendentesClienteRequest request)
        {
            return base.Channel.ObterPendentesClienteAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<ObterPendentesClienteResponse> ObterPendentesClienteAsync(EmpresaPRIM objEP, string Cliente)
        {
            ObterPendentesClienteRequest inValue = new ObterPendentesClienteRequest();
            inValue.Body = new ObterPendentesClienteRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.Cliente = Cliente;
            return ((wsVendasSoap)(this)).ObterPendentesClienteAsync(inValue);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TestarUtilizadorResponse wsVendasSoap.TestarUtilizador(TestarUtilizadorRequest request)
        {
            return base.Channel.TestarUtilizador(request);
        }

        /// <remarks/>
        public string TestarUtilizador(int tipoemp, string empresa, string user, string pass)
        {
            TestarUtilizadorRequest inValue = new TestarUtilizadorRequest();
            inValue.Body = new TestarUtilizadorRequestBody();
            inValue.Body.tipoemp = tipoemp;
            inValue.Body.empresa = empresa;
            inValue.Body.user = user;
            inValue.Body.pass = pass;
            TestarUtilizadorResponse retVal = ((wsVendasSoap)(this)).TestarUtilizador(inValue);
            return retVal.Body.TestarUtilizadorResult;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<TestarUtilizadorResponse> wsVendasSoap.TestarUtilizadorAsync(TestarUtilizadorRequest request)
        {
            return base.Channel.TestarUtilizadorAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<TestarUtilizadorResponse> TestarUtilizadorAsync(int tipoemp, string empresa, string user, string pass)
        {
            TestarUtilizadorRequest inValue = new TestarUtilizadorRequest();
            inValue.Body = new TestarUtilizadorRequestBody();
            inValue.Body.tipoemp = tipoemp;
            inValue.Body.empresa = empresa;
            inValue.Body.user = user;
            inValue.Body.pass = pass;
            return ((wsVendasSoap)(this)).TestarUtilizadorAsync(inValue);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AnularDocumentoResponse wsVendasSoap.AnularDocumento(AnularDocumentoRequest request)
        {
            return base.Channel.AnularDocumento(request);
        }

        /// <remarks/>
        public ResultadoPRIM AnularDocumento(EmpresaPRIM objEP, string ChaveControlo, string Motivo, string Observacoes)
        {
            AnularDocumentoRequest inValue = new AnularDocumentoRequest();
            inValue.Body = new AnularDocumentoRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.ChaveControlo = ChaveControlo;
            inValue.Body.Motivo = Motivo;
            inValue.Body.Observacoes = Observacoes;
            AnularDocumentoResponse retVal = ((wsVendasSoap)(this)).AnularDocumento(inValue);
            return retVal.Body.AnularDocumentoResult;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AnularDocumentoResponse> wsVendasSoap.AnularDocumentoAsync(AnularDocumentoRequest request)
        {
            return base.Channel.AnularDocumentoAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<AnularDocumentoResponse> AnularDocumentoAsync(EmpresaPRIM objEP, string ChaveControlo, string Motivo, string Observacoes)
        {
            AnularDocumentoRequest inValue = new AnularDocumentoRequest();
            inValue.Body = new AnularDocumentoRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.ChaveControlo = ChaveControlo;
            inValue.Body.Motivo = Motivo;
            inValue.Body.Observacoes = Observacoes;
            return ((wsVendasSoap)(this)).AnularDocumentoAsync(inValue);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CriarClienteResponse wsVendasSoap.CriarCliente(CriarClienteRequest request)
        {
            return base.Channel.CriarCliente(request);
        }

        /// <remarks/>
        public ResultadoPRIM CriarCliente(EmpresaPRIM objEP, ClientePRI objCL)
        {
            CriarClienteRequest inValue = new CriarClienteRequest();
            inValue.Body = new CriarClienteRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.objCL = objCL;
            CriarClienteResponse retVal = ((wsVendasSoap)(this)).CriarCliente(inValue);
            return retVal.Body.CriarClienteResult;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CriarClienteResponse> wsVendasSoap.CriarClienteAsync(CriarClienteRequest request)
        {
            return base.Channel.CriarClienteAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<CriarClienteResponse> CriarClienteAsync(EmpresaPRIM objEP, ClientePRI objCL)
        {
            CriarClienteRequest inValue = new CriarClienteRequest();
            inValue.Body = new CriarClienteRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.objCL = objCL;
            return ((wsVendasSoap)(this)).CriarClienteAsync(inValue);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterClienteResponse wsVendasSoap.ObterCliente(ObterClienteRequest request)
        {
            return base.Channel.ObterCliente(request);
        }

        /// <remarks/>
        public ClientePRI ObterCliente(EmpresaPRIM objEP, string Cliente)
        {
            ObterClienteRequest inValue = new ObterClienteRequest();
            inValue.Body = new ObterClienteRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.Cliente = Cliente;
            ObterClienteResponse retVal = ((wsVendasSoap)(this)).ObterCliente(inValue);
            return retVal.Body.ObterClienteResult;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ObterClienteResponse> wsVendasSoap.ObterClienteAsync(ObterClienteRequest request)
        {
            return base.Channel.ObterClienteAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<ObterClienteResponse> ObterClienteAsync(EmpresaPRIM objEP, string Cliente)
        {
            ObterClienteRequest inValue = new ObterClienteRequest();
            inValue.Body = new ObterClienteRequestBody();
            inValue.Body.objEP = objEP;
            inValue.Body.Cliente = Cliente;
            return ((wsVendasSoap)(this)).ObterClienteAsync(inValue);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterClientesResponse wsVendasSoap.ObterClientes(ObterClientesRequest request)
        {
            return base.Channel.ObterClientes(request);
        }

        /// <remarks/>
        public ClientePRI[] ObterClientes(EmpresaPRIM objEP)
        {
            ObterClientesRequest inValue = new ObterClientesRequest();
            inValue.Body = new ObterClientesRequestBody();
            inValue.Body.objEP = objEP;
            ObterClientesResponse retVal = ((wsVendasSoap)(this)).ObterClientes(inValue);
            return retVal.Body.ObterClientesResult;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ObterClientesResponse> wsVendasSoap.ObterClientesAsync(ObterClientesRequest request)
        {
            return base.Channel.ObterClientesAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<ObterClientesResponse> ObterClientesAsync(EmpresaPRIM objEP)
        {
            ObterClientesRequest inValue = new ObterClientesRequest();
            inValue.Body = new ObterClientesRequestBody();
            inValue.Body.objEP = objEP;
            return ((wsVendasSoap)(this)).ObterClientesAsync(inValue);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterDocumentoPDFResponse wsVendasSoap.ObterDocumentoPDF(ObterDocumentoPDFRequest request)
        {
            return base.Channel.ObterDocumentoPDF(request);
        }

        /// <remarks/>
        public byte[] ObterDocumentoPDF(string ChaveControlo, string DirExp, EmpresaPRIM objEP)
        {
            ObterDocumentoPDFRequest inValue = new ObterDocumentoPDFRequest();
            inValue.Body = new ObterDocumentoPDFRequestBody();
            inValue.Body.ChaveControlo = ChaveControlo;
            inValue.Body.DirExp = DirExp;
            inValue.Body.objEP = objEP;
            ObterDocumentoPDFResponse retVal = ((wsVendasSoap)(this)).ObterDocumentoPDF(inValue);
            return retVal.Body.ObterDocumentoPDFResult;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ObterDocumentoPDFResponse> wsVendasSoap.ObterDocumentoPDFAsync(ObterDocumentoPDFRequest request)
        {
            return base.Channel.ObterDocumentoPDFAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<ObterDocumentoPDFResponse> ObterDocumentoPDFAsync(string ChaveControlo, string DirExp, EmpresaPRIM objEP)
        {
            ObterDocumentoPDFRequest inValue = new ObterDocumentoPDFRequest();
            inValue.Body = new ObterDocumentoPDFRequestBody();
            inValue.Body.ChaveControlo = ChaveControlo;
            inValue.Body.DirExp = DirExp;
            inValue.Body.objEP = objEP;
            return ((wsVendasSoap)(this)).ObterDocumentoPDFAsync(inValue);
        }
    }
}
