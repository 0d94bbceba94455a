/*
 * Records one Guid-keyed spoespera row: nullable ids of related rows, a required esp_posicao, a
 * nullable esp_ordem, status fields and a stored esp_taxpreco. It also has single references to
 * spocenproj, spodescontos, spohorarios_master and spotaxas.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoespera
    {
        public System.Guid esp_id { get; set; }
        public Nullable<System.Guid> esp_cprid { get; set; }
        public Nullable<int> esp_desid { get; set; }
        public Nullable<System.DateTime> esp_dtinsert { get; set; }
        public Nullable<System.DateTime> esp_dtmodified { get; set; }
        public Nullable<System.Guid> esp_homid { get; set; }
        /// <summary>
        /// esp_homidold is a second nullable Guid beside esp_homid; the two are independent
        /// properties.
        /// </summary>
        public Nullable<System.Guid> esp_homidold { get; set; }
        public Nullable<System.Guid> esp_indid { get; set; }
        public string esp_obs { get; set; }
        public Nullable<System.Guid> esp_opinsert { get; set; }
        public Nullable<System.Guid> esp_opmodified { get; set; }
        public Nullable<int> esp_ordem { get; set; }
        /// <summary>
        /// esp_posicao is a plain int, so an unset value reads 0, whereas esp_ordem reads null.
        /// Code that sorts by either must handle both cases.
        /// </summary>
        public int esp_posicao { get; set; }
        public Nullable<System.Guid> esp_prpid { get; set; }
        public Nullable<short> esp_situacao { get; set; }
        public Nullable<bool> esp_status { get; set; }
        public Nullable<System.Guid> esp_taxid { get; set; }
        /// <summary>
        /// Stored on the row itself, so changing the related spotaxas object afterwards does not
        /// alter this value.
        /// </summary>
        public Nullable<decimal> esp_taxpreco { get; set; }
        public string esp_tipo { get; set; }
    
        /// <summary>
        /// No constructor sets these references, so all four are null on a new instance.
        /// </summary>
        public virtual spocenproj spocenproj { get; set; }
        public virtual spodescontos spodescontos { get; set; }
        public virtual spohorarios_master spohorarios_master { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
