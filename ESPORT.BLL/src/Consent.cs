/*
 * Extends the consent entity with a list of translations, empty on construction, and an unmapped
 * Checked flag.
 */
using ESPORT.DataModel;
using ESPORT.Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace ESPORT.BLL
{
    public class Consent : spoconsentimento
    {
        public Consent()
        {
            ConsentsTranslations = new List<spoconcentimentotraducoes>();
        }

        public virtual IList<spoconcentimentotraducoes> ConsentsTranslations { get; set; }


        /// <summary>
        /// NotMapped stops Entity Framework from expecting a column for this flag.
        /// </summary>
        [NotMapped]
        public bool Checked { get; set; }
    }
}
