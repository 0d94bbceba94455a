namespace Shared.Integration.WsPrimavera.wsPri {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class AnularDocumentoRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public Shared.Integration.WsPrimavera.wsPri.EmpresaPRIM objEP;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ChaveControlo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Motivo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string Observacoes;
        
        public AnularDocumentoRequestBody() {
        }
        
        public AnularDocumentoRequestBody(
                    Shared.Integration.WsPrimavera.wsPri.EmpresaPRIM objEP, 
                    string ChaveControlo, 
                    string Motivo, 
                    string Observacoes) {
            this.objEP = objEP;
            this.ChaveControlo = ChaveControlo;
            this.Motivo = Motivo;
            this.Observacoes = Observacoes;
        }
    }
}
