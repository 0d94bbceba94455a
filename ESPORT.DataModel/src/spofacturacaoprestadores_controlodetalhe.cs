/*
 * Holds an integer key and an empresa reference, which is null until assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spofacturacaoprestadores_controlodetalhe
    {
        public int facc2_id { get; set; }
    
        public virtual empresa empresa { get; set; }
    }
}
