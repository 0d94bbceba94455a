/*
 * Holds one row keyed by pac_id, with many content strings, nullable order and size shorts, a
 * nullable date range and many flags, some plain bool and some nullable. It links to one-to-many
 * sets of portalcarrinhocompras, images, taxas, traducoes, spoinscricoes and spovouchers_details
 * rows. It also links to a single spoprojectos, sposegmentos, frmformularios_master and two
 * spoindusers objects. It refers to itself through two separate groups of portalpacotes
 * properties.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class portalpacotes
    {
        /// <summary>
        /// Creates every collection navigation as an empty HashSet, both self-referencing ones
        /// included, so code that adds related rows to a new object never meets null.
        /// </summary>
        public portalpacotes()
        {
            this.portalcarrinhocompras = new HashSet<portalcarrinhocompras>();
            this.portalpacotes_images = new HashSet<portalpacotes_images>();
            this.portalpacotes1 = new HashSet<portalpacotes>();
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.portalpacotes_taxas = new HashSet<portalpacotes_taxas>();
            this.portalpacotes_traducoes = new HashSet<portalpacotes_traducoes>();
            this.spovouchers_details = new HashSet<spovouchers_details>();
            this.portalpacotes11 = new HashSet<portalpacotes>();
        }
    
        public int pac_id { get; set; }
        public bool pac_status { get; set; }
        public Nullable<int> pac_familiapacid { get; set; }
        public string pac_titulo { get; set; }
        public string pac_subtitulo { get; set; }
        public string pac_texto { get; set; }
        public string pac_rodape { get; set; }
        public string pac_imagesStyle { get; set; }
        public Nullable<int> pac_ordem { get; set; }
        public Nullable<short> pac_tamanhoportal { get; set; }
        public Nullable<short> pac_tamanhosa { get; set; }
        public string pac_mobile { get; set; }
        public string pac_popup { get; set; }
        public string pac_filtro { get; set; }
        public Nullable<int> pac_segid { get; set; }
        public Nullable<System.Guid> pac_proid { get; set; }
        public Nullable<bool> pac_club { get; set; }
        public Nullable<bool> pac_regiao { get; set; }
        public Nullable<bool> pac_nacional { get; set; }
        public Nullable<System.DateTime> pac_inicio { get; set; }
        public Nullable<System.DateTime> pac_termino { get; set; }
        public Nullable<bool> pac_favorito { get; set; }
        public Nullable<bool> pac_timerescolhaplano { get; set; }
        public Nullable<bool> pac_exclusivocarrinho { get; set; }
        public string pac_grupo { get; set; }
        /// <summary>
        /// Plain bool, unlike the nullable flags around it, so it always reads true or false, and a
        /// new object starts false.
        /// </summary>
        public bool pac_tempolimite { get; set; }
        /// <summary>
        /// Nullable int counts: null is a different value from zero, so code that reads them must
        /// decide what a missing value means.
        /// </summary>
        public Nullable<int> pac_validadeMBdias { get; set; }
        public Nullable<int> pac_validadeMBhorasantes { get; set; }
        public string pac_promocode { get; set; }
        public bool pac_trymefree { get; set; }
        public bool pac_acompanhante { get; set; }
        public string pac_textovalorrecorrente { get; set; }
        public bool pac_inputdatainscricao { get; set; }
        public Nullable<short> pac_mudancanivel { get; set; }
        public Nullable<short> pac_nivelsla { get; set; }
        public string pac_grupodetransferencia { get; set; }
        public Nullable<bool> pac_contrololotacao { get; set; }
        public Nullable<int> pac_frmid { get; set; }
        /// <summary>
        /// pac_opinsert and pac_opmodified are non-nullable Guids, so a new object holds Guid.Empty
        /// until they are set, while their dt partners are nullable.
        /// </summary>
        public System.Guid pac_opinsert { get; set; }
        public Nullable<System.DateTime> pac_dtinsert { get; set; }
        public System.Guid pac_opmodified { get; set; }
        public Nullable<System.DateTime> pac_dtmodified { get; set; }
        public string pac_codigoAvaliacao { get; set; }
        public string pac_projetos { get; set; }
        public Nullable<bool> pac_publicado { get; set; }
        public Nullable<int> pac_copiadode { get; set; }
        public Nullable<bool> pac_formobrigatorio { get; set; }
    
        public virtual ICollection<portalcarrinhocompras> portalcarrinhocompras { get; set; }
        public virtual ICollection<portalpacotes_images> portalpacotes_images { get; set; }
        /// <summary>
        /// First of two collections of portalpacotes. Together with portalpacotes11 and the single
        /// references portalpacotes2 and portalpacotes3, the class refers to itself in two separate
        /// ways, told apart only by the numeric suffixes.
        /// </summary>
        public virtual ICollection<portalpacotes> portalpacotes1 { get; set; }
        public virtual portalpacotes portalpacotes2 { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        /// <summary>
        /// Two references of the same type spoindusers. Nothing here says which Guid field each one
        /// follows, so take care when changing either.
        /// </summary>
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
        public virtual sposegmentos sposegmentos { get; set; }
        public virtual ICollection<portalpacotes_taxas> portalpacotes_taxas { get; set; }
        public virtual ICollection<portalpacotes_traducoes> portalpacotes_traducoes { get; set; }
        public virtual frmformularios_master frmformularios_master { get; set; }
        public virtual ICollection<spovouchers_details> spovouchers_details { get; set; }
        public virtual ICollection<portalpacotes> portalpacotes11 { get; set; }
        public virtual portalpacotes portalpacotes3 { get; set; }
    }
}
