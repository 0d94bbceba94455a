namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohorarios_frequencias
    {
        /// <summary>
        /// Only the key is mapped, and an unassigned instance reads 0.
        /// </summary>
        public int horf_id { get; set; }
    }
}
