/*
 * Holds one result row of emp_-prefixed read/write auto-properties with no validation. emp_id is
 * the only non-nullable member; every other member is a string, a decimal?, a Guid? or a
 * DateTime?.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class spo_selectEmpresa_Result
    {
        public int emp_id { get; set; }
        public string emp_companyname { get; set; }
        public string emp_businessname { get; set; }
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
        public Nullable<decimal> emp_capital { get; set; }
        public string emp_headercomment { get; set; }
        public string emp_telephone { get; set; }
        public string emp_fax { get; set; }
        public string emp_email { get; set; }
        public string emp_website { get; set; }
        /// <summary>
        /// emp_latitude and emp_longitude are decimal?, not double, so passing them to APIs that
        /// take double needs an explicit cast. That cast throws InvalidOperationException when the
        /// value is null, so check HasValue first or supply a fallback with ??.
        /// </summary>
        public Nullable<decimal> emp_latitude { get; set; }
        public Nullable<decimal> emp_longitude { get; set; }
        public string emp_obs { get; set; }
        public string emp_tipoterceiro { get; set; }
        public Nullable<System.Guid> emp_entid { get; set; }
        public Nullable<System.Guid> emp_opmodified { get; set; }
        public Nullable<System.DateTime> emp_dtmodified { get; set; }
        public string emp_telephoneinfo { get; set; }
    }
}
