/*
 * Entity for a company row holding identity, address, tax registration, contact, family discount,
 * logo, SAF-T and AT series settings, plus insert and modify audit columns. Entity Framework fills
 * the scalar properties from the database. Navigation properties link the company to a parent
 * company and its children, to six discount rows, an entity, individuals and users. Eleven reverse
 * collections hold the rows that reference this company. The constructor sets every collection to
 * an empty HashSet, so children can be added before the company is saved.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class empresa
    {
        /// <summary>
        /// Every collection starts empty so the company graph can be built in memory before saving.
        /// </summary>
        public empresa()
        {
            // empresa1 holds the companies whose emp_mae points at this one. Each child added here
            // should have its empresa2 set to this company as well, because both describe the same
            // link.
            this.empresa1 = new HashSet<empresa>();
            this.spocentros = new HashSet<spocentros>();
            this.spofacturacaoprestadores_controlodetalhe = new HashSet<spofacturacaoprestadores_controlodetalhe>();
            this.spofacturacaoprestadores_justificacao = new HashSet<spofacturacaoprestadores_justificacao>();
            this.spofacturacaoprestadores_rendascfg = new HashSet<spofacturacaoprestadores_rendascfg>();
            this.spohonorarioslotacaoaulas = new HashSet<spohonorarioslotacaoaulas>();
            // spoindusers1 holds the users that reference this company. It is a separate end from
            // the single spoindusers navigation, and the suffix only tells the two apart.
            this.spoindusers1 = new HashSet<spoindusers>();
            this.spoPagServEmissoesJustificacoes = new HashSet<spoPagServEmissoesJustificacoes>();
            this.spoSDDEmissoesJustificacoes = new HashSet<spoSDDEmissoesJustificacoes>();
            this.spotdocumentos = new HashSet<spotdocumentos>();
            this.spoterceiros_comissoes = new HashSet<spoterceiros_comissoes>();
        }
    
        /// <summary>
        /// int key of the company, matched by the foreign keys of the rows held in the collections
        /// below.
        /// </summary>
        public int emp_id { get; set; }
        public string emp_companyname { get; set; }
        public string emp_businessname { get; set; }
        /// <summary>
        /// Tax registration country and number are separate strings, and this class applies no
        /// format or length rule to either.
        /// </summary>
        public string emp_taxregistrationcountry { get; set; }
        public string emp_taxregistrationnumber { get; set; }
        public string emp_buildingnumber { get; set; }
        public string emp_streetname { get; set; }
        public string emp_addressdetail { get; set; }
        public string emp_city { get; set; }
        public string emp_postalcode { get; set; }
        public string emp_region { get; set; }
        public string emp_country { get; set; }
        public string emp_currencycode { get; set; }
        public string emp_productcompanytaxid { get; set; }
        public string emp_softwarecertificatenumber { get; set; }
        public string emp_productid { get; set; }
        public string emp_productversion { get; set; }
        public string emp_conservatorycity { get; set; }
        public string emp_conservatorynumber { get; set; }
        /// <summary>
        /// Nullable decimal, so an unrecorded capital stays null and is kept apart from a capital
        /// of zero.
        /// </summary>
        public Nullable<decimal> emp_capital { get; set; }
        public string emp_headercomment { get; set; }
        public string emp_telephone { get; set; }
        public string emp_fax { get; set; }
        public string emp_email { get; set; }
        public string emp_website { get; set; }
        /// <summary>
        /// Coordinates are nullable decimals, so a missing position is null rather than 0, which is
        /// itself a valid latitude or longitude.
        /// </summary>
        public Nullable<decimal> emp_latitude { get; set; }
        public Nullable<decimal> emp_longitude { get; set; }
        public Nullable<bool> emp_descfam { get; set; }
        /// <summary>
        /// The discount fields come in pairs by step 0 to 4 and "mais de 4", each with its own
        /// percentage, and emp_descfam turns the set on or off.
        /// </summary>
        public Nullable<int> emp_descfam0 { get; set; }
        /// <summary>
        /// An id and its percentage are nullable separately. A step can have a percentage but no
        /// linked discount row, so code reading a step has to check both values.
        /// </summary>
        public Nullable<decimal> emp_percfam0 { get; set; }
        public Nullable<int> emp_descfam1 { get; set; }
        public Nullable<decimal> emp_percfam1 { get; set; }
        public Nullable<int> emp_descfam2 { get; set; }
        public Nullable<decimal> emp_percfam2 { get; set; }
        public Nullable<int> emp_descfam3 { get; set; }
        public Nullable<decimal> emp_percfam3 { get; set; }
        public Nullable<int> emp_descfam4 { get; set; }
        public Nullable<decimal> emp_percfam4 { get; set; }
        public Nullable<int> emp_descfammaisde4 { get; set; }
        public Nullable<decimal> emp_percfammaisde4 { get; set; }
        public string emp_tipoterceiro { get; set; }
        public Nullable<System.Guid> emp_entid { get; set; }
        public string emp_contacnt { get; set; }
        public string emp_obs { get; set; }
        /// <summary>
        /// Nullable block flag, so null, false and true are three states that callers have to tell
        /// apart.
        /// </summary>
        public Nullable<bool> emp_bloqueado { get; set; }
        public Nullable<int> emp_proprietarioID { get; set; }
        /// <summary>
        /// The DPO link has its own operator and date columns, separate from emp_opmodified and
        /// emp_dtmodified. A change to it can therefore be dated apart from other edits to the row.
        /// </summary>
        public Nullable<System.Guid> emp_DPO { get; set; }
        public Nullable<System.Guid> emp_DPOopmodified { get; set; }
        public Nullable<System.DateTime> emp_DPOdtmodified { get; set; }
        /// <summary>
        /// emp_mae links to a parent company; empresa2 is that parent and empresa1 its children.
        /// </summary>
        public Nullable<int> emp_mae { get; set; }
        /// <summary>
        /// Logos are stored as raw byte arrays and loaded with the row, which makes each read
        /// heavier.
        /// </summary>
        public byte[] emp_logo { get; set; }
        public byte[] emp_logoportal { get; set; }
        /// <summary>
        /// Short submission mode, paired with the date of the last submission in
        /// emp_ultimasubmissaosaft. This class gives no meaning to its values.
        /// </summary>
        public Nullable<short> emp_submissaosaft { get; set; }
        public Nullable<System.DateTime> emp_ultimasubmissaosaft { get; set; }
        public string emp_usernameSAFT { get; set; }
        public string emp_passwordSAFT { get; set; }
        public Nullable<System.Guid> emp_opinsert { get; set; }
        public Nullable<System.DateTime> emp_dtinsert { get; set; }
        public Nullable<System.Guid> emp_opmodified { get; set; }
        public Nullable<System.DateTime> emp_dtmodified { get; set; }
        /// <summary>
        /// A third logo byte array, loaded with the row like the other two.
        /// </summary>
        public byte[] emp_logoapp { get; set; }
        public string emp_usernameATSeries { get; set; }
        public string emp_passwordATSeries { get; set; }
        public string emp_telephoneinfo { get; set; }
    
        public virtual ICollection<empresa> empresa1 { get; set; }
        public virtual empresa empresa2 { get; set; }
        /// <summary>
        /// Six discount navigations map to the six emp_descfam ids, step 0 to 4 and "mais de 4".
        /// </summary>
        public virtual spodescontos spodescontos { get; set; }
        public virtual spodescontos spodescontos1 { get; set; }
        public virtual spodescontos spodescontos2 { get; set; }
        public virtual spodescontos spodescontos3 { get; set; }
        public virtual spodescontos spodescontos4 { get; set; }
        public virtual spodescontos spodescontos5 { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        /// <summary>
        /// Two navigations to spoindividuos, one per foreign key to that table. Which key each one
        /// follows is fixed in the EDMX mapping, not by the suffix.
        /// </summary>
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual ICollection<spocentros> spocentros { get; set; }
        public virtual ICollection<spofacturacaoprestadores_controlodetalhe> spofacturacaoprestadores_controlodetalhe { get; set; }
        public virtual ICollection<spofacturacaoprestadores_justificacao> spofacturacaoprestadores_justificacao { get; set; }
        public virtual ICollection<spofacturacaoprestadores_rendascfg> spofacturacaoprestadores_rendascfg { get; set; }
        public virtual ICollection<spohonorarioslotacaoaulas> spohonorarioslotacaoaulas { get; set; }
        public virtual ICollection<spoindusers> spoindusers1 { get; set; }
        public virtual ICollection<spoPagServEmissoesJustificacoes> spoPagServEmissoesJustificacoes { get; set; }
        public virtual ICollection<spoSDDEmissoesJustificacoes> spoSDDEmissoesJustificacoes { get; set; }
        public virtual ICollection<spotdocumentos> spotdocumentos { get; set; }
        public virtual ICollection<spoterceiros_comissoes> spoterceiros_comissoes { get; set; }
    }
}
