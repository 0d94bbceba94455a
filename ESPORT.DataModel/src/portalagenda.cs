/*
 * Holds one portalagenda entry: an int id, a bool? status, several strings, start and end dates,
 * insert and modify stamps, and two spoindusers references that are independent of each other.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalagenda
    {
        public int agd_id { get; set; }
        public Nullable<bool> agd_status { get; set; }
        public string agd_assunto { get; set; }
        /// <summary>
        /// agd_inicio and agd_termino are separate DateTime? values; either may be null and no
        /// check here keeps the end after the start.
        /// </summary>
        public Nullable<System.DateTime> agd_inicio { get; set; }
        public Nullable<System.DateTime> agd_termino { get; set; }
        public string agd_organizacao { get; set; }
        public string agd_locmorada1 { get; set; }
        public string agd_loccodpostal { get; set; }
        public string agd_obs { get; set; }
        public Nullable<System.Guid> agd_opinsert { get; set; }
        public Nullable<System.DateTime> agd_dtinsert { get; set; }
        public Nullable<System.Guid> agd_opmodified { get; set; }
        public Nullable<System.DateTime> agd_dtmodified { get; set; }
    
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
