/*
 * Holds one mosdisplays record: a Guid id, name, host, share and code strings, an optional Guid
 * dpl_sala, two resolution-named strings, optional dates, insert and modify stamps, and references
 * to spocentros, sporecintos and two spoindusers objects. Its mosdisplays_roleplay collection
 * starts as an empty HashSet, so entries can be added straight after construction.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
public partial class mosdisplays
{
    public Guid dpl_id { get; set; }

    public string dpl_name { get; set; }

    public string dpl_hostname { get; set; }

    public string dpl_share { get; set; }

    public string dpl_codlocal { get; set; }

    public Guid? dpl_sala { get; set; }

    /// <summary>
    /// dpl_resolucao and dpl_resolpx are both plain strings; no parsing or cross-check between them
    /// happens here.
    /// </summary>
    public string dpl_resolucao { get; set; }

    public string dpl_resolpx { get; set; }

    public DateTime? dpl_dtinstalacao { get; set; }

    public DateTime? dpl_dtultactual { get; set; }

    public Guid? dpl_opinsert { get; set; }

    public DateTime? dpl_dtinsert { get; set; }

    public Guid? dpl_opmodified { get; set; }

    public DateTime? dpl_dtmodified { get; set; }

    public virtual spocentros spocentros { get; set; }

    public virtual spoindusers spoindusers { get; set; }

    /// <summary>
    /// Two separate spoindusers references that can point to the same or different objects.
    /// </summary>
    public virtual spoindusers spoindusers1 { get; set; }

    public virtual sporecintos sporecintos { get; set; }

    public virtual ICollection<mosdisplays_roleplay> mosdisplays_roleplay { get; set; } = new HashSet<mosdisplays_roleplay>();
}
}
