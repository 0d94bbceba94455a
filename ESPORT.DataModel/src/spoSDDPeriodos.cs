/*
 * Holds one row of period data: a date, a periodicity code, inclusion flags, a processing phase
 * and window, a record count and amount, a centres string and insert/modify audit stamps. It also
 * navigates to two user records, a tax-period record and a set of emissions. The constructor only
 * fills the emissions collection, so every single reference starts null and every nullable value
 * starts empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoSDDPeriodos
    {
        /// <summary>
        /// Starts spoSDDEmissoes as an empty HashSet so items can be added at once; duplicates are
        /// judged by the element type's Equals and GetHashCode.
        /// </summary>
        public spoSDDPeriodos()
        {
            this.spoSDDEmissoes = new HashSet<spoSDDEmissoes>();
        }
    
        public int sdp_id { get; set; }
        /// <summary>
        /// sdp_data and sdp_datadividas are not nullable, so an unset instance carries the DateTime
        /// default rather than null.
        /// </summary>
        public System.DateTime sdp_data { get; set; }
        public Nullable<int> sdp_tpeid { get; set; }
        public string sdp_periodicidade { get; set; }
        public Nullable<bool> sdp_incluirFRST { get; set; }
        public Nullable<bool> sdp_incluirRCUR { get; set; }
        public System.DateTime sdp_datadividas { get; set; }
        public Nullable<int> sdp_diasproc { get; set; }
        public Nullable<short> sdp_fase { get; set; }
        public Nullable<bool> sdp_incluirentidades { get; set; }
        public Nullable<bool> sdp_concluido { get; set; }
        public Nullable<int> sdp_nregistos { get; set; }
        public Nullable<decimal> sdp_valor { get; set; }
        public Nullable<System.DateTime> sdp_iniproc { get; set; }
        public Nullable<System.DateTime> sdp_fimproc { get; set; }
        public Nullable<System.DateTime> sdp_dtmaxpagserv { get; set; }
        public Nullable<int> sdp_ndiasfimproc { get; set; }
        public string sdp_centros { get; set; }
        public Nullable<System.Guid> sdp_opinsert { get; set; }
        public Nullable<System.DateTime> sdp_dtinsert { get; set; }
        public Nullable<System.Guid> sdp_opmodified { get; set; }
        public Nullable<System.DateTime> sdp_dtmodified { get; set; }
    
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<spoSDDEmissoes> spoSDDEmissoes { get; set; }
        public virtual spotaxperiodos spotaxperiodos { get; set; }
    }
}
