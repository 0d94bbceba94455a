/*
 * Flat entity of strings, counters, flags, dates and audit columns, with no constructor or
 * navigation properties, so each related row has to be queried separately by its id values.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class docs
    {
        public string tdo_deleg { get; set; }
        public string tdo_codtd { get; set; }
        /// <summary>
        /// tdo_empid is the only non-nullable value-type property here, so it always holds a
        /// number, 0 on a new instance.
        /// </summary>
        public int tdo_empid { get; set; }
        public string tdo_descricao { get; set; }
        public Nullable<bool> tdo_status { get; set; }
        /// <summary>
        /// tdo_ultnum and tdo_ultclassificado are nullable ints; reading .Value while null throws
        /// InvalidOperationException, whereas GetValueOrDefault() returns 0.
        /// </summary>
        public Nullable<int> tdo_ultnum { get; set; }
        public string tdo_natureza { get; set; }
        /// <summary>
        /// tdo_ncopias is a short, so it holds at most 32767.
        /// </summary>
        public Nullable<short> tdo_ncopias { get; set; }
        public string tdo_destino { get; set; }
        public Nullable<bool> tdo_cntclassificar { get; set; }
        public Nullable<int> tdo_ultclassificado { get; set; }
        public string tdo_cntcentro { get; set; }
        public string tdo_cntcodigo { get; set; }
        public string tdo_cntcusprov { get; set; }
        public Nullable<short> tdo_layout { get; set; }
        public string tdo_cripta { get; set; }
        public Nullable<System.DateTime> tdo_ultemitido { get; set; }
        public Nullable<int> tdo_tamanhomodelo { get; set; }
        public Nullable<System.DateTime> tdo_datamodelo { get; set; }
        public Nullable<System.Guid> tdo_opinsert { get; set; }
        public Nullable<System.DateTime> tdo_dtinsert { get; set; }
        public Nullable<System.Guid> tdo_opmodified { get; set; }
        public Nullable<System.DateTime> tdo_dtmodified { get; set; }
        public Nullable<bool> tdo_impressaorapida { get; set; }
    }
}
