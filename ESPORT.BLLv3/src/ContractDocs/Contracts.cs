using ESPORT.BLL.Contracts;
using ESPORT.Interfaces;
using Shared.Utils.Interfaces;
using System;
using System.Data.Entity.Core.Objects;
using System.Drawing;

namespace ESPORT.BLLv3.ContractDocs
{
    /// <summary>
    /// Enrolment contracts: generated from the fee's template, signed by the client and kept as signed documents.
    /// Its namespace is not ESPORT.BLLv3.Contracts, which would hide ESPORT.Contracts from every "Contracts.X" in ESPORT.BLLv3.
    /// </summary>
    public class Contracts : BaseManager
    {
        /// <summary>
        /// The signature field the contract template reserves for the client.
        /// </summary>
        private const string CLIENT_SIGNATURE_FIELD = "pDocSigner_Client";

        /// <summary>
        /// The unsigned contract of the enrolment, from the template of its fee; null when it has none.
        /// </summary>
        public byte[] GenerateTXContract(Guid indId, Guid insId)
        {
            return new DocCreator().GenerateTXContract(indId, insId);
        }

        /// <summary>
        /// Signs the contract with the client's signature image and, when given, the certificate.
        /// </summary>
        public byte[] SignContract(byte[] blob, Image image, byte[] certData, string certPass, out bool isSuccess, ILogger logger)
        {
            ElectronicSignature signature = new ElectronicSignature()
            {
                Signature = certData != null ? SignatureTypes.Both : SignatureTypes.Electronic,
                SignatureImage = image,
                CertificateData = certData,
                CertificatePass = certPass
            };
            return new ESigner().GetPDFSigned(blob, CLIENT_SIGNATURE_FIELD, signature, null, null, out isSuccess);
        }

        /// <summary>
        /// The stored signed document of the given type and id; null when none is stored.
        /// </summary>
        public byte[] GetSignedContract(string docId, string docType)
        {
            ObjectParameter docFile = new ObjectParameter("DOCFILE", typeof(string));
            db.sposign_selectSignedContract(docId, docType, docFile);

            if (docFile.Value is byte[] bytes)
            {
                return bytes;
            }
            string base64 = docFile.Value as string;
            return string.IsNullOrEmpty(base64) ? null : Convert.FromBase64String(base64);
        }

        /// <summary>
        /// Keeps the signed document of the enrolment; a second one breaks the unique key of its name.
        /// </summary>
        public bool StoreContract(Guid? indId, Guid? insId, string docType, byte[] file, Guid? operId)
        {
            db.sposign_insertSignedContract(indId, docType, insId?.ToString(), file, operId, null, null, null, null, null, null, null);
            return true;
        }
    }
}
