namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoconfgrp
    {
        public int con3_id { get; set; }
    }
}
