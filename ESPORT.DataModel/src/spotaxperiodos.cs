/*
 * Entity type describing a period with an int key, a type string, optional start and end dates, a
 * year-month string and a decimal factor. It keeps a collection of related spoSDDPeriodos.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;

    public partial class spotaxperiodos
    {
        /// <summary>
        /// The collection starts empty so that a new period can take related spoSDDPeriodos objects
        /// right away.
        /// </summary>
        public spotaxperiodos()
        {
            this.spoSDDPeriodos = new HashSet<spoSDDPeriodos>();
        }

        public int tpe_id { get; set; }
        public string tpe_tipo { get; set; }
        public Nullable<System.DateTime> tpe_inicio { get; set; }
        public Nullable<System.DateTime> tpe_termino { get; set; }
        public string tpe_anomes { get; set; }
        /// <summary>
        /// Nullable, so code that reads the factor must handle a missing value.
        /// </summary>
        public Nullable<decimal> tpe_fator { get; set; }
        public Nullable<System.Guid> tpe_opinsert { get; set; }
        public Nullable<System.DateTime> tpe_dtinsert { get; set; }
        public Nullable<System.Guid> tpe_opmodified { get; set; }
        public Nullable<System.DateTime> tpe_dtmodified { get; set; }

        public virtual ICollection<spoSDDPeriodos> spoSDDPeriodos { get; set; }
    }
}
