/*
 * Data class with one int field, revc2_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporeversoes_controlodetalhe
    {
        public int revc2_id { get; set; }
    }
}
