/*
 * Holds only an integer key, faq_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spofaq
    {
        public int faq_id { get; set; }
    }
}
