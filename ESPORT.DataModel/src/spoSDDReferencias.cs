/*
 * Represents one reference keyed by a text value, with account strings, an owning centre, and a
 * long run of date and emission-number pairs for separate steps. It also holds a validity date, a
 * maximum value, a pending flag, a response code, audit stamps, mail flags and a mandate id. Seven
 * separate spoSDDEmissoes references sit beside those pairs, along with collections of emission
 * details and per-periodicity rows. The constructor creates only the two collections, so every
 * single reference starts null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoSDDReferencias
    {
        public spoSDDReferencias()
        {
            this.spoSDDEmissoesDetalhes = new HashSet<spoSDDEmissoesDetalhes>();
            this.spoSDDReferenciasPeriodos = new HashSet<spoSDDReferenciasPeriodos>();
        }
    
        public string ref_referencia { get; set; }
        public Nullable<bool> ref_activa { get; set; }
        public string ref_nib { get; set; }
        public string ref_novonib { get; set; }
        public string ref_cenid { get; set; }
        /// <summary>
        /// The ref_dt… and ref_nemissao… properties come in pairs that share a suffix, one date and
        /// one number each; null in either means that step has no recorded value.
        /// </summary>
        public Nullable<System.DateTime> ref_dteanadesao { get; set; }
        public Nullable<int> ref_nemissaoeanadesao { get; set; }
        public Nullable<System.Guid> ref_indidadesao { get; set; }
        public Nullable<System.Guid> ref_entidadesao { get; set; }
        public Nullable<System.DateTime> ref_dteanalteracao { get; set; }
        public Nullable<int> ref_nemissaoeanalteracao { get; set; }
        public Nullable<System.DateTime> ref_dtradadesao { get; set; }
        public Nullable<int> ref_nemissaoradadesao { get; set; }
        public Nullable<System.DateTime> ref_dtradalteracao { get; set; }
        public Nullable<int> ref_nemissaoradalteracao { get; set; }
        public Nullable<System.DateTime> ref_dtradcancelamento { get; set; }
        public Nullable<int> ref_nemissaoradcancelamento { get; set; }
        public Nullable<System.DateTime> ref_dtvalidade { get; set; }
        /// <summary>
        /// Null means no maximum is stored, which is not the same as a maximum of zero.
        /// </summary>
        public Nullable<decimal> ref_valormax { get; set; }
        public Nullable<bool> ref_pedidoporprocessar { get; set; }
        public Nullable<System.DateTime> ref_dtenvcob { get; set; }
        public Nullable<int> ref_nemissaoenvcob { get; set; }
        public Nullable<System.DateTime> ref_dtreccob { get; set; }
        public Nullable<int> ref_nemissaoreccob { get; set; }
        public string ref_codrespcob { get; set; }
        /// <summary>
        /// Unlike most audit fields in this model, these four are not nullable, so an unset
        /// instance holds the types' default values rather than null.
        /// </summary>
        public System.Guid ref_opinsert { get; set; }
        public System.DateTime ref_dtinsert { get; set; }
        public System.Guid ref_opmodified { get; set; }
        public System.DateTime ref_dtmodified { get; set; }
        public Nullable<short> ref_assutente { get; set; }
        public Nullable<System.DateTime> ref_assutentedata { get; set; }
        public Nullable<bool> ref_mail { get; set; }
        public Nullable<System.DateTime> ref_maildate { get; set; }
        public string ref_mandateId { get; set; }
    
        public virtual spocentros spocentros { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        /// <summary>
        /// spoSDDEmissoes through spoSDDEmissoes6 are seven references of the same type, told apart
        /// only by their suffix; the class does not say which ref_nemissao… number each one
        /// follows, so confirm the pairing before reading one as a given step.
        /// </summary>
        public virtual spoSDDEmissoes spoSDDEmissoes { get; set; }
        public virtual spoSDDEmissoes spoSDDEmissoes1 { get; set; }
        public virtual spoSDDEmissoes spoSDDEmissoes2 { get; set; }
        public virtual spoSDDEmissoes spoSDDEmissoes3 { get; set; }
        public virtual spoSDDEmissoes spoSDDEmissoes4 { get; set; }
        public virtual spoSDDEmissoes spoSDDEmissoes5 { get; set; }
        public virtual spoSDDEmissoes spoSDDEmissoes6 { get; set; }
        public virtual ICollection<spoSDDEmissoesDetalhes> spoSDDEmissoesDetalhes { get; set; }
        public virtual ICollection<spoSDDReferenciasPeriodos> spoSDDReferenciasPeriodos { get; set; }
    }
}
