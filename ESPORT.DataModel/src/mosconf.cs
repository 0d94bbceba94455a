/*
 * Holds one mosconf entry: an int id, several string fields, optional int limits, group and order,
 * an optional bool? flag, insert and modify stamps, and references to two spoindusers objects and
 * one mosconfgrp.
 */
using System;

namespace ESPORT.DataModel
{
public partial class mosconf
{
    public int mos_id { get; set; }

    public string mos_desc { get; set; }

    /// <summary>
    /// mos_valor is always a string, whatever mos_tipo holds, so any conversion to a typed value
    /// happens outside this class.
    /// </summary>
    public string mos_valor { get; set; }

    public string mos_tipo { get; set; }

    public int? mos_maximo { get; set; }

    public int? mos_grupo { get; set; }

    public int? mos_ordem { get; set; }

    public string mos_possiveis { get; set; }

    public bool? mos_obrigatorio { get; set; }

    public Guid? mos_opinsert { get; set; }

    public DateTime? mos_dtinsert { get; set; }

    public Guid? mos_opmodified { get; set; }

    public DateTime? mos_dtmodified { get; set; }

    public virtual spoindusers spoindusers { get; set; }

    public virtual spoindusers spoindusers1 { get; set; }

    public virtual mosconfgrp mosconfgrp { get; set; }
}
}
