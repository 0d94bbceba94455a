/*
 * Holds a Guid id, two strings and seven collections of medexamemedico, each given an empty
 * HashSet by its property initializer, so they can be used right after construction without any
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
public partial class medobservacoes
{
    public Guid mobs_id { get; set; }

    public string mobs_quadro { get; set; }

    public string mobs_obs { get; set; }

    /// <summary>
    /// Seven collections of the same element type, matching the seven medobservacoes references on
    /// medexamemedico; nothing here updates the other side of a link, so callers keep both sides
    /// consistent.
    /// </summary>
    public virtual ICollection<medexamemedico> medexamemedico { get; set; } = new HashSet<medexamemedico>();

    public virtual ICollection<medexamemedico> medexamemedico1 { get; set; } = new HashSet<medexamemedico>();

    public virtual ICollection<medexamemedico> medexamemedico2 { get; set; } = new HashSet<medexamemedico>();

    public virtual ICollection<medexamemedico> medexamemedico3 { get; set; } = new HashSet<medexamemedico>();

    public virtual ICollection<medexamemedico> medexamemedico4 { get; set; } = new HashSet<medexamemedico>();

    public virtual ICollection<medexamemedico> medexamemedico5 { get; set; } = new HashSet<medexamemedico>();

    public virtual ICollection<medexamemedico> medexamemedico6 { get; set; } = new HashSet<medexamemedico>();
}
}
