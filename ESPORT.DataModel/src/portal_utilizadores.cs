/*
 * Partial entity class exposing a single Guid column, ind_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class portal_utilizadores
    {
        public System.Guid ind_id { get; set; }
    }
}
