/*
 * Holds one question's text and explanation in one language, linked to the question by ptr_perid.
 */
using System;

namespace ESPORT.DataModel
{
    public class frmformularios_perguntas_traducoes
    {
        public int ptr_id { get; set; }

        public int ptr_perid { get; set; }

        /// <summary>
        /// Matched against LanguageTypes member names with exact, case-sensitive equality, so a
        /// code spelled any other way is never picked up by the question's dictionaries.
        /// </summary>
        public string ptr_paisid { get; set; }

        public string ptr_pergunta { get; set; }

        public string ptr_explicacao { get; set; }

        public Nullable<Guid> ptr_opinsert { get; set; }

        public Nullable<DateTime> ptr_dtinsert { get; set; }

        public Nullable<Guid> ptr_opmodified { get; set; }

        public Nullable<DateTime> ptr_dtmodified { get; set; }

        public virtual spoindividuos spoindividuos { get; set; }

        public virtual spoindividuos spoindividuos1 { get; set; }

        public virtual spopaises spopaises { get; set; }

        public virtual frmformularios_perguntas frmformularios_perguntas { get; set; }
    }
}
