/*
 * Models a revenue document as a header with entity data, dates, certification fields and payment
 * references. Its lines go in Details, its payments in PaymentList and, for receipts, the related
 * document ids in IdDocRels. Dates and the document total are kept as strings, so no format or
 * number check happens here.
 */
using System.Collections.Generic;
using Shared.Integration.Interfaces;

namespace Shared.Integration.Lorriria.Erp.Data
{
  public class LorririaErpDocReceita
  {
    public int IdDoc { get; set; }
    public int SerieDoc { get; set; }
    public int NumeroDoc { get; set; }
    public int AnoDoc { get; set; }
    public int TipoEmissao { get; set; }
    public string Accao { get; set; }
    public int IdTpDoc { get; set; }
    public int IdDocFact { get; set; }
    public string Servico { get; set; }
    public string DataDoc { get; set; }
    public string DataPag { get; set; }
    public string DataLimPag { get; set; }
    public string RegiaoFiscal { get; set; }
    /// <summary>
    /// Held as text, unlike the nullable decimal amounts on the lines.
    /// </summary>
    public string TotalDoc { get; set; }
    public string Observacoes { get; set; }
    public string Situacao { get; set; }
    public string Operador { get; set; }
    public string IdTPag { get; set; }
    public string Aditional1 { get; set; }
    public string Aditional2 { get; set; }
    public string Hash { get; set; }
    public string Certificado { get; set; }
    public int VersaoChavePrivada { get; set; }
    public string ATCUD { get; set; }
    public string QRCode { get; set; }    
    public string IdentificacaoDocumento { get; set; }
    public string DataAnul { get; set; }
    public int IdMotivoAnul { get; set; }
    public string ObsMotivoAnul { get; set; }
    public int Identidade { get; set; }
    public int IdMorada { get; set; }
    public string TpActividade { get; set; }
    public string EntityCountry { get; set; }
    public string EntityName { get; set; }
    public string EntityAddress { get; set; }
    public string EntityZipCode { get; set; }
    public string EntityLocality { get; set; }
    public string EntityVatNo { get; set; }
    public string EntMB { get; set; }
    public string RefMB { get; set; }
    public string EntCTT { get; set; }
    public string RefOptCTT { get; set; }
    public string EntBanc { get; set; }
    public string RefBanc { get; set; }

    /// <summary>
    /// No initializer, so Details, PaymentList and IdDocRels start null and must be assigned before
    /// any items are added.
    /// </summary>
    public List<LorririaErpDocReceitaLine> Details { get; set; }
    /// <summary>
    /// Typed by IReceipt, so LorririaDocReceitaPayment objects or any other implementation can be
    /// stored.
    /// </summary>
    public List<IReceipt> PaymentList { get; set; }

    // Lista de documentos para emissão de recibo
    public List<int> IdDocRels { get; set; } 
  }
}
