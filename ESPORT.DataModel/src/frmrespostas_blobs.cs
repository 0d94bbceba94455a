/*
 * Holds one uploaded file of an answer as raw bytes with its MIME type and name, and adds display
 * helpers for its size and its Base64 text.
 */
using System;

namespace ESPORT.DataModel
{
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(frmrespostas_blobsExtended))]
    public class frmrespostas_blobs
    {
        public int rblo_id { get; set; }
        public Nullable<int> rblo_rmaid { get; set; }
        public Nullable<int> rblo_respid { get; set; }
        public Nullable<int> rblo_perid { get; set; }
        public byte[] rblo_blob { get; set; }
        public string rblo_mimetype { get; set; }
        public string rblo_filename { get; set; }
        public Nullable<int> rblo_ordem { get; set; }

        public virtual frmrespostas frmrespostas { get; set; }
        public virtual frmrespostas_master frmrespostas_master { get; set; }
        public virtual frmformularios_perguntas frmformularios_perguntas { get; set; }

        /// <summary>
        /// Uses the same scale as maxSizeDesc on the question, but from the real byte count. 2048
        /// bytes give "2.0 KB", an empty array gives "0 B", and a null blob gives null.
        /// </summary>
        public string SizeDesc
        {
            get
            {
                if (rblo_blob == null)
                {
                    return null;
                }

                var size = (decimal)rblo_blob.Length;
                if (size < 1024)
                {
                    return $"{size} B";
                }
                if (size < 1024 * 1024)
                {
                    return $"{(size / 1024):#.0} KB";
                }
                return $"{(size / 1024 / 1024):#.0} MB";
            }
        }

        /// <summary>
        /// Encodes the whole array again on each read. Every 3 bytes become 4 characters, so a
        /// 3000-byte file yields a 4000-character string.
        /// </summary>
        public string Base64
        {
            get
            {
                if (rblo_blob == null)
                {
                    return null;
                }

                return Convert.ToBase64String(rblo_blob);
            }
        }
    }

    /// <summary>
    /// Empty class, named by the MetadataType attribute on frmrespostas_blobs.
    /// </summary>
    public class frmrespostas_blobsExtended
    {
    }
}
