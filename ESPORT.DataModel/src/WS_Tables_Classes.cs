/*
 * Declares more partial, property-only classes with no behavior, validation or shared state. Each
 * value sits in its own auto-property, and Nullable wrappers mark which value types may be absent.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.DataModel
{
    public partial class sysdiagrams
    {
        public string name { get; set; }
        public int principal_id { get; set; }
        public int diagram_id { get; set; }
        public Nullable<int> version { get; set; }
        /// <summary>
        /// Assigning an array stores the reference, so later changes made through another reference
        /// to the same array are visible here. The property can also be null.
        /// </summary>
        public byte[] definition { get; set; }
    }

    public partial class tabela_spec_suspensoesTaxasExcluidas
    {
        /// <summary>
        /// taxid is a plain Guid and this class has no other member, so an instance can never hold
        /// a null here.
        /// </summary>
        public System.Guid taxid { get; set; }
    }

    public partial class tips
    {
        public int tip_id { get; set; }
        public string tip_aplicacao { get; set; }
        public string tip_versao { get; set; }
        public string tip_titulo { get; set; }
        public Nullable<System.DateTime> tip_data { get; set; }
        public string tip_resumo { get; set; }
        public string tip_link { get; set; }
        public Nullable<int> tip_totalpages { get; set; }
    }

    public partial class ulp
    {
        public System.Guid ulp_id { get; set; }
        public Nullable<System.Guid> ulp_taxid { get; set; }
        public Nullable<System.Guid> ulp_homid { get; set; }
        /// <summary>
        /// ulp_ordem, ulp_minutos and ulp_valor are short?, int? and decimal?, so each may be null
        /// independently of the others.
        /// </summary>
        public Nullable<short> ulp_ordem { get; set; }
        public Nullable<int> ulp_minutos { get; set; }
        public Nullable<decimal> ulp_valor { get; set; }
        public Nullable<System.Guid> ulp_opinsert { get; set; }
        public Nullable<System.DateTime> ulp_dtinsert { get; set; }
        public Nullable<System.Guid> ulp_opmodified { get; set; }
        public Nullable<System.DateTime> ulp_dtmodified { get; set; }
    }

    public partial class updates
    {
        /// <summary>
        /// upd_id is a string, so ordering follows character order: "10" sorts before "9".
        /// </summary>
        public string upd_id { get; set; }
        public Nullable<System.DateTime> upd_data { get; set; }
        public string upd_link { get; set; }
    }
}
