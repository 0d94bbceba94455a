/*
 * A plain record with no behaviour: every id, date and count here is a Nullable value, so callers
 * must test HasValue before reading values such as ALU_INDID, LOTACAO or NINSCRITOS. No property
 * is derived from another, so setting one never updates the rest.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_CHK_selectIndividuosHorario_Result
    {
        public Nullable<System.DateTime> DATA_REGISTO { get; set; }
        /// <summary>
        /// HORA_INICIAL is text rather than a TimeSpan, so comparing or ordering times needs
        /// parsing first.
        /// </summary>
        public string HORA_INICIAL { get; set; }
        public Nullable<System.Guid> ALU_INDID { get; set; }
        public string NOME_ALUNO { get; set; }
        public Nullable<System.Guid> FOTO_ALUNO { get; set; }
        public Nullable<int> DIAS_AUSENCIA { get; set; }
        public string NOME_PROJECTO { get; set; }
        public Nullable<System.Guid> ID_PROFESSOR { get; set; }
        public string NOME_PROFESSOR { get; set; }
        public Nullable<System.Guid> FOTO_PROFESSOR { get; set; }
        public Nullable<int> LOTACAO { get; set; }
        public Nullable<int> NINSCRITOS { get; set; }
        public Nullable<bool> CONTROLOVAGAS { get; set; }
        public Nullable<System.Guid> ID { get; set; }
        public Nullable<System.Guid> HOM_ID { get; set; }
        public Nullable<System.Guid> HOM_INDID { get; set; }
        public Nullable<System.Guid> HOD_ID { get; set; }
        public Nullable<System.Guid> MOV_ID { get; set; }
        public Nullable<System.Guid> MOV_INSID { get; set; }
        /// <summary>
        /// MOV_CHECKIN and MOV_REGONLINE are short, unlike the bool MOV_STATUS, so their values are
        /// not limited to two states.
        /// </summary>
        public Nullable<short> MOV_CHECKIN { get; set; }
        public string MOV_DMSGCOD { get; set; }
        public string MOV_SENTIDO { get; set; }
        public Nullable<bool> MOV_STATUS { get; set; }
        public Nullable<short> MOV_REGONLINE { get; set; }
        public Nullable<System.DateTime> MOV_DATA { get; set; }
    }
}
