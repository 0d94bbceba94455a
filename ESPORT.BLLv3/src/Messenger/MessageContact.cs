/*
 * Plain data holders with no behaviour: a contact record whose fields other code sets and reads,
 * plus a list of attachments, each a file name with raw bytes.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.BLLv3.Messenger
{
    /// <summary>
    /// Class to create New Contact insert in list contact
    /// </summary>
    public class MessageContact
    {
        public System.Guid UserID { get; set; }
        public string TipoContacto { get; set; }
        public System.Guid IndEntPrpID { get; set; }
        /// <summary>
        /// Not nullable, so if never assigned it holds DateTime.MinValue rather than null; the same
        /// holds for DtInsert.
        /// </summary>
        public DateTime DataContacto { get; set; }
        public ESPORT.Enums.FormaContacto FormaContacto { get; set; }
        public bool? PratDesp { get; set; }
        public int? PratDespTempo { get; set; }
        public string PratDespForma { get; set; }
        public string Disc { get; set; }
        public int? DorId { get; set; }
        public int? WorkflowId { get; set; }
        public string Assunto { get; set; }
        public string Notas { get; set; }
        public bool? AgendaContacto { get; set; }
        public DateTime? AgendaData { get; set; }
        public string AgendaForma { get; set; }
        public Guid? UserIDInsert { get; set; }
        public DateTime DtInsert { get; set; }

        /// <summary>
        /// Starts as null, not empty, until a list is assigned.
        /// </summary>
        public List<Attachment> Anexos { get; set; }
    }

    public class Attachment
    {
        public string FileName { get; set; }
        /// <summary>
        /// Whole file contents as bytes, null until set.
        /// </summary>
        public byte[] Data { get; set; }
    }
}
