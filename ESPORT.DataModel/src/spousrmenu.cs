/*
 * Data class with an int key, a modify DateTime, two nullable Guids and two strings, plus one
 * reference to a spomenu object.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spousrmenu
    {
        public int ume_id { get; set; }
        public Nullable<System.DateTime> ume_dtmodified { get; set; }
        public Nullable<System.Guid> ume_inuindid { get; set; }
        /// <summary>
        /// ume_menid is a string held beside the spomenu reference, and either may be null.
        /// </summary>
        public string ume_menid { get; set; }
        public Nullable<System.Guid> ume_opmodified { get; set; }
        public string ume_permis { get; set; }
    
        public virtual spomenu spomenu { get; set; }
    }
}
