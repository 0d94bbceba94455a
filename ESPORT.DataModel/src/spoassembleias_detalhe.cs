/*
 * Row of an assembly detail table, tied by a nullable int to spoassembleias_master. It holds a
 * member group and a representative group, a flag for whether the member is represented, a status
 * flag and audit fields. Each group has its own spoindividuos and spotaxas navigations.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoassembleias_detalhe
    {
        public int asd_id { get; set; }
        public Nullable<int> asd_assid { get; set; }
        public Nullable<System.Guid> asd_indidsocio { get; set; }
        public string asd_nsocio { get; set; }
        public Nullable<int> asd_votossocio { get; set; }
        public Nullable<System.Guid> asd_taxidsocio { get; set; }
        /// <summary>
        /// This is nullable, so code must treat null apart from false.
        /// </summary>
        public Nullable<bool> asd_representado { get; set; }
        /// <summary>
        /// The representative fields mirror the member fields: an individual Guid, number text,
        /// vote count and tax Guid.
        /// </summary>
        public Nullable<System.Guid> asd_indidrepresentante { get; set; }
        public string asd_nsociorepresentante { get; set; }
        public Nullable<int> asd_votosrepresentante { get; set; }
        public Nullable<System.Guid> asd_taxidrepresentante { get; set; }
        public Nullable<bool> asd_status { get; set; }
        public Nullable<System.Guid> asd_opinsert { get; set; }
        public Nullable<System.DateTime> asd_dtinsert { get; set; }
        public Nullable<System.Guid> asd_opmodified { get; set; }
        public Nullable<System.DateTime> asd_dtmodified { get; set; }

        public virtual spoassembleias_master spoassembleias_master { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual spotaxas spotaxas { get; set; }
        public virtual spotaxas spotaxas1 { get; set; }
    }
}
