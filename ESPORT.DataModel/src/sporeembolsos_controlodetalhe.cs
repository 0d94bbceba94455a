/*
 * Data class with one int field, reec2_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporeembolsos_controlodetalhe
    {
        public int reec2_id { get; set; }
    }
}
