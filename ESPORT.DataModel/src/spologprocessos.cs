/*
 * Plain record of one spologprocessos entry: an int key, two text fields and an optional date.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spologprocessos
    {
        public int log_id { get; set; }
        public string log_processo { get; set; }
        public string log_texto { get; set; }
        public Nullable<System.DateTime> log_data { get; set; }
    }
}
