// The PS950 schema's own EmpresaPRIM, CabecDocPRI and AnularDocumentoRequestBody, moved out of WsPS950.cs unchanged.
// They clash with Reference.cs and AnularDocumentoRequestBody.cs, which the integrators use; kept out of the build.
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
    public partial class CabecDocPRI
    {

        private string modDocField;

        private string cccField;

        private int checkSumField;

        private string errosField;

        private string cnumDocExtField;

        private string localDocExtField;

        private string ccliField;

        private string dataDocumentoField;

        private System.DateTime dataDocumentoFieldSpecified;

        private string origemField;

        private string regiaoField;

        private int moedaField;

        private double txccmbField;

        private bool copiaField;

        private string obsField;

        private int fref_m2000Field;

        private int fref_m2001Field;

        private int fref_m2002Field;

        private int linhasField;

        private int tdocField;

        private string refMBField;

        private string refOptCTTField;

        private int multiRefCltCTTField;

        private string codCartField;

        private string escritorioCartField;

        private string modoAt2021Field;

        /// <remarks/>
        public string modDoc
        {
            get
            {
                return this.modDocField;
            }
            set
            {
                this.modDocField = value;
            }
        }

        /// <remarks/>
        public string ccc
        {
            get
            {
                return this.cccField;
            }
            set
            {
                this.cccField = value;
            }
        }

        /// <remarks/>
        public int checkSum
        {
            get
            {
                return this.checkSumField;
            }
            set
            {
                this.checkSumField = value;
            }
        }

        /// <remarks/>
        public string erros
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
        public string cnumDocExt
        {
            get
            {
                return this.cnumDocExtField;
            }
            set
            {
                this.cnumDocExtField = value;
            }
        }

        /// <remarks/>
        public string localDocExt
        {
            get
            {
                return this.localDocExtField;
            }
            set
            {
                this.localDocExtField = value;
            }
        }

        /// <remarks/>
        public string cCli
        {
            get
            {
                return this.ccliField;
            }
            set
            {
                this.ccliField = value;
            }
        }

        /// <remarks/>
        public string dataDocumento
        {
            get
            {
                return this.dataDocumentoField;
            }
            set
            {
                this.dataDocumentoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime dataDocumentoSpecified
        {
            get
            {
                return this.dataDocumentoFieldSpecified;
            }
            set
            {
                this.dataDocumentoFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string origem
        {
            get
            {
                return this.origemField;
            }
            set
            {
                this.origemField = value;
            }
        }

        /// <remarks/>
        public string regiao
        {
            get
            {
                return this.regiaoField;
            }
            set
            {
                this.regiaoField = value;
            }
        }

        /// <remarks/>
        public int moeda
        {
            get
            {
                return this.moedaField;
            }
            set
            {
                this.moedaField = value;
            }
        }

        /// <remarks/>
        public double txcCMB
        {
            get
            {
                return this.txccmbField;
            }
            set
            {
                this.txccmbField = value;
            }
        }

        /// <remarks/>
        public bool copia
        {
            get
            {
                return this.copiaField;
            }
            set
            {
                this.copiaField = value;
            }
        }

        /// <remarks/>
        public string obs
        {
            get
            {
                return this.obsField;
            }
            set
            {
                this.obsField = value;
            }
        }

        /// <remarks/>
        public int fref_m2000
        {
            get
            {
                return this.fref_m2000Field;
            }
            set
            {
                this.fref_m2000Field = value;
            }
        }

        /// <remarks/>
        public int fref_m2001
        {
            get
            {
                return this.fref_m2001Field;
            }
            set
            {
                this.fref_m2001Field = value;
            }
        }

        /// <remarks/>
        public int fref_m2002
        {
            get
            {
                return this.fref_m2002Field;
            }
            set
            {
                this.fref_m2002Field = value;
            }
        }

        /// <remarks/>
        public int linhas
        {
            get
            {
                return this.linhasField;
            }
            set
            {
                this.linhasField = value;
            }
        }

        /// <remarks/>
        public int tdoc
        {
            get
            {
                return this.tdocField;
            }
            set
            {
                this.tdocField = value;
            }
        }

        /// <remarks/>
        public string refMB
        {
            get
            {
                return this.refMBField;
            }
            set
            {
                this.refMBField = value;
            }
        }

        /// <remarks/>
        public string refOptCTT
        {
            get
            {
                return this.refOptCTTField;
            }
            set
            {
                this.refOptCTTField = value;
            }
        }

        /// <remarks/>
        public int multiRefCltCTT
        {
            get
            {
                return this.multiRefCltCTTField;
            }
            set
            {
                this.multiRefCltCTTField = value;
            }
        }

        /// <remarks/>
        public string codCart
        {
            get
            {
                return this.codCartField;
            }
            set
            {
                this.codCartField = value;
            }
        }

        /// <remarks/>
        public string escritorioCart
        {
            get
            {
                return this.escritorioCartField;
            }
            set
            {
                this.escritorioCartField = value;
            }
        }

        /// <remarks/>
        public string modoAt2021
        {
            get
            {
                return this.modoAt2021Field;
            }
            set
            {
                this.modoAt2021Field = value;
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
    public partial class EmpresaPRIM
    {

        private string nomeField;

        private int numeroField;

        private int passwordField;

        private int tipoEmpField;

        private string userNameField;

        private string valorChaveLicField;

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
        public int numero
        {
            get
            {
                return this.numeroField;
            }
            set
            {
                this.numeroField = value;
            }
        }

        /// <remarks/>
        public int password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        /// <remarks/>
        public int tipoEmp
        {
            get
            {
                return this.tipoEmpField;
            }
            set
            {
                this.tipoEmpField = value;
            }
        }

        /// <remarks/>
        public string userName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        /// <remarks/>
        public string valorChaveLic
        {
            get
            {
                return this.valorChaveLicField;
            }
            set
            {
                this.valorChaveLicField = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WsPriSoftware.org/")]
    public partial class AnularDocumentoRequestBody
    {

        private EmpresaPRIM objEPField;

        private string chaveControloField;

        private string motivoField;

        private string observacoesField;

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

        /// <remarks/>
        public string Motivo
        {
            get
            {
                return this.motivoField;
            }
            set
            {
                this.motivoField = value;
            }
        }

        /// <remarks/>
        public string Observacoes
        {
            get
            {
                return this.observacoesField;
            }
            set
            {
                this.observacoesField = value;
            }
        }
    }
}
