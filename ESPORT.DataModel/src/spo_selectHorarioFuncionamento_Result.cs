/*
 * Holds one row that joins hom_ columns with hod_ columns, plus rec_nome and four trailing text
 * fields, as plain settable properties with no logic. Callers fill and read it by property name.
 * Nothing relates the hom_ and hod_ groups beyond their being in one object.
 */
namespace ESPORT.DataModel
{
    using System;

    /// <summary>
    /// spo_selectHorarioFuncionamento_Result
    /// </summary>
    public class spo_selectHorarioFuncionamento_Result
    {
        /// <summary>
        /// hom_id is the only non-nullable value-type property here, so it always holds a Guid.
        /// Every other value type can be null and needs a HasValue check.
        /// </summary>
        public System.Guid hom_id { get; set; }
        public string hom_cenid { get; set; }
        public Nullable<System.Guid> hom_recid { get; set; }
        public Nullable<System.Guid> hom_indid { get; set; }
        public Nullable<System.Guid> hom_taxid { get; set; }
        public Nullable<int> hom_thorid { get; set; }
        public string hom_descricao { get; set; }
        public Nullable<bool> hom_controlovagas { get; set; }
        public Nullable<int> hom_maxinsc { get; set; }
        public Nullable<int> hom_overbooking { get; set; }
        /// <summary>
        /// hom_inicio and hom_termino are independent; the class does not check that hom_termino
        /// falls after hom_inicio.
        /// </summary>
        public Nullable<System.DateTime> hom_inicio { get; set; }
        public Nullable<bool> hom_vitalicio { get; set; }
        public Nullable<int> hom_duracaomedia { get; set; }
        public Nullable<System.DateTime> hom_termino { get; set; }
        /// <summary>
        /// hom_tolant and hom_toldep are short, so assigned values must fit between -32768 and
        /// 32767, or a cast from a wider type will fail or wrap.
        /// </summary>
        public Nullable<short> hom_tolant { get; set; }
        public Nullable<short> hom_toldep { get; set; }
        public Nullable<bool> hom_concluido { get; set; }
        public Nullable<short> hom_ntecnicos { get; set; }
        public Nullable<bool> hom_status { get; set; }
        public Nullable<System.Guid> hom_uteid { get; set; }
        public Nullable<System.Guid> hom_grpid { get; set; }
        public Nullable<System.Guid> hom_insid { get; set; }
        public Nullable<System.Guid> hom_cprid { get; set; }
        public Nullable<bool> hom_pacote { get; set; }
        public Nullable<bool> hom_evento { get; set; }
        public Nullable<bool> hom_lt { get; set; }
        public Nullable<bool> hom_ulivre { get; set; }
        public string hom_idmarcacao { get; set; }
        public Nullable<short> hom_nxpsemana { get; set; }
        public Nullable<bool> hom_selfservice { get; set; }
        public Nullable<System.Guid> hom_opinsert { get; set; }
        public Nullable<System.DateTime> hom_dtinsert { get; set; }
        public Nullable<System.Guid> hom_opmodified { get; set; }
        public Nullable<System.DateTime> hom_dtmodified { get; set; }
        public string rec_nome { get; set; }
        /// <summary>
        /// All hod_ properties are nullable, so the types allow a row that carries hom_ data while
        /// every hod_ value is null.
        /// </summary>
        public Nullable<System.Guid> hod_id { get; set; }
        public Nullable<System.Guid> hod_recid { get; set; }
        public Nullable<System.DateTime> hod_dataini { get; set; }
        public Nullable<System.DateTime> hod_datafim { get; set; }
        public Nullable<short> hod_diasemana { get; set; }
        /// <summary>
        /// hod_horaini and hod_horafim are strings, not time types. No parsing or ordering check
        /// happens here, so any comparison needs the caller to parse them first.
        /// </summary>
        public string hod_horaini { get; set; }
        public string hod_horafim { get; set; }
        public Nullable<int> hod_lotcheckin { get; set; }
        public Nullable<int> hod_duracao_min { get; set; }
        public Nullable<System.Guid> hod_hodid { get; set; }
        public Nullable<bool> hod_status { get; set; }
        public Nullable<bool> hod_estado { get; set; }
        public string hod_obs { get; set; }
        public string hod_obsanu { get; set; }
        public Nullable<System.Guid> hod_opinsert { get; set; }
        public Nullable<System.DateTime> hod_dtinsert { get; set; }
        public Nullable<System.Guid> hod_opmodified { get; set; }
        public Nullable<System.DateTime> hod_dtmodified { get; set; }
        public string Master_Ins { get; set; }
        public string Master_Upd { get; set; }
        public string Detalhe_Ins { get; set; }
        public string Detalhe_Upd { get; set; }
    }
}
