/*
 * Holds the value of one spopandemia row for one spocentros row, joined through the non-nullable
 * pce_panid and the string pce_cenid, and lists the spopandemiadispositivos rows that refer to it.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spopandemiacentros
    {
        public spopandemiacentros()
        {
            this.spopandemiadispositivos = new HashSet<spopandemiadispositivos>();
        }
    
        public int pce_id { get; set; }
        /// <summary>
        /// pce_panid is a plain int, so an unset value reads as 0 instead of null.
        /// </summary>
        public int pce_panid { get; set; }
        public string pce_cenid { get; set; }
        public string pce_valor { get; set; }
        public string pce_descricao { get; set; }
        public Nullable<System.DateTime> pce_dtinsert { get; set; }
        public Nullable<System.Guid> pce_opmodified { get; set; }
        public Nullable<System.DateTime> pce_dtmodified { get; set; }
    
        public virtual spocentros spocentros { get; set; }
        public virtual spopandemia spopandemia { get; set; }
        public virtual ICollection<spopandemiadispositivos> spopandemiadispositivos { get; set; }
    }
}
