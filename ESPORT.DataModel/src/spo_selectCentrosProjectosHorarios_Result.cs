/*
 * Holds one flat record as public auto-properties with no behavior, and every value-typed member
 * is nullable. Its names and types match spo_selectCentrosProjectosHorariosIntervaloIdades_Result,
 * with LOTCHECKIN and hom_nxpsemana declared in the opposite order. Because the two types are
 * unrelated, code handling both must copy values or be written for each.
 */
using System;

namespace ESPORT.DataModel
{
    public class spo_selectCentrosProjectosHorarios_Result
    {
        public int? TIPOHORI { get; set; }
        public string THOR_DESCRICAO { get; set; }
        public short? DIA_SEMANA { get; set; }
        public string HORAINI { get; set; }
        public string HORAFIM { get; set; }
        public string PRO_NOME { get; set; }
        public string PRO_SIGLA { get; set; }
        public string PRO_LINK { get; set; }
        public Guid? PRO_LOGO { get; set; }
        public Guid? PRO_ANEXO { get; set; }
        public string PRO_COR { get; set; }
        public string HOR_NOME { get; set; }
        public int? HOR_MAXINSC { get; set; }
        public int? HOR_INSC_EA { get; set; }
        public int? HOR_INSC_ES { get; set; }
        public int? HOR_OVERBOOKING { get; set; }
        public int? HOM_IDADEMIN { get; set; }
        public int? HOM_IDADEMAX { get; set; }
        public Guid? HOR_ID { get; set; }
        public Guid? HOD_ID { get; set; }
        public Guid? PRO_ID { get; set; }
        public Guid? IND_ID { get; set; }
        public Guid? REC_ID { get; set; }
        public DateTime? HOD_DTINI { get; set; }
        public string IND_NOME { get; set; }
        public string REC_NOME { get; set; }
        public bool? NEWHOR { get; set; }
        public bool? ALTHOR { get; set; }
        public DateTime? DTINICIO { get; set; }
        public DateTime? DTTERMINO { get; set; }
        /// <summary>
        /// CONTROLOVAGAS is bool?, so it cannot stand alone as an if condition. Test it with ==
        /// true or GetValueOrDefault(), which both treat null as false.
        /// </summary>
        public bool? CONTROLOVAGAS { get; set; }
        public int? LOTCHECKIN { get; set; }
        public short? hom_nxpsemana { get; set; }
    }
}
