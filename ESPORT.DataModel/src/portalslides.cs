/*
 * Holds one row keyed by sli_id with a plain bool status, a nullable order, and title and
 * description strings. It stores image bytes with a file name and MIME type, and has a nullable
 * start date and end date. It also has nullable Guid and DateTime insert and modify pairs, linked
 * to two spoindusers objects.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalslides
    {
        public int sli_id { get; set; }
        public bool sli_status { get; set; }
        public Nullable<int> sli_order { get; set; }
        public string sli_title { get; set; }
        public string sli_description { get; set; }
        public byte[] sli_slideimage { get; set; }
        public string sli_fileName { get; set; }
        public string sli_mimetype { get; set; }
        public Nullable<System.DateTime> sli_startdate { get; set; }
        public Nullable<System.DateTime> sli_enddate { get; set; }
        public Nullable<System.Guid> sli_opinserted { get; set; }
        public Nullable<System.DateTime> sli_dtinserted { get; set; }
        public Nullable<System.Guid> sli_opmodified { get; set; }
        public Nullable<System.DateTime> sli_dtmodified { get; set; }
    
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
