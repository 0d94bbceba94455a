/*
 * Holds one row of extra values tied to a spoinscricoes as plain settable properties and two
 * navigation references, with no logic, so callers set both the scalar values and the references
 * themselves.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoinsadicionais
    {
        /// <summary>
        /// ina_id and ina_insid are non-nullable Guids, so they always carry a value, while every
        /// other member here may be null to mean absent.
        /// </summary>
        public System.Guid ina_id { get; set; }
        public System.Guid ina_insid { get; set; }
        public Nullable<short> ina_tiporep { get; set; }
        public Nullable<System.Guid> ina_responsavel { get; set; }
        public string ina_nome { get; set; }
        public string ina_morada { get; set; }
        public string ina_codpostal { get; set; }
        public Nullable<bool> ina_experimentacao { get; set; }
        public string ina_opcao { get; set; }
        public Nullable<decimal> ina_tercminhoras { get; set; }
        public Nullable<decimal> ina_tercvaladicional { get; set; }
        public Nullable<System.Guid> ina_opinsert { get; set; }
        public Nullable<System.DateTime> ina_dtinsert { get; set; }
        public Nullable<System.Guid> ina_opmodified { get; set; }
        public Nullable<System.DateTime> ina_dtmodified { get; set; }
        public Nullable<decimal> ina_tervalminimo { get; set; }
        public Nullable<decimal> ina_tervalmaximo { get; set; }
    
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
    }
}
