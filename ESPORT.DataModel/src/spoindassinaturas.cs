/*
 * Holds a single integer key property, ind2_id, and nothing else.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoindassinaturas
    {
        public int ind2_id { get; set; }
    }
}
