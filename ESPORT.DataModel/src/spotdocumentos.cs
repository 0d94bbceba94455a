/*
 * Data class for one row with an int key, many free strings and nullable flags and counts, and
 * references to one empresa and one layout_vds object. None of these values is checked here.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotdocumentos
    {
        public int tdo_id { get; set; }
        public Nullable<bool> tdo_MB { get; set; }
        public string tdo_cntcentro { get; set; }
        public Nullable<bool> tdo_cntclassificar { get; set; }
        public string tdo_cntcodigo { get; set; }
        public string tdo_codtd { get; set; }
        public string tdo_codvalidacaoserieAT { get; set; }
        public Nullable<bool> tdo_dadoscentro { get; set; }
        public string tdo_deleg { get; set; }
        public string tdo_descricao { get; set; }
        public string tdo_destino { get; set; }
        /// <summary>
        /// tdo_empid is a non-nullable int, so it reads as 0 when unset, while the empresa
        /// reference beside it may still be null.
        /// </summary>
        public int tdo_empid { get; set; }
        public Nullable<bool> tdo_impressaorapida { get; set; }
        /// <summary>
        /// Nullable short held beside the layout_vds reference, and either may be null.
        /// </summary>
        public Nullable<short> tdo_layout { get; set; }
        public string tdo_natureza { get; set; }
        /// <summary>
        /// Nullable short, so null must be handled apart from 0.
        /// </summary>
        public Nullable<short> tdo_ncopias { get; set; }
    
        public virtual empresa empresa { get; set; }
        public virtual layout_vds layout_vds { get; set; }
    }
}
