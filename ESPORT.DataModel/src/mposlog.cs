/*
 * Holds one mposlog entry: an int id, several transaction, bank and card strings, a decimal?
 * amount, a DateTime? timestamp, status, result and completed values, a note, insert stamps, an
 * optional int mpos_devid and one spoindusers reference.
 */
using System;

namespace ESPORT.DataModel
{
public partial class mposlog
{
    public int mpos_id { get; set; }

    public string mpos_transactoriginalid { get; set; }

    public decimal? mpos_amount { get; set; }

    public string mpos_transactsibsid { get; set; }

    public DateTime? mpos_transacttimestamp { get; set; }

    public string mpos_bankinfo { get; set; }

    public string mpos_cardlabel { get; set; }

    public string mpos_cardholder { get; set; }

    public string mpos_cardPAN { get; set; }

    /// <summary>
    /// mpos_status and mpos_completed are separate bool? flags and mpos_result is a short?, so each
    /// can be null or disagree with the others.
    /// </summary>
    public bool? mpos_status { get; set; }

    public short? mpos_result { get; set; }

    public bool? mpos_completed { get; set; }

    public string mpos_obs { get; set; }

    public Guid? mpos_opinsert { get; set; }

    public DateTime? mpos_dtinsert { get; set; }

    public int? mpos_devid { get; set; }

    public virtual spoindusers spoindusers { get; set; }
}
}
