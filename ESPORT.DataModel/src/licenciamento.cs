/*
 * Describes one product entry: its name, logo, link, licence text and date, server and database
 * names, a company id, a document share and local path, and the spomenu entries tied to it.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class licenciamento
    {
        public licenciamento()
        {
            this.spomenu = new HashSet<spomenu>();
        }

        public int lic_id { get; set; }
        public string lic_nomeproduto { get; set; }
        public string lic_logo { get; set; }
        /// <summary>
        /// lic_status and lic_licenciado are nullable, so null is a third state apart from false
        /// that any reader must handle.
        /// </summary>
        public Nullable<bool> lic_status { get; set; }
        public string lic_link { get; set; }
        public Nullable<bool> lic_licenciado { get; set; }
        public string lic_licenca { get; set; }
        public Nullable<System.DateTime> lic_datalic { get; set; }
        public string lic_server { get; set; }
        public string lic_database { get; set; }
        public Nullable<int> lic_idemp { get; set; }
        public string lic_esportdocs_share { get; set; }
        public string lic_esportdocs_localpath { get; set; }
        public Nullable<System.Guid> lic_opinsert { get; set; }
        public Nullable<System.DateTime> lic_dtinsert { get; set; }
        public Nullable<System.Guid> lic_opmodified { get; set; }
        public Nullable<System.DateTime> lic_dtmodified { get; set; }

        public virtual ICollection<spomenu> spomenu { get; set; }
    }
}
