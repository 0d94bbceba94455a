/*
 * Holds one flat record as public auto-properties with no behavior, and every value-typed member
 * is nullable. It declares the same property names and types as
 * spo_selectCentrosProjectosHorarios_Result and differs only in declaration order. The two are
 * still unrelated classes, so moving data between them means copying each property.
 */
using System;

namespace ESPORT.DataModel
{
    public class spo_selectCentrosProjectosHorariosIntervaloIdades_Result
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
        /// <summary>
        /// HOM_IDADEMIN and HOM_IDADEMAX are int?. A check such as age &gt;= HOM_IDADEMIN is false
        /// whenever the member is null, under C# lifted comparison.
        /// </summary>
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
        public bool? CONTROLOVAGAS { get; set; }
        public short? hom_nxpsemana { get; set; }
        public int? LOTCHECKIN { get; set; }
    }
}
