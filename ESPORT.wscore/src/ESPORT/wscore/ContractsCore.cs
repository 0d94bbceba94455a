/*
 * Wraps the contract-document manager for four operations on the "INS" contract type: preview,
 * read, sign-and-store and plain store. Each method builds a ContractResult first and opens a new
 * manager in a using block, so the manager is disposed before the result is returned. The Base64
 * file and the success flag are filled in only when a step produced bytes, so a caller sees an
 * unset IsSucceded whenever nothing came back. Preview prefers an existing signed contract, and
 * Create signs an uploaded file with the given certificate and image before storing it.
 */
using ESPORT.BLLv3.ContractDocs;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.wscore
{
    public class ContractsCore
    {
	    /// <summary>
	    /// Looks up a signed contract by InsId first, and generates one from IndId and InsId only
	    /// when none is found. DocId is the InsId text plus "_INS.PDF"; a null InsId concatenates
	    /// as an empty string, which gives just "_INS.PDF". Only the signed branch sets IsSigned,
	    /// so a generated preview returns IsSucceded true with IsSigned left at its default.
	    /// </summary>
	    public ContractResult Preview(ContractDocsInputParameters request)
        {
            ContractResult result = new ContractResult()
            {
                DocId = request.InsId + "_INS.PDF",
                IndId = request.IndId,
                InsId = request.InsId
            };
            using (ESPORT.BLLv3.ContractDocs.Contracts _contractsManager = new ESPORT.BLLv3.ContractDocs.Contracts())
            {
                var contractGenerated = _contractsManager.GetSignedContract(request.InsId.ToString(), "INS");
                if (contractGenerated != null)
                {
                    result.FileBase64 = Convert.ToBase64String(contractGenerated);
                    result.IsSigned = true;
                    result.IsSucceded = true;
                }
                else
                {
                    // GetValueOrDefault passes the type's default value when IndId or InsId is
                    // null, rather than throwing.
                    var clientContractGenerated = _contractsManager.GenerateTXContract(request.IndId.GetValueOrDefault(), request.InsId.GetValueOrDefault());
                    if (clientContractGenerated != null)
                    {
                        result.FileBase64 = Convert.ToBase64String(clientContractGenerated);
                        result.IsSucceded = true;
                    }
                }

            }
            return result;
        }
	    
        /// <summary>
        /// Fetches a stored signed contract using DocId as the key. Unlike Preview, it never
        /// generates one, so a missing contract leaves FileBase64 unset and IsSucceded at its
        /// default.
        /// </summary>
        public ContractResult Read(ContractDocsInputParameters request)
        {
            ContractResult result = new ContractResult() { DocId = request.DocId };
            using (ESPORT.BLLv3.ContractDocs.Contracts _contractsManager = new ESPORT.BLLv3.ContractDocs.Contracts())
            {
                var contractGenerated = _contractsManager.GetSignedContract(request.DocId, "INS");
                if (contractGenerated != null)
                {
                    result.FileBase64 = Convert.ToBase64String(contractGenerated);
                    result.IsSucceded = true;
                }
            }
            return result;
        }
        
	    /// <summary>
	    /// Decodes the uploaded file and the signature image, signs the file with certData and
	    /// certPass, and stores the signed bytes under IndId and InsId. Storing is attempted only
	    /// when SignContract both reports success through its out flag and returns bytes; otherwise
	    /// the result carries only DocId.
	    /// </summary>
	    public ContractResult Create(ContractDocsInputParameters request, byte[] certData, string certPass, Guid? operId, ILogger logger)
        {
            ContractResult result = new ContractResult() { DocId = request.DocId };

            using (ESPORT.BLLv3.ContractDocs.Contracts _contractsManager = new ESPORT.BLLv3.ContractDocs.Contracts())
            {
                // Convert.FromBase64String throws FormatException on malformed input and
                // ArgumentNullException on null, so bad input fails before any signing.
                byte[] blob = System.Convert.FromBase64String(request.FileBase64);
                System.Drawing.Image image = ImageUtilities.GetImageFromBase64(request.ImageBase64);

                bool initialIsSuccess;
                var contractSigned = _contractsManager.SignContract(blob, image, certData, certPass, out initialIsSuccess, logger);
                if (initialIsSuccess && contractSigned != null)
                {
                    try
                    {
                        initialIsSuccess = _contractsManager.StoreContract(request.IndId, request.InsId, "INS", contractSigned, operId);
                    }
                    catch (Exception ex)
                    {
                        // A unique-key violation from the store is turned into a WebFaultException
                        // with status ExpectationFailed (417), carrying the resource message
                        // localized to request.Language. Any other exception is absorbed and only
                        // clears the success flag.
                        if (ex.InnerException != null && ex.InnerException.Message != null && ex.InnerException.Message.StartsWith("Violation of UNIQUE KEY", StringComparison.InvariantCultureIgnoreCase))
                        {
                            throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), Internal.EstaInscricaoJaTemOContratoAssinado, request.Language), HttpStatusCode.ExpectationFailed);
                        }
                        initialIsSuccess = false;
                    }
                    // The signed file is returned even when storing failed, so callers must check
                    // IsSucceded rather than the presence of FileBase64.
                    result.FileBase64 = Convert.ToBase64String(contractSigned);
                    // When storing threw a non-duplicate error, initialIsSuccess is false, so the
                    // result does not show success when nothing was stored.
                    result.IsSucceded = initialIsSuccess;
                }
            }
            return result;
        }

		/// <summary>
		/// Stores the decoded FileBase64 bytes as they are, with no signing step, under IndId and
		/// InsId. IsSucceded is assigned only when storing returns true; a false result leaves it
		/// at its default.
		/// </summary>
		public ContractResult Updade(ContractDocsInputParameters request, Guid? operId)
        {
            ContractResult result = new ContractResult() { DocId = request.DocId };

            using (ESPORT.BLLv3.ContractDocs.Contracts _contractsManager = new ESPORT.BLLv3.ContractDocs.Contracts())
            {
                byte[] blob = System.Convert.FromBase64String(request.FileBase64);
                System.Drawing.Image image = ImageUtilities.GetImageFromBase64(request.ImageBase64);

                bool initialIsSuccess = _contractsManager.StoreContract(request.IndId, request.InsId, "INS", blob, operId);
                if (initialIsSuccess)
                {
                    result.IsSucceded = initialIsSuccess;
                }
            }
            return result;
        }
	}
}
