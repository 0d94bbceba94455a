/*
 * Describes one country row keyed by its ISO 3166-1 codes, with a description, default and status
 * flags, audit stamps and two spoindusers references. The entity and individual classes and many
 * translation classes point to it, and it lists each of them in a collection of its own.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spopaises
    {
        /// <summary>
        /// Eleven collections are created empty here, one per related class, so a new country can
        /// gather related rows before it is saved.
        /// </summary>
        public spopaises()
        {
            this.spoentidades = new HashSet<spoentidades>();
            this.spoindividuos = new HashSet<spoindividuos>();
            this.portalbilpacotes_traducoes = new HashSet<portalbilpacotes_traducoes>();
            this.portalseccoessa_traducoes = new HashSet<portalseccoessa_traducoes>();
            this.portalseccoes_traducoes = new HashSet<portalseccoes_traducoes>();
            this.portalpacotes_traducoes = new HashSet<portalpacotes_traducoes>();
            this.frmformularios_perguntas_repostaspossiveis_traducoes = new HashSet<frmformularios_perguntas_repostaspossiveis_traducoes>();
            this.frmformularios_perguntas_traducoes = new HashSet<frmformularios_perguntas_traducoes>();
            this.sponoticias_traducoes = new HashSet<sponoticias_traducoes>();
            this.spoconcentimentotraducoes = new HashSet<spoconcentimentotraducoes>();
            this.portalseccoesapp_traducoes = new HashSet<portalseccoesapp_traducoes>();
        }
    
        /// <summary>
        /// ISO 3166-1 alpha-2 codes have two letters and alpha-3 codes three, but these are plain
        /// strings with no length check.
        /// </summary>
        public string pai_ISO31661_alpha_2 { get; set; }
        public string pai_ISO31661_alpha_3 { get; set; }
        /// <summary>
        /// The numeric code is held as an int?, so its leading zeros are lost: a code written 040
        /// is stored and read back as 40, and callers must pad it to three digits to show it in
        /// that form.
        /// </summary>
        public Nullable<int> pai_ISO31661_Numeric { get; set; }
        public string pai_TLD { get; set; }
        public string pai_descricao { get; set; }
        /// <summary>
        /// pai_default is a bool? stored per row; nothing here stops several rows from all being
        /// true.
        /// </summary>
        public Nullable<bool> pai_default { get; set; }
        public Nullable<bool> pai_status { get; set; }
        public Nullable<System.Guid> pai_opinsert { get; set; }
        public Nullable<System.DateTime> pai_dtinsert { get; set; }
        public Nullable<System.Guid> pai_opmodified { get; set; }
        public Nullable<System.DateTime> pai_dtmodified { get; set; }
    
        public virtual ICollection<spoentidades> spoentidades { get; set; }
        public virtual ICollection<spoindividuos> spoindividuos { get; set; }
        public virtual ICollection<portalbilpacotes_traducoes> portalbilpacotes_traducoes { get; set; }
        public virtual ICollection<portalseccoessa_traducoes> portalseccoessa_traducoes { get; set; }
        public virtual ICollection<portalseccoes_traducoes> portalseccoes_traducoes { get; set; }
        public virtual ICollection<portalpacotes_traducoes> portalpacotes_traducoes { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<frmformularios_perguntas_repostaspossiveis_traducoes> frmformularios_perguntas_repostaspossiveis_traducoes { get; set; }
        public virtual ICollection<frmformularios_perguntas_traducoes> frmformularios_perguntas_traducoes { get; set; }
        public virtual ICollection<sponoticias_traducoes> sponoticias_traducoes { get; set; }
        public virtual ICollection<spoconcentimentotraducoes> spoconcentimentotraducoes { get; set; }
        public virtual ICollection<portalseccoesapp_traducoes> portalseccoesapp_traducoes { get; set; }
    }
}
