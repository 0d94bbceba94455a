/*
 * Data contracts for document requests: DocumentInputParameters carries options for producing
 * documents and sending them by email, and ContractDocsInputParameters carries one contract
 * document whose file and image travel as Base64 text, along with signature settings. Both extend
 * GeneralInputParameters, so each request also carries that base type's common fields.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class DocumentInputParameters : GeneralInputParameters
    {
        /// <summary>
        /// Nullable, so a caller can leave it unset, which is distinct from an explicit false.
        /// </summary>
        [DataMember]
        public bool? SendEMail { get; set; }

        [DataMember]
        public short? DocumentLayout { get; set; }

        [DataMember]
        public short? DocumentReturnType { get; set; }

        [DataMember]
        public bool IgnoreSendEmailErrors { get; set; }

        [DataMember]
        public bool MergeAllToOne { get; set; }
    }

    [DataContract]
    public class ContractDocsInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string DocId { get; set; }

        [DataMember]
        public Guid? IndId { get; set; }

        [DataMember]
        public Guid? InsId { get; set; }

        /// <summary>
        /// Base64 text holds binary content so that it fits the serialized contract.
        /// </summary>
        [DataMember]
        public string FileBase64 { get; set; }

        [DataMember]
        public string ImageBase64 { get; set; }

        [DataMember]
        public bool IsPreview { get; set; }

        [DataMember]
        public bool ReplacePdfFieldsProvider { get; set; }

        [DataMember]
        public bool UseFixedSignatureSize { get; set; }

        [DataMember]
        public string SignatureSize { get; set; }

    }
}
