/*
 * Holds one row keyed by dn_id, made of two parallel groups of address and contact strings, the
 * second marked by the trab prefix, and each group has its own cp4 and cp3 strings. It links to
 * one spoindusers object and to a set of portaldirnacareasint rows. Those rows join it to
 * portalareasinteresse.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class portaldirectorionacional
    {
        /// <summary>
        /// Creates the join collection empty, so rows can be added before any are loaded.
        /// </summary>
        public portaldirectorionacional()
        {
            this.portaldirnacareasint = new HashSet<portaldirnacareasint>();
        }
    
        public int dn_id { get; set; }
        public bool dn_status { get; set; }
        public string dn_nome { get; set; }
        public string dn_morada { get; set; }
        public string dn_cp4 { get; set; }
        public string dn_cp3 { get; set; }
        public string dn_localidade { get; set; }
        public string dn_telefone { get; set; }
        public string dn_profissao { get; set; }
        public string dn_trablocal { get; set; }
        public string dn_trabmorada { get; set; }
        public string dn_trabcp4 { get; set; }
        public string dn_trabcp3 { get; set; }
        public string dn_trablocalidade { get; set; }
        public string dn_trabtelefone { get; set; }
        public string dn_trabfax { get; set; }
        public string dn_email { get; set; }
        public string dn_genero { get; set; }
        /// <summary>
        /// Nullable, so a missing date reads as null rather than DateTime.MinValue.
        /// </summary>
        public Nullable<System.DateTime> dn_datanasc { get; set; }
        public string dn_estcivil { get; set; }
        public string dn_pais { get; set; }
        public string dn_nif { get; set; }
        public Nullable<System.Guid> dn_opmodified { get; set; }
        public Nullable<System.DateTime> dn_dtmodified { get; set; }
    
        public virtual spoindusers spoindusers { get; set; }
        public virtual ICollection<portaldirnacareasint> portaldirnacareasint { get; set; }
    }
}
