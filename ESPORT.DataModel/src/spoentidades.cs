/*
 * Holds one Guid-keyed spoentidades row with address, contact, tax and reference strings, nullable
 * date and operator fields, and a nullable Guid ent_logo. It links to many dependent collections
 * and to two single objects, spopaises and sposegmentos. The constructor gives every collection an
 * empty HashSet and leaves both single references null. Scalar id fields and navigation objects
 * are plain auto-properties with no logic between them, so changing ent_segid or ent_pais does not
 * change any navigation object.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoentidades
    {
        public spoentidades()
        {
            // Each collection is set to an empty HashSet, so adding to a freshly built instance
            // never meets null. A HashSet stores an item only once when it equals one already
            // present.
            this.Users = new HashSet<Users>();
            this.empresa = new HashSet<empresa>();
            this.meddeclaracaopessoal = new HashSet<meddeclaracaopessoal>();
            this.spoDividasInscricoes = new HashSet<spoDividasInscricoes>();
            this.spoMBWAYSubcriptions = new HashSet<spoMBWAYSubcriptions>();
            this.spoPagServEmissoesDetalhes = new HashSet<spoPagServEmissoesDetalhes>();
            this.spoSDDReferencias = new HashSet<spoSDDReferencias>();
            this.spoacrescimosabatimentos_detalhes = new HashSet<spoacrescimosabatimentos_detalhes>();
            this.spocontactos = new HashSet<spocontactos>();
            // spoinscricoes and spoinscricoes1 share an element type but are two separate sets, so
            // adding to one does not add to the other.
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spoinscricoes1 = new HashSet<spoinscricoes>();
            // The same split applies here: spoinscricoestemporarias and spoinscricoestemporarias1
            // are independent sets.
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias1 = new HashSet<spoinscricoestemporarias>();
            this.sposuspensoes = new HashSet<sposuspensoes>();
            this.spotaxas = new HashSet<spotaxas>();
        }
    
        /// <summary>
        /// A Guid property defaults to Guid.Empty until a value is assigned.
        /// </summary>
        public System.Guid ent_id { get; set; }
        public string ent_cenidinsc { get; set; }
        public string ent_cenidreceita { get; set; }
        public string ent_codpostal { get; set; }
        public Nullable<System.DateTime> ent_dataestado { get; set; }
        public Nullable<System.DateTime> ent_dtinsert { get; set; }
        public Nullable<System.DateTime> ent_dtmodified { get; set; }
        public string ent_email { get; set; }
        public string ent_email1 { get; set; }
        public Nullable<int> ent_estid { get; set; }
        public string ent_externalid { get; set; }
        /// <summary>
        /// Holds a nullable Guid, not image bytes.
        /// </summary>
        public Nullable<System.Guid> ent_logo { get; set; }
        public string ent_morada1 { get; set; }
        public string ent_morada2 { get; set; }
        public string ent_ncont { get; set; }
        public string ent_nib { get; set; }
        public string ent_nome { get; set; }
        public Nullable<System.Guid> ent_opinsert { get; set; }
        public Nullable<System.Guid> ent_opmodified { get; set; }
        public string ent_pais { get; set; }
        public string ent_przpagamento { get; set; }
        public string ent_refmb { get; set; }
        public string ent_refsdd { get; set; }
        public string ent_refulmb { get; set; }
        public Nullable<int> ent_segid { get; set; }
        public string ent_sigla { get; set; }
        public string ent_socion { get; set; }
        public string ent_telefone { get; set; }
        public string ent_telefone1 { get; set; }
    
        /// <summary>
        /// Every collection property has a public setter, so it can be replaced, even with null,
        /// which undoes the constructor's empty default.
        /// </summary>
        public virtual ICollection<Users> Users { get; set; }
        public virtual ICollection<empresa> empresa { get; set; }
        public virtual ICollection<meddeclaracaopessoal> meddeclaracaopessoal { get; set; }
        public virtual ICollection<spoDividasInscricoes> spoDividasInscricoes { get; set; }
        public virtual ICollection<spoMBWAYSubcriptions> spoMBWAYSubcriptions { get; set; }
        public virtual ICollection<spoPagServEmissoesDetalhes> spoPagServEmissoesDetalhes { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias { get; set; }
        public virtual ICollection<spoacrescimosabatimentos_detalhes> spoacrescimosabatimentos_detalhes { get; set; }
        public virtual ICollection<spocontactos> spocontactos { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes1 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias1 { get; set; }
        /// <summary>
        /// spopaises and sposegmentos are not set by the constructor, so they read null on a new
        /// instance.
        /// </summary>
        public virtual spopaises spopaises { get; set; }
        public virtual sposegmentos sposegmentos { get; set; }
        public virtual ICollection<sposuspensoes> sposuspensoes { get; set; }
        public virtual ICollection<spotaxas> spotaxas { get; set; }
    }
}
