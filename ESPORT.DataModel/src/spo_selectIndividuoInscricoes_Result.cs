/*
 * Declares a settable record for one row, with every property nullable and named in uppercase,
 * mostly prefixed CEN_, PRO_, CPR_, TAX_, INS_, MP_ or MOT_. It carries no logic, so all members
 * start as null and hold only what the caller sets.
 */
namespace ESPORT.DataModel
{
    using System;

    public class spo_selectIndividuoInscricoes_Result
    {
        public int? TIPO { get; set; }
        public string CEN_ID { get; set; }
        public string CEN_DESCRICAO { get; set; }
        public Guid? PRO_ID { get; set; }
        public Guid? CPR_ID { get; set; }
        public string PRO_NOME { get; set; }
        public int? PRO_NIVELHIERARQUIA { get; set; }
        public Guid? INS_TXPID { get; set; }
        public Guid? TAX_ID { get; set; }
        public string TAX_DESCRICAO { get; set; }
        public bool? TAX_TERCEIRO { get; set; }
        public string TAX_UNIDMEDREN { get; set; }
        public string TAX_UNIDMED { get; set; }
        public string TAX_UNIDUT { get; set; }
        public bool? TAX_VALIDACA { get; set; }
        public Guid? TAX_RENOVAPARA { get; set; }
        /// <summary>
        /// INS_ID is a Guid? here, unlike the non-nullable ins_id in
        /// spo_selectIndividuoInscricoesSuspensao_Result, so it can be null and must be checked
        /// before use.
        /// </summary>
        public Guid? INS_ID { get; set; }
        public DateTime? INS_INICIO { get; set; }
        public DateTime? INS_TERMINO { get; set; }
        public DateTime? INS_DATAULTDEB { get; set; }
        public Guid? INS_PTINDID { get; set; }
        public int? INS_MPID { get; set; }
        public string MP_DESCRICAO { get; set; }
        public string MP_ICONE { get; set; }
        public string INS_NIB { get; set; }
        public string INS_REFSDD { get; set; }
        public Guid? INS_RESPINDID { get; set; }
        public Guid? INS_RESPENTID { get; set; }
        public int? INS_NPAGAM { get; set; }
        public short? INS_PAGO { get; set; }
        public decimal? INS_QTACUMULADA { get; set; }
        public decimal? INS_QTCONSUMIDA { get; set; }
        /// <summary>
        /// INS_JARENOVOU is bool? here but short? in spo_selectIndividuoInscricoesSuspensao_Result,
        /// so mapping between them needs a conversion.
        /// </summary>
        public bool? INS_JARENOVOU { get; set; }
        public bool? INS_JACANCELOU { get; set; }
        public DateTime? INS_CANCELAREM { get; set; }
        public int? INS_MOTID { get; set; }
        public string MOT_DESCRICAO { get; set; }
        public DateTime? INS_MPINICIO { get; set; }
        public decimal? INS_PERCENTAGEM { get; set; }
        public decimal? INS_PRECO { get; set; }
        /// <summary>
        /// DESCONTO is a decimal? here, whereas spo_selectInscreverTaxa_Result declares a DESCONTO
        /// of type string, so the two cannot be assigned to each other directly.
        /// </summary>
        public decimal? DESCONTO { get; set; }
        public string COR { get; set; }
        public decimal? SESSOES { get; set; }
        public Guid? INS_TRANSFERENCIA { get; set; }
    }
}
