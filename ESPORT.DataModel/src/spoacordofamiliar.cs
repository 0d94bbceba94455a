/*
 * Links two individuals, held as the nullable Guids afa_indid_cabcasal and afa_indid_familiar,
 * through a nullable int afa_gparid. The record also holds a status flag, a start and end date,
 * and audit fields, with navigations to two spoindividuos, one spoparentescos and two spoindusers.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoacordofamiliar
    {
        /// <summary>
        /// The record has two identifiers: the Guid afa_id and the int afa_identity.
        /// </summary>
        public System.Guid afa_id { get; set; }
        public int afa_identity { get; set; }
        public Nullable<System.Guid> afa_indid_cabcasal { get; set; }
        public Nullable<int> afa_gparid { get; set; }
        public Nullable<System.Guid> afa_indid_familiar { get; set; }
        /// <summary>
        /// Status, start and end are all nullable, so any of them may be missing.
        /// </summary>
        public Nullable<bool> afa_status { get; set; }
        public Nullable<System.DateTime> afa_inicio { get; set; }
        public Nullable<System.DateTime> afa_termino { get; set; }
        public Nullable<System.Guid> afa_opinsert { get; set; }
        public Nullable<System.DateTime> afa_dtinsert { get; set; }
        public Nullable<System.Guid> afa_opmodified { get; set; }
        public Nullable<System.DateTime> afa_dtmodified { get; set; }

        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual spoparentescos spoparentescos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
