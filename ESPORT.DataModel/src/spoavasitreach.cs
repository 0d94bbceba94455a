/*
 * Part of the partial class spoavasitreach, holding only the int ava9_id, which reads zero until
 * it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavasitreach
    {
        public int ava9_id { get; set; }
    }
}
