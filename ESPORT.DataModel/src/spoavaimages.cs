/*
 * Image row for an exercise: a nullable exercise id and order, raw image bytes, the file name with
 * its extension, and audit fields. It navigates to its spoavaexercicios row and two spoindusers.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoavaimages
    {
        public int iex_id { get; set; }
        public Nullable<int> iex_exeid { get; set; }
        /// <summary>
        /// The order is nullable, so images without one have no defined position.
        /// </summary>
        public Nullable<int> iex_ordem { get; set; }
        public byte[] iex_image { get; set; }
        public string iex_nomedoficheirocomextensao { get; set; }
        public Nullable<System.Guid> iex_opinsert { get; set; }
        public Nullable<System.DateTime> iex_dtinsert { get; set; }
        public Nullable<System.Guid> iex_opmodified { get; set; }
        public Nullable<System.DateTime> iex_dtmodified { get; set; }

        public virtual spoavaexercicios spoavaexercicios { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
