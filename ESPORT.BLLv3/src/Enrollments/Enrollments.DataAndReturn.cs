/*
 * Declares two property-only containers nested inside the Enrollments manager: EnrollementData
 * carries nullable enrollment values plus attached spoindividuos and spoentidades objects, and
 * EnrollementReturn carries an operation outcome as a RETVALUE code, identifiers, amounts, a tax
 * reference and an ErrorMessage. Neither type holds logic or shared state.
 */
using ESPORT.DataModel;
using System;

namespace ESPORT.BLLv3.Enrollments
{
    public partial class Enrollments : BaseManager
    {

        public partial class EnrollementData
        {
            /// <summary>
            /// Every value-type property here is nullable, so an unassigned field stays null and is
            /// distinguishable from an explicit zero or false.
            /// </summary>
            public decimal? INS_DESFAMPERC { get; set; }
            /// <summary>
            /// The properties ending in 1 through 6 form six parallel groups of four (int?,
            /// decimal?, short?, int?); group n is exactly the four properties whose names end in
            /// n.
            /// </summary>
            public int? INS_DESPROCOD1 { get; set; }
            public decimal? INS_DESPROPERC1 { get; set; }
            public short? INS_DESPRONPER1 { get; set; }
            public int? INS_DESPROPON1 { get; set; }
            public int? INS_DESPROCOD2 { get; set; }
            public decimal? INS_DESPROPERC2 { get; set; }
            public short? INS_DESPRONPER2 { get; set; }
            public int? INS_DESPROPON2 { get; set; }
            public int? INS_DESPROCOD3 { get; set; }
            public decimal? INS_DESPROPERC3 { get; set; }
            public short? INS_DESPRONPER3 { get; set; }
            public int? INS_DESPROPON3 { get; set; }
            public int? INS_DESPROCOD4 { get; set; }
            public decimal? INS_DESPROPERC4 { get; set; }
            public short? INS_DESPRONPER4 { get; set; }
            public int? INS_DESPROPON4 { get; set; }
            public int? INS_DESPROCOD5 { get; set; }
            public decimal? INS_DESPROPERC5 { get; set; }
            public short? INS_DESPRONPER5 { get; set; }
            public int? INS_DESPROPON5 { get; set; }
            public int? INS_DESPROCOD6 { get; set; }
            public decimal? INS_DESPROPERC6 { get; set; }
            public short? INS_DESPRONPER6 { get; set; }
            public int? INS_DESPROPON6 { get; set; }
            public int? INS_IVACOD { get; set; }
            public decimal? INS_IVAPERC { get; set; }
            public int? INS_MPID { get; set; }
            public string INS_PROTEMP { get; set; }
            public decimal? INS_PERCEMP { get; set; }
            public Guid? INS_RESPENTID { get; set; }
            public int? INS_DOCEMPID { get; set; }
            public string INS_DOCCENTRO { get; set; }
            public string INS_DOCCODTD { get; set; }
            public int? INS_DOCNUMERO { get; set; }
            public decimal? VALOR_LIQUIDADO { get; set; }
            public DateTime? INS_DATAULTDEB { get; set; }
            public Guid? INS_PTINDID { get; set; }
            public int? INS_TSUSID { get; set; }
            public Guid? INS_SUSID { get; set; }
            public Guid? INS_SUSINSID { get; set; }
            public decimal? INS_NPERIODOS { get; set; }
            public int? INS_NPAGAM { get; set; }
            /// <summary>
            /// INS_PAGO is short? here but byte? on EnrollementReturn, so moving it between the two
            /// needs an explicit narrowing conversion.
            /// </summary>
            public short? INS_PAGO { get; set; }
            public Guid? INS_RENOVOUDE { get; set; }
            public string INS_OBS { get; set; }
            public int? INS_CACIFO { get; set; }
            public bool? INS_TRANSFERENCIA { get; set; }
            public Guid? INS_COBRADOR { get; set; }
            public bool? PROCESSOAUTOMATICO { get; set; }
            public DateTime? INS_DATATRANSFERENCIA { get; set; }
            public short? INS_SDDEMISSAO { get; set; }
            public Guid? INS_INSID { get; set; }
            public Guid? INS_ID { get; set; }
            /// <summary>
            /// Individual and Entity are object references that start as null until assigned.
            /// </summary>
            public spoindividuos Individual { get; set; }
            public spoentidades Entity { get; set; }

        }

        /// <summary>
        /// Unlike EnrollementData, this class is not partial, so its full member list is the one
        /// declared here.
        /// </summary>
        public class EnrollementReturn
        {
            /// <summary>
            /// RETVALUE is the only non-nullable member; if never assigned it reads as 0.
            /// </summary>
            public int RETVALUE { get; set; }
            public Guid? INS_ID { get; set; }
            public decimal? INS_PRECO { get; set; }
            public decimal? INS_QUANT { get; set; }
            public byte? INS_PAGO { get; set; }
            public Guid? TAX_ID { get; set; }
            public string TAX_DESCRICAO { get; set; }
            /// <summary>
            /// ErrorMessage starts as null when no message is set.
            /// </summary>
            public string ErrorMessage { get; set; }
        }
    }
}
