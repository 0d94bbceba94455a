/*
 * Data class with one int field, tem_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotempGraphXML
    {
        public int tem_id { get; set; }
    }
}
