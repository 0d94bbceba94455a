/*
 * Holds one Guid-keyed spohorarios_master row with dates, age and count limits, flags, and
 * nullable ids of related rows. It references a single spocenproj, spoindividuos, spoinscricoes,
 * sporecintos and spotaxas, and owns ten dependent collections that the constructor starts empty.
 * Its spohorarios_detalhe children point back through their own spohorarios_master reference, and
 * no code here updates one side when the other changes.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohorarios_master
    {
        public spohorarios_master()
        {
            // Each collection starts as an empty HashSet, so children can be added right away;
            // items equal by Equals are stored only once.
            this.bileventos = new HashSet<bileventos>();
            this.olicenproj = new HashSet<olicenproj>();
            this.portalpacotes_taxas = new HashSet<portalpacotes_taxas>();
            this.spoacrescimosabatimentos_detalhes = new HashSet<spoacrescimosabatimentos_detalhes>();
            this.spodocumentos_desdobramento = new HashSet<spodocumentos_desdobramento>();
            this.spohorarios_detalhe = new HashSet<spohorarios_detalhe>();
            this.spoinshorarios = new HashSet<spoinshorarios>();
            this.spomovaco = new HashSet<spomovaco>();
            this.spomovime = new HashSet<spomovime>();
            this.sposumarios = new HashSet<sposumarios>();
        }
    
        public System.Guid hom_id { get; set; }
        public string hom_cenid { get; set; }
        public Nullable<bool> hom_concluido { get; set; }
        public Nullable<bool> hom_controlovagas { get; set; }
        public Nullable<System.Guid> hom_cprid { get; set; }
        public string hom_descricao { get; set; }
        public Nullable<System.DateTime> hom_dtinsert { get; set; }
        public Nullable<System.DateTime> hom_dtmodified { get; set; }
        public Nullable<bool> hom_evento { get; set; }
        /// <summary>
        /// hom_idademax and hom_idademin are independent nullable ints; nothing here keeps the
        /// minimum at or below the maximum.
        /// </summary>
        public Nullable<int> hom_idademax { get; set; }
        public Nullable<int> hom_idademin { get; set; }
        public string hom_idmarcacao { get; set; }
        public Nullable<System.Guid> hom_indid { get; set; }
        /// <summary>
        /// hom_inicio and hom_termino are both nullable, and no check here orders them.
        /// </summary>
        public Nullable<System.DateTime> hom_inicio { get; set; }
        public Nullable<int> hom_insc_ea { get; set; }
        public Nullable<int> hom_insc_es { get; set; }
        public Nullable<System.Guid> hom_insid { get; set; }
        /// <summary>
        /// hom_maxinsc, hom_vagas and hom_overbooking are separate stored counts with no derived
        /// link in this class; for example, setting hom_vagas to 10 leaves hom_maxinsc unchanged.
        /// </summary>
        public Nullable<int> hom_maxinsc { get; set; }
        public Nullable<short> hom_nxpsemana { get; set; }
        public Nullable<System.Guid> hom_opinsert { get; set; }
        public Nullable<System.Guid> hom_opmodified { get; set; }
        public Nullable<int> hom_overbooking { get; set; }
        public Nullable<System.Guid> hom_recid { get; set; }
        public Nullable<bool> hom_selfservice { get; set; }
        public Nullable<bool> hom_status { get; set; }
        public Nullable<System.Guid> hom_taxid { get; set; }
        public Nullable<System.DateTime> hom_termino { get; set; }
        public Nullable<int> hom_thorid { get; set; }
        public Nullable<System.Guid> hom_uteid { get; set; }
        public Nullable<int> hom_vagas { get; set; }
        /// <summary>
        /// ocupar lacks the hom_ prefix but is an ordinary nullable int like the fields above it.
        /// </summary>
        public Nullable<int> ocupar { get; set; }
    
        public virtual ICollection<bileventos> bileventos { get; set; }
        public virtual ICollection<olicenproj> olicenproj { get; set; }
        public virtual ICollection<portalpacotes_taxas> portalpacotes_taxas { get; set; }
        public virtual ICollection<spoacrescimosabatimentos_detalhes> spoacrescimosabatimentos_detalhes { get; set; }
        /// <summary>
        /// Single references are not set by the constructor, so they start null.
        /// </summary>
        public virtual spocenproj spocenproj { get; set; }
        public virtual ICollection<spodocumentos_desdobramento> spodocumentos_desdobramento { get; set; }
        public virtual ICollection<spohorarios_detalhe> spohorarios_detalhe { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual ICollection<spoinshorarios> spoinshorarios { get; set; }
        public virtual ICollection<spomovaco> spomovaco { get; set; }
        public virtual ICollection<spomovime> spomovime { get; set; }
        public virtual sporecintos sporecintos { get; set; }
        public virtual ICollection<sposumarios> sposumarios { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
