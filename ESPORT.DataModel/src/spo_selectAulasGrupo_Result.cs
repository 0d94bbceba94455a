/*
 * A flat row with no behaviour that combines hom_, hod_, pro_, rec_ and ind_ values in one object.
 * Only hom_id and hod_id are non-nullable Guids, so they read Guid.Empty when unset; every other
 * value can be null. Counts such as hom_maxinsc, hom_vagas, hod_lotcheckin and ocupacao_atual sit
 * side by side and are not computed from each other here.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_selectAulasGrupo_Result
    {
        public System.Guid hom_id { get; set; }
        public string hom_descricao { get; set; }
        public Nullable<bool> hom_controlovagas { get; set; }
        public Nullable<int> hom_maxinsc { get; set; }
        public Nullable<int> hom_vagas { get; set; }
        public Nullable<int> hom_insc_ea { get; set; }
        public Nullable<int> hom_insc_es { get; set; }
        public Nullable<short> hom_nxpsemana { get; set; }
        public Nullable<int> hom_overbooking { get; set; }
        public Nullable<short> hod_diasemana { get; set; }
        /// <summary>
        /// hod_horaini and hod_horafim are strings, so comparing times needs parsing; as text,
        /// "9:00" sorts after "10:00" because '9' comes after '1'.
        /// </summary>
        public string hod_horaini { get; set; }
        public string hod_horafim { get; set; }
        public Nullable<int> hod_lotcheckin { get; set; }
        public Nullable<int> hod_lotcheckinonline { get; set; }
        public System.Guid hod_id { get; set; }
        public Nullable<int> ocupacao_atual { get; set; }
        /// <summary>
        /// hom_dtmodified stands apart from the audit fields hom_opinsert, hom_dtinsert and
        /// hom_opmodified further down, but all four are independent nullable values.
        /// </summary>
        public Nullable<System.DateTime> hom_dtmodified { get; set; }
        public string ind_nome { get; set; }
        public string ind_nomecartao { get; set; }
        public Nullable<System.Guid> pro_id { get; set; }
        public string pro_nome { get; set; }
        public Nullable<System.Guid> pro_logo { get; set; }
        public string pro_cor { get; set; }
        public Nullable<System.Guid> rec_id { get; set; }
        public string rec_nome { get; set; }
        public Nullable<System.Guid> hom_indid { get; set; }
        public Nullable<System.Guid> hom_cprid { get; set; }
        public Nullable<System.Guid> hom_recid { get; set; }
        public Nullable<bool> hom_status { get; set; }
        public Nullable<bool> hom_pacote { get; set; }
        public Nullable<bool> hom_evento { get; set; }
        public Nullable<int> hom_thorid { get; set; }
        public Nullable<System.DateTime> hom_inicio { get; set; }
        public Nullable<bool> hom_vitalicio { get; set; }
        public Nullable<System.DateTime> hom_termino { get; set; }
        public Nullable<short> hom_tolant { get; set; }
        public Nullable<short> hom_toldep { get; set; }
        public Nullable<bool> hom_concluido { get; set; }
        public Nullable<short> hom_ntecnicos { get; set; }
        public Nullable<bool> hom_selfservice { get; set; }
        public Nullable<System.Guid> hom_opinsert { get; set; }
        public Nullable<System.DateTime> hom_dtinsert { get; set; }
        public Nullable<System.Guid> hom_opmodified { get; set; }
        public Nullable<int> hom_idademin { get; set; }
        public Nullable<int> hom_idademax { get; set; }
        /// <summary>
        /// hom_leitores is held as a single string; any list it carries is not split here.
        /// </summary>
        public string hom_leitores { get; set; }
        public string proTipo { get; set; }
    }
}
