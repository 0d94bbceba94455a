/*
 * Holds one portalcarrinhocompras line: an int id, optional int, Guid and string ids, decimal
 * quantities and values, several dates and time strings, payment and state fields, and references
 * to spocentros, spoinscricoes, portalcarrinhocompras_master, portalbilpacotes, portalpacotes,
 * spovouchers and spotaxas. Every scalar except cc_id and cc_paga is nullable, and none are
 * validated or linked by this class. The scalar properties after the reference block continue the
 * same record; declaration order does not change behaviour.
 */
using System;

namespace ESPORT.DataModel
{
public partial class portalcarrinhocompras
{
    /// <summary>
    /// Non-nullable int, so a new instance starts with 0 until a caller assigns it.
    /// </summary>
    public int cc_id { get; set; }

    public int? cc_ccmid { get; set; }

    public int? cc_pacid { get; set; }

    public int? cc_bilid { get; set; }

    public Guid? cc_insid { get; set; }

    public string cc_cenid { get; set; }

    /// <summary>
    /// cc_qt and cc_qtd are both decimal? and are stored separately; nothing here keeps them equal.
    /// </summary>
    public decimal? cc_qt { get; set; }

    public DateTime? cc_dtinicio { get; set; }

    /// <summary>
    /// Hours are held as strings beside DateTime? dates, so combining a date with its hour string
    /// is up to the caller.
    /// </summary>
    public string cc_hrinicio { get; set; }

    public DateTime? cc_dttermino { get; set; }

    public string cc_hrtermino { get; set; }

    public DateTime? cc_pagarate { get; set; }

    public DateTime? cc_dtinsert { get; set; }

    public DateTime? cc_dtmodified { get; set; }

    /// <summary>
    /// cc_valorul and cc_valor are independent decimal? values; no product or total is computed
    /// from cc_qt or cc_qtd here.
    /// </summary>
    public decimal? cc_valorul { get; set; }

    public decimal? cc_valor { get; set; }

    public string cc_debtdesc { get; set; }

    public int? cc_vouid { get; set; }

    public virtual spocentros spocentros { get; set; }

    public virtual spoinscricoes spoinscricoes { get; set; }

    public virtual portalcarrinhocompras_master portalcarrinhocompras_master { get; set; }

    public virtual portalbilpacotes portalbilpacotes { get; set; }

    public virtual portalpacotes portalpacotes { get; set; }

    public virtual spovouchers spovouchers { get; set; }

    /// <summary>
    /// Scalar properties continue after the reference properties; declaration order has no effect
    /// on how they are read or set.
    /// </summary>
    public DateTime? cc_apagar { get; set; }

    public int? cc_assid { get; set; }

    public DateTime? cc_consentimento { get; set; }

    public DateTime? cc_data_ini { get; set; }

    public DateTime? cc_data_fim { get; set; }

    public int? cc_debtid { get; set; }

    public bool? cc_desconto_cfg { get; set; }

    public int? cc_estado { get; set; }

    /// <summary>
    /// cc_estornado is a decimal? amount, separate from the bool? and int? state fields around it.
    /// </summary>
    public decimal? cc_estornado { get; set; }

    public int? cc_evento { get; set; }

    public Guid? cc_guid_raiz { get; set; }

    public string cc_historico { get; set; }

    public string cc_idpraca { get; set; }

    public Guid? cc_indid { get; set; }

    public bool? cc_isboleto { get; set; }

    public bool? cc_isdivida { get; set; }

    public string cc_metodopagamento { get; set; }

    public bool? cc_pacote { get; set; }

    public int? cc_pactipo { get; set; }

    /// <summary>
    /// cc_paga is a non-nullable bool, so every new line starts false and never holds null, unlike
    /// the bool? flags around it.
    /// </summary>
    public bool cc_paga { get; set; }

    public Guid? cc_pessid { get; set; }

    public int? cc_pid { get; set; }

    public decimal? cc_qtd { get; set; }

    public int? cc_raiz { get; set; }

    public DateTime? cc_renovardata { get; set; }

    public int? cc_resid { get; set; }

    public int? cc_sequencia { get; set; }

    public int? cc_serv { get; set; }

    public string cc_tipo { get; set; }

    /// <summary>
    /// cc_unity_guid, cc_guid_raiz, cc_indid and cc_pessid are separate Guid? values; none is tied
    /// to a reference property in this class.
    /// </summary>
    public Guid? cc_unity_guid { get; set; }

    public decimal? cc_vat { get; set; }

    /// <summary>
    /// tax_iva_id breaks the cc_ prefix but is still an int? property of this same record,
    /// independent of the spotaxas reference below.
    /// </summary>
    public int? tax_iva_id { get; set; }

    public virtual spotaxas spotaxas { get; set; }
}
}
