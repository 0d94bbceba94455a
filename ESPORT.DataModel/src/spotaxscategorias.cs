/*
 * Data class for one row with an int key, a nullable Guid and two nullable DateTimes, linked to
 * one spotaxas object.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotaxscategorias
    {
        public int cat_id { get; set; }
        public Nullable<System.Guid> cat_taxid { get; set; }
        /// <summary>
        /// Both dates are nullable, and this class does not check that cat_dataini comes before
        /// cat_datafim.
        /// </summary>
        public Nullable<System.DateTime> cat_dataini { get; set; }
        public Nullable<System.DateTime> cat_datafim { get; set; }
    
        public virtual spotaxas spotaxas { get; set; }
    }
}
