/*
 * Serves voucher definitions (spovouchers) and the vouchers issued from them (spovouchers_issued).
 * GetVouchers filters the active definitions and maps them to Voucher contracts. CreateVoucher
 * resolves one definition and saves a new issued record with a generated activation code and
 * expiry date. GetVoucher walks a document's detail lines to their registrations and hands an
 * issued voucher to PrintVoucher. PrintVoucher flattens that voucher into a PrintVoucher object,
 * serializes it to JSON and renders it through the EPrint library with the definition's blob. The
 * static printing methods open their own context instead of using the manager's db.
 */
namespace ESPORT.BLLv3.Vouchers
{
    using ESPORT.BLL;
    using ESPORT.Contracts;
    using ESPORT.DataModel;
    using ESPORT.Resources;
    using Newtonsoft.Json;
    using Shared.Printing.EPrint.Document;
    using Shared.Printing.EPrint.Interfaces;
    using Shared.Printing.EPrint.Print;
    using Shared.Utils.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Drawing;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net;
    using System.ServiceModel.Web;
    using System.Web;
    using Document = Shared.Printing.EPrint.Document;
    using PrintVouchers = Shared.Printing.EPrint.Print.PrintDocument;
    public class Vouchers : BaseManager
    {
        /// <summary>
        /// Applies the filters in the database and then maps each row in memory. NPeriods comes
        /// from the first detail row that has vod_periodos set, or is 0. Status is true only when
        /// both the tax and the center-project exist, are not disabled (a null status counts as
        /// enabled) and the current time lies within their start and end dates. Error checks the
        /// tax first, then the project, and is empty only when both pass. Setting ExcludeDetails
        /// empties LstDetails and leaves Project and Tax null.
        /// </summary>
        public List<Voucher> GetVouchers(int? id, VoucherInputParameters input)
        {
            // Fallback for Type when a definition's vou_tipo is null.
            int todos = 1;

            // Only active definitions pass, and each must have at least one detail row and a
            // vou_validade above 0. An empty filter input is skipped. Filter is compared
            // case-insensitively, so "abc" matches "ABC". ExternalId and sku are both compared
            // with vou_idexterno, so if both are given they must be equal. CenId is matched
            // against the voucher's own center-project, or else against the one reached through
            // its tax. The ToList runs the query before the Select, because the in-memory
            // projection calls FileUtilities.ToBase64 and string.Replace, which LINQ to Entities
            // cannot translate. In the project name, "\r\n" is replaced before the single
            // characters, so a Windows line break becomes one <br /> and not two.
            return this.db.spovouchers
                .Where(v => (id == null || v.vou_id == id)
                     && (string.IsNullOrEmpty(input.Filter) || input.Filter.ToUpper() == v.vou_filtro.ToUpper())
                     && v.vou_status == true
                     && v.spovouchers_details.Any()
                     && (string.IsNullOrEmpty(input.ExternalId) || input.ExternalId == v.vou_idexterno)
                     && (string.IsNullOrEmpty(input.sku) || input.sku == v.vou_idexterno)
                     && (v.vou_validade ?? 0) > 0
                     && (string.IsNullOrEmpty(input.CenId) || input.CenId == (v.spocenproj != null ? v.spocenproj.cpr_cenid : v.spotaxas != null ? v.spotaxas.spocenproj.cpr_cenid : "")))
                .ToList()
                .Select(v => new Voucher
                {
                    Id = v.vou_id,
                    ExternalId = v.vou_idexterno,
                    sku = v.vou_idexterno,
                    transactionId = input.transactionId,
                    Title = v.vou_titulo,
                    Description = v.vou_descricao,
                    Filter = v.vou_filtro,
                    Type = v.vou_tipo ?? todos,
                    Quantity = v.vou_qt ?? 0,
                    DaysToExpire = v.vou_validade ?? 0,
                    TaxId = v.vou_taxid,
                    CprId = v.vou_cprid,
                    NPeriods = (v.spovouchers_details?.Any(d => d.vod_periodos.HasValue) ?? false) ? v.spovouchers_details.First(d => d.vod_periodos.HasValue).vod_periodos.Value : 0,
                    Status =
                        v.spotaxas != null && v.spotaxas.tax_status != false && v.spotaxas.tax_inicio <= DateTime.Now && v.spotaxas.tax_termino >= DateTime.Now &&
                        v.spocenproj != null && v.spocenproj.cpr_status != false && v.spocenproj.cpr_inicio <= DateTime.Now && v.spocenproj.cpr_termino >= DateTime.Now,
                    Error =
                        v.spotaxas != null && v.spotaxas.tax_status != false && v.spotaxas.tax_inicio <= DateTime.Now && v.spotaxas.tax_termino >= DateTime.Now ?

                            v.spocenproj != null && v.spocenproj.cpr_status != false && v.spocenproj.cpr_inicio <= DateTime.Now && v.spocenproj.cpr_termino >= DateTime.Now ?
                                    ""
                                : Internal.OCentro_ProjetoDoVoucherEInvalido
                            :
                            Internal.ATaxaDoVoucherEInvalida,
                    LstDetails = !input.ExcludeDetails ? v.spovouchers_details?.Select(d => new VoucherDetails
                    {
                        Id = d.vod_id,
                        VouId = d.vod_vouid,
                        CprId = d.vod_cprid,
                        TaxId = d.vod_taxid,
                        NPeriods = d.vod_periodos ?? 0
                    }).ToList() ?? new List<VoucherDetails>() : new List<VoucherDetails>(),

                    Project = !input.ExcludeDetails && v.spocenproj != null ? new Project
                    {
                        Id = v.spocenproj.cpr_proid.Value,
                        Name = v.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                        Image = FileUtilities.ToBase64(v.spocenproj.spoprojectos.spoproimages?.proi_image),
                        ProjectType = v.spocenproj.spoprojectos.pro_tipoprojecto,
                        Objectives = v.spocenproj.spoprojectos.pro_objectivos
                    } : null,

                    Tax = !input.ExcludeDetails && v.vou_taxid.HasValue && v.spotaxas != null ? new Tax
                    {
                        Id = v.vou_taxid.Value,
                        Description = v.spotaxas.tax_descricao,
                        Quantity = v.spotaxas.tax_quant,
                        Price = v.spotaxas.tax_preco,
                        Periodicity = v.spotaxas.tax_unidmed,
                        Image = FileUtilities.ToBase64(v.spotaxas?.spotaximages.FirstOrDefault()?.txi_image),
                        Type = v.spotaxas.tax_tipo,
                        MeasureUnitOfUse = v.spotaxas.tax_unidut,
                        FreeUseMinimumValue = v.spotaxas.tax_ulvalorminimo,
                        FreeUseIncrement = v.spotaxas.tax_ulvalorinc,
                        Center = v.spocenproj != null ? new Center
                        {
                            Id = v.spocenproj.cpr_cenid,
                            Description = v.spocenproj.spocentros.cen_descricao
                        } : null
                    } : null
                })
                .ToList() ?? new List<Voucher>();
        }

