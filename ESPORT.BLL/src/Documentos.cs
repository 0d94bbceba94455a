/*
 * Provides data access and signing for issued documents. Each Get method opens a short-lived
 * context from EFLoader. It reads master, VAT, detail or document-type rows, or a stored procedure
 * result, that match a center, type and number, and materialises them before the context is
 * disposed. SignIssuedDocument builds a signature from the issue date, a document reference and
 * the absolute total. Within the same year it chains that signature to the series' previous one,
 * then writes it, with the key version and certificate number, onto both the passed master and the
 * tracked copy in the caller's context. The GetDoc*ID helpers format the same key fields into
 * identifier strings.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using ESPORT.DataModel;
using Galtalor.RSA;

namespace ESPORT.BLL
{
    public class Documentos
    {
        /// <summary>
        /// Written to cma_keyversion of both master objects on each signing, so stored signatures
        /// record the key version that produced them.
        /// </summary>
        public const int SAFT_KEY_VERSION = 1;

        /// <summary>
        /// Fetches all documents that match the specific criteria defined in the parameters.
        /// </summary>
        /// <param name="CenterID">The storage center to which the document belongs to.</param>
        /// <param name="DocType">The type of the document</param>
        /// <param name="DocNumber">The numeric sequencial identifier of the document.</param>
        /// <returns>The list of documents that match the Center, DocType and DocNumber parameters.</returns>
        public static List<spodocumentos_master> GetByCenterDocTypeAndNumberList(string CenterID, string DocType, int DocNumber)
        {
            // Stays null only if the query throws, and that exception propagates, so a normal
            // return is always a list, possibly empty.
            List<spodocumentos_master> LstDocMasters = null;

            try
            {
                using (ESDataModel ctx = EFLoader.LoadInstance())
                {
                    // int.MaxValue seconds effectively lets the query run without a timeout; the
                    // other readers in this class set the same value.
                    ctx.Database.CommandTimeout = int.MaxValue;

                    // ToList executes the query while the context is still open; returning the
                    // deferred query instead would fail once the using block disposes the context.
                    LstDocMasters = (from m in ctx.spodocumentos_master
                                     where m.cma_centro == CenterID &&
                                           m.cma_codtd == DocType &&
                                           m.cma_numero == DocNumber
                                     select m).ToList();
                    ctx.Database.Connection.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }


            return LstDocMasters;
        }

        public static List<spotdocumentos> GetTDocumentoByCenterAndType(string CenterID, string DocType)
        {


            List<spotdocumentos> LstTDoc = null;

            try
            {
                using (var ctx = EFLoader.LoadInstance())
                {
                    ctx.Database.CommandTimeout = int.MaxValue;

                    LstTDoc = (from t in ctx.spotdocumentos
                               where t.tdo_deleg == CenterID && t.tdo_codtd == DocType
                               select t).ToList();
                    ctx.Database.Connection.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }


            return LstTDoc;

        }

        public static List<spodocumentos_iva> GetIVADocumentoCenterDocTypeAndNumber(string CenterID, string DocType, int DocNumber)
        {
            List<spodocumentos_iva> LstDocIvas = null;

            try
            {
                using (ESDataModel ctx = EFLoader.LoadInstance())
                {
                    ctx.Database.CommandTimeout = int.MaxValue;


                    LstDocIvas = (from i in ctx.spodocumentos_iva
                                  where i.diva_centro == CenterID && i.diva_codtd == DocType && i.diva_numero == DocNumber
                                  select i).ToList();
                    ctx.Database.Connection.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }


            return LstDocIvas;
        }

        public static List<spodocumentos_detalhe> GetDocumentoDetalheByCenterDocTypeAndNumber(string CenterID, string DocType, int DocNumber)
        {
            List<spodocumentos_detalhe> LstDocDet = null;

            try
            {
                using (ESDataModel ctx = EFLoader.LoadInstance())
                {
                    ctx.Database.CommandTimeout = int.MaxValue;

                    LstDocDet = (from d in ctx.spodocumentos_detalhe
                                 where d.cde_centro == CenterID && d.cde_codtd == DocType && d.cde_numero == DocNumber
                                 select d).ToList();
                    ctx.Database.Connection.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }


            return LstDocDet;
        }

        public static List<spo_selectDocumentoDetalhes_Result> GetDocDetails(int docEmpId, string docCenId, string docCodTd, int docNum)
        {
            List<spo_selectDocumentoDetalhes_Result> DocumentDetails = null;
            try
            {
                using (ESDataModel ctx = EFLoader.LoadInstance())
                {
                    ctx.Database.CommandTimeout = int.MaxValue;

                    // Materialises the stored procedure result inside the using block for the same
                    // reason as the LINQ readers above.
                    DocumentDetails = ctx.spo_selectDocumentoDetalhes(docEmpId, docCenId, docCodTd, docNum).ToList();
                    ctx.Database.Connection.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return DocumentDetails;
        }

        /// <summary>
        /// Works on a context supplied by the caller, which is neither created nor disposed here,
        /// so its lifetime and any surrounding transaction belong to the caller.
        /// </summary>
        public static void SetInvoiceReceipt(ESDataModel ctxTrx, string userId, int docEmpId, string docCenId, string docCodTd, int docNum, string recNum, DateTime recDate, decimal recValue)
        {
            // userId must be a GUID string; the Guid constructor throws before the procedure is
            // called if it is not.
            Guid guidUser = new Guid(userId);
            try
            {
                ctxTrx.spo_updateFacturaRecVerde(guidUser, docEmpId, docCenId, docCodTd, docNum, recNum, recDate, recValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }



        }

        /// <summary>
        /// For callers without a loaded company record; the full overload then looks the company up
        /// through the context.
        /// </summary>
        public static string SignIssuedDocument(ref ESDataModel oEntities, spo_selectDocumentoProximo_Result Prox, spodocumentos_master Master)
        {
            return SignIssuedDocument(ref oEntities, Prox, Master, null);
        }

        public static string SignIssuedDocument(ref ESDataModel oEntities, spo_selectDocumentoProximo_Result Prox, spodocumentos_master Master, spo_selectEmpresa_Result oEmpresa)
        {
            string cripta = null;

            GaltalorRSA criptoRSA = new GaltalorRSA();
            // cma_dataemi must have a value, since .Value throws otherwise; both the date and the
            // date-time strings come from it.
            string Data = Master.cma_dataemi.Value.ToString("yyyy-MM-dd");
            string dataHora = Master.cma_dataemi.Value.ToString("yyyy-MM-dd HH:mm:ss");

            string TotalPagar = "0";
            // The total is the net amount plus the discount, with nulls counted as zero, taken as
            // absolute: 100.50 plus -150 gives -49.50, signed as "49.50".
            decimal ValorTotalParaCripta = ((Master.cma_iliquido ?? 0) + (Master.cma_desconto ?? 0));
            ValorTotalParaCripta = Math.Abs(ValorTotalParaCripta);

            if (ValorTotalParaCripta != 0)
            {
                // InvariantCulture keeps a dot as the decimal separator whatever the machine
                // culture, so the signed text does not vary between hosts.
                TotalPagar = ValorTotalParaCripta.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // A zero total gives "0.00", the same text the formatting branch would produce.
                TotalPagar = "0.00";

            }

            // Atualizar Dados de Certificação do Software
            // Decidimos não colocar isto na class empresa, porque não queremos que este dado seja alterado sem conhecimento prévio.
            if (Prox.TDO_ULTEMITIDO.GetValueOrDefault(new DateTime(1900, 1, 1)).Year == DateTime.Today.Year)
            {
                // The reference keeps the last three digits of the zero-padded company id: id 7
                // gives "00007", then "007", so type "FT", center "LJ1" and number 42 give "FT
                // LJ1007/42", matching GetDocSaftID. Id 12345 gives "345".
                var hashDoc = Master.cma_codtd + " " + Master.cma_centro +
                ("0000" + Master.cma_empid.ToString()).Substring(("0000" + Master.cma_empid.ToString()).Length - 3) + "/" + Master.cma_numero.ToString();

                var ProgNum = "GESPXXI";
                // When the series last issued a document in the current year, its previous
                // signature TDO_ULTCRIPTA is chained into this one. A missing last-issued date
                // defaults to 1900 and falls into the unchained branch.
                cripta = criptoRSA.EncryptString(Data, dataHora, hashDoc, TotalPagar, Prox.TDO_ULTCRIPTA, 1024, ProgNum);
                // The library reports failure as a returned string beginning with "ERROR" in any
                // letter case. That text becomes the exception message, and nothing is written to
                // the master.
                var status = cripta.Substring(0, 5).ToUpper() == "ERROR";
                if (status) throw new InvalidOperationException(cripta);

                Master.cma_cripta = cripta;
                Master.cma_codvalidacaoserieAT = Prox.TDO_CODVALIDACAOSERIEAT;
            }
            else
            {
                var hashDoc = Master.cma_codtd + " " + Master.cma_centro +
               ("0000" + Master.cma_empid.ToString()).Substring(("0000" + Master.cma_empid.ToString()).Length - 3) + "/" + Master.cma_numero.ToString();
                var ProgNum = "GESPXXI";
                // The first document signed in a new year gets an empty previous signature, which
                // starts a fresh chain for the series.
                cripta = criptoRSA.EncryptString(Data, dataHora, hashDoc, TotalPagar, "", 1024, ProgNum);
                var status = cripta.Substring(0, 5).ToUpper() == "ERROR";
                if (status) throw new InvalidOperationException(cripta);

                Master.cma_cripta = cripta;
                Master.cma_codvalidacaoserieAT = Prox.TDO_CODVALIDACAOSERIEAT;

            }

            // Loads the tracked row with the same key from the caller's context. First throws if
            // no such row exists, so the master must already be stored there.
            var tmp = oEntities.spodocumentos_master.Where(M => M.cma_empid == Master.cma_empid && M.cma_centro == Master.cma_centro && M.cma_codtd == Master.cma_codtd && M.cma_numero == Master.cma_numero).First();

            // Reuses a passed company record only when it belongs to the document's company;
            // otherwise it queries the company by the document's id.
            if (oEmpresa == null || oEmpresa.emp_id != tmp.cma_empid) // is not available yet or is not the correct empresa
            {
                oEmpresa = oEntities.spo_selectEmpresa(tmp.cma_empid).FirstOrDefault();
            }

            // Values are set on both objects. The tracked entity's changes persist only when the
            // caller saves oEntities, since nothing in this method saves.
            tmp.cma_softwarecertificatenumber = Master.cma_softwarecertificatenumber = oEmpresa.emp_softwarecertificatenumber;


            tmp.cma_keyversion = Master.cma_keyversion = SAFT_KEY_VERSION;
            tmp.cma_cripta = Master.cma_cripta;
            tmp.cma_codvalidacaoserieAT = Master.cma_codvalidacaoserieAT;

            return cripta;
        }

        public static string GetDocID(string cmaCentro, int cmaEmpid, string cmaCodtd, int cmaNumero)
        {
            return GetDocID(cmaCentro, cmaEmpid, cmaCodtd, cmaNumero, "_");
        }

        public static string GetDocID(string cmaCentro, int cmaEmpid, string cmaCodtd, int cmaNumero, string CaracterSplitter )
        {
            // With the default splitter, center "LJ1", company 7, type "FT" and number 42 give
            // "LJ1.007_FT_42". The company id is reduced to three digits as in the SAF-T form, and
            // the splitter replaces both underscores.
            return cmaCentro + "." + ("0000" + cmaEmpid.ToString()).Substring(("0000" + cmaEmpid.ToString()).Length - 3) + CaracterSplitter + cmaCodtd + CaracterSplitter + cmaNumero.ToString();
        }

        public static string GetDocSaftID(string cmaCentro, int cmaEmpid, string cmaCodtd, int cmaNumero)
        {

            return cmaCodtd + " " + cmaCentro +
                ("0000" + cmaEmpid.ToString()).Substring(("0000" + cmaEmpid.ToString()).Length - 3) + "/" + cmaNumero.ToString();
        }

        public static string GetDocPrintID(string cmaCentro, int cmaEmpid, string cmaCodtd, int cmaNumero)
        {

            // The company id is not used here, so the print form is only center/type/number, for
            // example "LJ1/FT/42".
            return cmaCentro + "/" + cmaCodtd + "/" + cmaNumero.ToString();
        }

    }

    /// <summary>
    /// Treats document types as equal when their tdo_codtd matches, ignoring company and center.
    /// Distinct over types from several centers therefore keeps one row per code, the first one
    /// met.
    /// </summary>
    public class UniqueDocumentCode : IEqualityComparer<spotdocumentos>
    {
        public bool Equals(spotdocumentos x, spotdocumentos y)
        {
            //Check whether the compared objects reference the same data. 
            if (Object.ReferenceEquals(x, y)) return true;

            //Check whether any of the compared objects is null. 
            if (Object.ReferenceEquals(x, null) || Object.ReferenceEquals(y, null))
                return false;

            //Check whether the documents' codes are equal. 
            return x.tdo_codtd == y.tdo_codtd;
        }

        // If Equals() returns true for a pair of objects  
        // then GetHashCode() must return the same value for these objects. 

        public int GetHashCode(spotdocumentos document)
        {
            //Check whether the object is null 
            if (Object.ReferenceEquals(document, null)) return 0;

            //Calculate the hash code for the document. 
            return document.tdo_codtd == null ? 0 : document.tdo_codtd.GetHashCode();
        }

    }

    public class SignDocContainer
    {
        public int Index { get; set; }

        public string ID { get; set; }

        public string DocType { get; set; }

        public byte[] Blob { get; set; }

        public string FilePath { get; set; }

    }
}
