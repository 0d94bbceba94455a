/*
 * Holds one settings row: an int spo_id, several strings, a nullable int and a nullable DateTime.
 * None of the properties depends on another.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoconf
    {
        public int spo_id { get; set; }
        public string spo_CodPostalAdquirente { get; set; }
        /// <summary>
        /// spo_LocalidadeAdquirente is a nullable int, while the other properties ending in
        /// Adquirente are strings.
        /// </summary>
        public Nullable<int> spo_LocalidadeAdquirente { get; set; }
        public string spo_MoradaAdquirente { get; set; }
        public string spo_NifAdquirente { get; set; }
        public string spo_NomeAdquirente { get; set; }
        public string spo_desc { get; set; }
        public Nullable<System.DateTime> spo_dtmodified { get; set; }
        public string spo_selectSessoesPeriodo { get; set; }
        /// <summary>
        /// spo_valor holds text, so any numeric or date use requires the reader to parse it and
        /// handle failure.
        /// </summary>
        public string spo_valor { get; set; }
    }
}
