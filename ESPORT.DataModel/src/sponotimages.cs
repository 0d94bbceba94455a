/*
 * Holds one image as a byte array with its file name and modification stamps. It links to a record
 * through a sponoticias navigation reference.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class sponotimages
    {
        public System.Guid noti_id { get; set; }
        public Nullable<System.Guid> noti_notid { get; set; }
        /// <summary>
        /// The full image bytes are held in the instance.
        /// </summary>
        public byte[] noti_imagem { get; set; }
        public string noti_nomeficheirocomextensao { get; set; }
        public Nullable<System.Guid> noti_opmodified { get; set; }
        public Nullable<System.DateTime> noti_dtmodified { get; set; }

        public virtual sponoticias sponoticias { get; set; }
    }
}
