/*
 * Carries one flat record as public auto-properties, with no constructor, logic or validation, so
 * each value is whatever the filling code assigns. Members are grouped by prefix (hom_, hod_,
 * ind_, pro_, rec_). Most members are nullable, so an absent value stays null instead of turning
 * into zero or false.
 */
using System;

namespace ESPORT.DataModel
{
    public class spo_selectAulas_Result
    {
        /// <summary>
        /// hom_id and hod_id are the only non-nullable value members, so they always hold some Guid
        /// even when nothing assigned them.
        /// </summary>
        public Guid hom_id { get; set; }
        public string hom_descricao { get; set; }
        public bool? hom_controlovagas { get; set; }
        public int? hom_maxinsc { get; set; }
        public int? hom_vagas { get; set; }
        public int? hom_insc_ea { get; set; }
        public int? hom_insc_es { get; set; }
        public short? hom_nxpsemana { get; set; }
        public int? hom_overbooking { get; set; }

        public short? hod_diasemana { get; set; }
        /// <summary>
        /// The start and end times are strings, not TimeSpan. Ordering or arithmetic on them needs
        /// parsing first, because comparing the raw strings orders them character by character.
        /// </summary>
        public string hod_horaini { get; set; }
        public string hod_horafim { get; set; }
        public int? hod_lotcheckin { get; set; }
        public int? hod_lotcheckinonline { get; set; }
        public Guid hod_id { get; set; }
        public int? ocupacao_atual { get; set; }

        public DateTime? hom_dtmodified { get; set; }

        public string ind_nome { get; set; }
        public string ind_nomecartao { get; set; }

        public Guid? pro_id { get; set; }
        public string pro_nome { get; set; }
        public Guid? pro_logo { get; set; }
        public string pro_cor { get; set; }

        public Guid? rec_id { get; set; }
        public string rec_nome { get; set; }
        public Guid? hom_indid { get; set; }
        public Guid? hom_cprid { get; set; }
        public Guid? hom_recid { get; set; }

        public bool? hom_status { get; set; }
        public bool? hom_pacote { get; set; }
        public bool? hom_evento { get; set; }
        public int? hom_thorid { get; set; }
        public DateTime? hom_inicio { get; set; }
        public bool? hom_vitalicio { get; set; }
        public DateTime? hom_termino { get; set; }
        public short? hom_tolant { get; set; }
        public short? hom_toldep { get; set; }
        public bool? hom_concluido { get; set; }
        public short? hom_ntecnicos { get; set; }
        public bool? hom_selfservice { get; set; }

        public Guid? hom_opinsert { get; set; }
        public DateTime? hom_dtinsert { get; set; }
        public Guid? hom_opmodified { get; set; }

        public int? hom_idademin { get; set; }
        public int? hom_idademax { get; set; }
        public string hom_leitores { get; set; }
    }
}
