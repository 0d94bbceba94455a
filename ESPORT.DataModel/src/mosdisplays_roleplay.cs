/*
 * Holds one mosdisplays_roleplay entry: a Guid id, optional Guids drl_dplid and drl_sldid,
 * optional order and duration ints, two strings, insert and modify stamps, and references to one
 * mosdisplays, one mosdisplays_slides and two spoindusers objects.
 */
using System;

namespace ESPORT.DataModel
{
public partial class mosdisplays_roleplay
{
    public Guid drl_id { get; set; }

    public Guid? drl_dplid { get; set; }

    public Guid? drl_sldid { get; set; }

    public int? drl_ordem { get; set; }

    public int? drl_duracao { get; set; }

    /// <summary>
    /// drl_inicio and drl_termino are strings, not DateTime?, so no format is enforced and sorting
    /// them as text need not match any time order.
    /// </summary>
    public string drl_inicio { get; set; }

    public string drl_termino { get; set; }

    public Guid? drl_opinsert { get; set; }

    public DateTime? drl_dtinsert { get; set; }

    public Guid? drl_opmodified { get; set; }

    public DateTime? drl_dtmodified { get; set; }

    public virtual mosdisplays mosdisplays { get; set; }

    public virtual spoindusers spoindusers { get; set; }

    public virtual spoindusers spoindusers1 { get; set; }

    public virtual mosdisplays_slides mosdisplays_slides { get; set; }
}
}
