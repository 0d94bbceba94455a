/*
 * Holds a Guid-keyed page row with nullable dates, a nullable int frp_frmid, a name and a nullable
 * short frp_npagina.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoformularios_paginas
    {
        public System.Guid frp_id { get; set; }
        public Nullable<System.DateTime> frp_dtinsert { get; set; }
        public Nullable<System.DateTime> frp_dtmodified { get; set; }
        public Nullable<int> frp_frmid { get; set; }
        public string frp_nomepagina { get; set; }
        /// <summary>
        /// A nullable short, unlike the nullable Guid frd_npagina on spoformularios_detalhe.
        /// </summary>
        public Nullable<short> frp_npagina { get; set; }
    }
}