        /// <summary>
        /// Issues one voucher from a definition and returns a one-entry list describing it. The
        /// issued record and its activation code are committed before the method returns.
        /// </summary>
        public List<Voucher> CreateVoucher(int? id, VoucherInputParameters input, Guid UserFinal, Guid FirstUser, List<spoepocas> LstEpo)
        {
            // Lookup order: ExternalId (case-insensitive) first, then sku against the same column,
            // and only when both are empty the primary key id.
            spovouchers objVoucher =
                !string.IsNullOrEmpty(input.ExternalId)
                    ? db.spovouchers.FirstOrDefault(v => input.ExternalId.ToUpper() == v.vou_idexterno.ToUpper())
                    : !string.IsNullOrEmpty(input.sku)
                        ? db.spovouchers.FirstOrDefault(v => input.sku.ToUpper() == v.vou_idexterno.ToUpper())
                        : //Obter por Id
                        db.spovouchers.Find(id);

            // The expiry is the sale time plus vou_validade days, so 30 gives now + 30 days and a
            // null value gives the issuing instant itself. The record starts active and unused,
            // and FirstUser is written to both the insert and the modify audit fields.
            spovouchers_issued voucherIssued = new spovouchers_issued
            {
                voi_status = true,
                voi_vouid = objVoucher.vou_id,
                voi_datavenda = DateTime.Now,
                voi_datavalidade = DateTime.Now.AddDays(objVoucher.vou_validade.GetValueOrDefault()),
                voi_indidvenda = input.IndId,
                voi_utilizado = false,
                voi_transactionId = input.transactionId,

                voi_opinsert = FirstUser,
                voi_dtinsert = DateTime.Now,
                voi_opmodified = FirstUser,
                voi_dtmodified = DateTime.Now,
            };

            // A GUID's 16 bytes encode to 24 Base64 characters, the last two being "=" padding.
            // The first 22 characters carry all 128 bits, so the code is the whole GUID without
            // padding, and it may contain "+" or "/".
            voucherIssued.voi_idexterno = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Substring(0, 22);
            db.spovouchers_issued.Add(voucherIssued);
            try
            {
                db.SaveChanges();
            }
            catch (Exception)
            {
                // Any save failure is replaced by a localized system-error message with HTTP 417
                // ExpectationFailed, and the original exception is not passed on.
                throw new WebFaultException<String>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OcorreuumErrodeSistema, input.Language, null), HttpStatusCode.ExpectationFailed);
            }

