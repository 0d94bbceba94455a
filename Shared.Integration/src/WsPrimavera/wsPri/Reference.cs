namespace Shared.Integration.WsPrimavera.wsPri {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmpresaPRIM", Namespace="http://tempuri.org/")]
    public class EmpresaPRIM : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmpresaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TipoEmpresaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UtilizadorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PassField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LojaField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Empresa {
            get {
                return this.EmpresaField;
            }
            set {
                if ((object.ReferenceEquals(this.EmpresaField, value) != true)) {
                    this.EmpresaField = value;
                    this.RaisePropertyChanged("Empresa");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TipoEmpresa {
            get {
                return this.TipoEmpresaField;
            }
            set {
                if ((object.ReferenceEquals(this.TipoEmpresaField, value) != true)) {
                    this.TipoEmpresaField = value;
                    this.RaisePropertyChanged("TipoEmpresa");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Utilizador {
            get {
                return this.UtilizadorField;
            }
            set {
                if ((object.ReferenceEquals(this.UtilizadorField, value) != true)) {
                    this.UtilizadorField = value;
                    this.RaisePropertyChanged("Utilizador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string Pass {
            get {
                return this.PassField;
            }
            set {
                if ((object.ReferenceEquals(this.PassField, value) != true)) {
                    this.PassField = value;
                    this.RaisePropertyChanged("Pass");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string Loja {
            get {
                return this.LojaField;
            }
            set {
                if ((object.ReferenceEquals(this.LojaField, value) != true)) {
                    this.LojaField = value;
                    this.RaisePropertyChanged("Loja");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CabecDocPRI", Namespace="http://tempuri.org/")]
    public class CabecDocPRI : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TipoDocField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SerieField;
        
        private System.DateTime DataDocField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumDocPrimField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PostoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModPagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CondPagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EntidadeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NomeClienteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nifClienteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MoedaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AssinaturaField;
        
        private int VersaoAssinaturaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodCertificacaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ChaveControloField;
        
        private double TotalMercField;
        
        private double TotalIvaField;
        
        private double TotalDescField;
        
        private double TotalDocField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TipoDocOrigField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SerieOrigField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumDocOrigField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MotivoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Shared.Integration.WsPrimavera.wsPri.LinhaDocPRI[] LinhasField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TipoDoc {
            get {
                return this.TipoDocField;
            }
            set {
                if ((object.ReferenceEquals(this.TipoDocField, value) != true)) {
                    this.TipoDocField = value;
                    this.RaisePropertyChanged("TipoDoc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Serie {
            get {
                return this.SerieField;
            }
            set {
                if ((object.ReferenceEquals(this.SerieField, value) != true)) {
                    this.SerieField = value;
                    this.RaisePropertyChanged("Serie");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime DataDoc {
            get {
                return this.DataDocField;
            }
            set {
                if ((this.DataDocField.Equals(value) != true)) {
                    this.DataDocField = value;
                    this.RaisePropertyChanged("DataDoc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string NumDocPrim {
            get {
                return this.NumDocPrimField;
            }
            set {
                if ((object.ReferenceEquals(this.NumDocPrimField, value) != true)) {
                    this.NumDocPrimField = value;
                    this.RaisePropertyChanged("NumDocPrim");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string Posto {
            get {
                return this.PostoField;
            }
            set {
                if ((object.ReferenceEquals(this.PostoField, value) != true)) {
                    this.PostoField = value;
                    this.RaisePropertyChanged("Posto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string ModPag {
            get {
                return this.ModPagField;
            }
            set {
                if ((object.ReferenceEquals(this.ModPagField, value) != true)) {
                    this.ModPagField = value;
                    this.RaisePropertyChanged("ModPag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string CondPag {
            get {
                return this.CondPagField;
            }
            set {
                if ((object.ReferenceEquals(this.CondPagField, value) != true)) {
                    this.CondPagField = value;
                    this.RaisePropertyChanged("CondPag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string Entidade {
            get {
                return this.EntidadeField;
            }
            set {
                if ((object.ReferenceEquals(this.EntidadeField, value) != true)) {
                    this.EntidadeField = value;
                    this.RaisePropertyChanged("Entidade");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string NomeCliente {
            get {
                return this.NomeClienteField;
            }
            set {
                if ((object.ReferenceEquals(this.NomeClienteField, value) != true)) {
                    this.NomeClienteField = value;
                    this.RaisePropertyChanged("NomeCliente");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string nifCliente {
            get {
                return this.nifClienteField;
            }
            set {
                if ((object.ReferenceEquals(this.nifClienteField, value) != true)) {
                    this.nifClienteField = value;
                    this.RaisePropertyChanged("nifCliente");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string Moeda {
            get {
                return this.MoedaField;
            }
            set {
                if ((object.ReferenceEquals(this.MoedaField, value) != true)) {
                    this.MoedaField = value;
                    this.RaisePropertyChanged("Moeda");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string Assinatura {
            get {
                return this.AssinaturaField;
            }
            set {
                if ((object.ReferenceEquals(this.AssinaturaField, value) != true)) {
                    this.AssinaturaField = value;
                    this.RaisePropertyChanged("Assinatura");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public int VersaoAssinatura {
            get {
                return this.VersaoAssinaturaField;
            }
            set {
                if ((this.VersaoAssinaturaField.Equals(value) != true)) {
                    this.VersaoAssinaturaField = value;
                    this.RaisePropertyChanged("VersaoAssinatura");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string CodCertificacao {
            get {
                return this.CodCertificacaoField;
            }
            set {
                if ((object.ReferenceEquals(this.CodCertificacaoField, value) != true)) {
                    this.CodCertificacaoField = value;
                    this.RaisePropertyChanged("CodCertificacao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string ChaveControlo {
            get {
                return this.ChaveControloField;
            }
            set {
                if ((object.ReferenceEquals(this.ChaveControloField, value) != true)) {
                    this.ChaveControloField = value;
                    this.RaisePropertyChanged("ChaveControlo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public double TotalMerc {
            get {
                return this.TotalMercField;
            }
            set {
                if ((this.TotalMercField.Equals(value) != true)) {
                    this.TotalMercField = value;
                    this.RaisePropertyChanged("TotalMerc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public double TotalIva {
            get {
                return this.TotalIvaField;
            }
            set {
                if ((this.TotalIvaField.Equals(value) != true)) {
                    this.TotalIvaField = value;
                    this.RaisePropertyChanged("TotalIva");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public double TotalDesc {
            get {
                return this.TotalDescField;
            }
            set {
                if ((this.TotalDescField.Equals(value) != true)) {
                    this.TotalDescField = value;
                    this.RaisePropertyChanged("TotalDesc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public double TotalDoc {
            get {
                return this.TotalDocField;
            }
            set {
                if ((this.TotalDocField.Equals(value) != true)) {
                    this.TotalDocField = value;
                    this.RaisePropertyChanged("TotalDoc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string TipoDocOrig {
            get {
                return this.TipoDocOrigField;
            }
            set {
                if ((object.ReferenceEquals(this.TipoDocOrigField, value) != true)) {
                    this.TipoDocOrigField = value;
                    this.RaisePropertyChanged("TipoDocOrig");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string SerieOrig {
            get {
                return this.SerieOrigField;
            }
            set {
                if ((object.ReferenceEquals(this.SerieOrigField, value) != true)) {
                    this.SerieOrigField = value;
                    this.RaisePropertyChanged("SerieOrig");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string NumDocOrig {
            get {
                return this.NumDocOrigField;
            }
            set {
                if ((object.ReferenceEquals(this.NumDocOrigField, value) != true)) {
                    this.NumDocOrigField = value;
                    this.RaisePropertyChanged("NumDocOrig");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string Motivo {
            get {
                return this.MotivoField;
            }
            set {
                if ((object.ReferenceEquals(this.MotivoField, value) != true)) {
                    this.MotivoField = value;
                    this.RaisePropertyChanged("Motivo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public Shared.Integration.WsPrimavera.wsPri.LinhaDocPRI[] Linhas {
            get {
                return this.LinhasField;
            }
            set {
                if ((object.ReferenceEquals(this.LinhasField, value) != true)) {
                    this.LinhasField = value;
                    this.RaisePropertyChanged("Linhas");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinhaDocPRI", Namespace="http://tempuri.org/")]
    public class LinhaDocPRI : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ArtigoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescricaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ArmazemField;
        
        private double QuantidadeField;
        
        private double PrecUnitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodIvaField;
        
        private float TaxaIvaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UnidadeField;
        
        private double DescontoField;
        
        private double PrecoLiquidoField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Artigo {
            get {
                return this.ArtigoField;
            }
            set {
                if ((object.ReferenceEquals(this.ArtigoField, value) != true)) {
                    this.ArtigoField = value;
                    this.RaisePropertyChanged("Artigo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Descricao {
            get {
                return this.DescricaoField;
            }
            set {
                if ((object.ReferenceEquals(this.DescricaoField, value) != true)) {
                    this.DescricaoField = value;
                    this.RaisePropertyChanged("Descricao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Armazem {
            get {
                return this.ArmazemField;
            }
            set {
                if ((object.ReferenceEquals(this.ArmazemField, value) != true)) {
                    this.ArmazemField = value;
                    this.RaisePropertyChanged("Armazem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public double Quantidade {
            get {
                return this.QuantidadeField;
            }
            set {
                if ((this.QuantidadeField.Equals(value) != true)) {
                    this.QuantidadeField = value;
                    this.RaisePropertyChanged("Quantidade");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public double PrecUnit {
            get {
                return this.PrecUnitField;
            }
            set {
                if ((this.PrecUnitField.Equals(value) != true)) {
                    this.PrecUnitField = value;
                    this.RaisePropertyChanged("PrecUnit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string CodIva {
            get {
                return this.CodIvaField;
            }
            set {
                if ((object.ReferenceEquals(this.CodIvaField, value) != true)) {
                    this.CodIvaField = value;
                    this.RaisePropertyChanged("CodIva");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public float TaxaIva {
            get {
                return this.TaxaIvaField;
            }
            set {
                if ((this.TaxaIvaField.Equals(value) != true)) {
                    this.TaxaIvaField = value;
                    this.RaisePropertyChanged("TaxaIva");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string Unidade {
            get {
                return this.UnidadeField;
            }
            set {
                if ((object.ReferenceEquals(this.UnidadeField, value) != true)) {
                    this.UnidadeField = value;
                    this.RaisePropertyChanged("Unidade");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public double Desconto {
            get {
                return this.DescontoField;
            }
            set {
                if ((this.DescontoField.Equals(value) != true)) {
                    this.DescontoField = value;
                    this.RaisePropertyChanged("Desconto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public double PrecoLiquido {
            get {
                return this.PrecoLiquidoField;
            }
            set {
                if ((this.PrecoLiquidoField.Equals(value) != true)) {
                    this.PrecoLiquidoField = value;
                    this.RaisePropertyChanged("PrecoLiquido");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
