namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocenproj_temp
    {
        /// <summary>
        /// Int key, unlike the Guid key of spocenproj.
        /// </summary>
        public int cent_id { get; set; }
    }
}