            // The new activation code is returned both as activationCode and as ExternalId, along
            // with the caller's transactionId.
            return new List<Voucher>
            {
                new Voucher
                {
                    transactionId = input.transactionId,
                    activationCode = voucherIssued.voi_idexterno,
                    ExternalId = voucherIssued.voi_idexterno,
                    Title = objVoucher.vou_titulo,
                    DaysToExpire = objVoucher.vou_validade.GetValueOrDefault(0),
                    Status = true,
                }
            };
        }

        /// <summary>
        /// For each detail line, finds the registration by cde_insid and prints the first voucher
        /// issued to it. json is overwritten on every match, so the last matching line wins. Errors
        /// are only written to the console, and whatever json was set before the failure is
        /// returned, or "" if nothing matched.
        /// </summary>
        public static string GetVoucher(MasterDocumento master, string path)
        {
            string json = "";
            try
            {
                using (ESDataModel db = EFLoader.LoadInstance())
                {
                    foreach (var detail in master.Master.spodocumentos_detalhe)
                    {
                        var ins = db.spoinscricoes.FirstOrDefault(p => p.ins_id == detail.cde_insid);

                        if (ins.spovouchers_issued != null && ins.spovouchers_issued.Count() > 0)
                        {
                            json = PrintVoucher(ins.spovouchers_issued.FirstOrDefault(), path);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Erro na obtenção do voucher{ex.Message}{ex.InnerException?.Message}");
            }
            return json;
        }

        /// <summary>
        /// Returns the rendered document as text only when the definition has a vou_blob. The blob
        /// goes to the print call together with DocumentType.Voucher and ResultType.Base64. Without
        /// a blob, or when any step throws, the method logs nothing for the first case and returns
        /// "".
        /// </summary>
        public static string PrintVoucher(spovouchers_issued issuedVoucher, string path)
        {
            string json = "";
            try
            {
                if (issuedVoucher.spovouchers.vou_blob != null)
                {
                    List<PrintVoucher> voucherList = new List<PrintVoucher>();

                    // The QR code holds the line "Voucher e@Sport", a newline and voi_insidvenda,
                    // with error-correction level M.
                    voucherList.Add(new PrintVoucher
                    {
                        vou_id = issuedVoucher.spovouchers.vou_id,
                        vou_status = issuedVoucher.spovouchers.vou_status,
                        vou_titulo = issuedVoucher.spovouchers.vou_titulo,
                        vou_descricao = issuedVoucher.spovouchers.vou_descricao,
                        vou_cprid = issuedVoucher.spovouchers.vou_cprid,
                        vou_taxid = issuedVoucher.spovouchers.vou_taxid,
                        vou_idexterno = issuedVoucher.spovouchers.vou_idexterno,
                        vou_editgroup = issuedVoucher.spovouchers.vou_editgroup,
                        vou_tipo = issuedVoucher.spovouchers.vou_tipo,
                        vou_qt = issuedVoucher.spovouchers.vou_qt,
                        vou_filtro = issuedVoucher.spovouchers.vou_filtro,
                        vou_validade = issuedVoucher.spovouchers.vou_validade,
                        voi_id = issuedVoucher.voi_id,
                        voi_status = issuedVoucher.voi_status,
                        voi_vouid = issuedVoucher.voi_vouid,
                        voi_idexterno = issuedVoucher.voi_idexterno,
                        voi_datavenda = issuedVoucher.voi_datavenda,
                        voi_datavalidade = issuedVoucher.voi_datavalidade,
                        voi_indidvenda = issuedVoucher.voi_indidvenda,
                        voi_entidvenda = issuedVoucher.voi_entidvenda,
                        voi_insidvenda = issuedVoucher.voi_insidvenda,
                        voi_utilizado = issuedVoucher.voi_utilizado,
                        voi_datautilizacao = issuedVoucher.voi_datautilizacao,
                        voi_indid = issuedVoucher.voi_indid,
                        QRCode = QRGenerator.QRCodeBase64($"Voucher e@Sport{Environment.NewLine}{issuedVoucher.voi_insidvenda}", 2, null, null, QRCoder.QRCodeGenerator.ECCLevel.M),
                    });

                    // The list is serialized, so the print call receives a JSON array with a
                    // single object.
                    string documentJson = JsonConvert.SerializeObject(voucherList);

                    object pathMain = PrintVouchers.Print("e@sport", null, path, documentJson.ToString(), DocumentType.Voucher, ResultType.Base64, null, issuedVoucher.spovouchers.vou_blob, false, null, null);

                    // The print result is cast to List<object> and its first element is taken. A
                    // different return type throws here and ends in the catch, which leaves json
                    // as "".
                    json = ((List<object>)pathMain).FirstOrDefault().ToString();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Erro na impressão do voucher{ex.Message}{ex.InnerException?.Message}");
            }
            return json;
        }
    }

    /// <summary>
    /// Flat carrier for one issued voucher joined with its definition fields, used only as JSON
    /// input for printing. Json.NET writes the property names verbatim as keys, so renaming a
    /// property changes the key the print call receives.
    /// </summary>
    public class PrintVoucher
    {
        public int vou_id { get; set; }
        public bool? vou_status { get; set; }
        public string vou_titulo { get; set; }
        public string vou_descricao { get; set; }
        public Guid? vou_cprid { get; set; }
        public Guid? vou_taxid { get; set; }
        public string vou_idexterno { get; set; }
        public Guid? vou_editgroup { get; set; }
        public short? vou_tipo { get; set; }
        public int? vou_qt { get; set; }
        public string vou_filtro { get; set; }
        public int? vou_validade { get; set; }
        public int voi_id { get; set; }
        public bool? voi_status { get; set; }
        public int? voi_vouid { get; set; }
        public string voi_idexterno { get; set; }
        public DateTime? voi_datavenda { get; set; }
        public DateTime? voi_datavalidade { get; set; }
        public Guid? voi_indidvenda { get; set; }
        public Guid? voi_entidvenda { get; set; }
        public Guid? voi_insidvenda { get; set; }
        public bool? voi_utilizado { get; set; }
        public DateTime? voi_datautilizacao { get; set; }
        public Guid? voi_indid { get; set; }
        /// <summary>
        /// Base64 image of the QR code built in PrintVoucher.
        /// </summary>
        public string QRCode { get; set; }
    }
}
