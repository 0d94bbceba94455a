/*
 * Holds one mosdisplays_slides record: a Guid id, many strings, an optional bool? status and title
 * flag, optional short and int sizes, insert and modify stamps and two spoindusers references. Its
 * mosdisplays_roleplay collection starts as an empty HashSet.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
public partial class mosdisplays_slides
{
    public Guid sld_id { get; set; }

    public string sld_name { get; set; }

    public string sld_tiposlide { get; set; }

    public string sld_layoutpredef { get; set; }

    /// <summary>
    /// sld_status is bool? and sld_nfotos is short?, so both may be null as well as hold a value.
    /// </summary>
    public bool? sld_status { get; set; }

    public short? sld_nfotos { get; set; }

    public int? sld_baraltura { get; set; }

    /// <summary>
    /// sld_barcor, the title and font fields, both image fields and sld_backcor are all plain
    /// strings; this class stores whatever text it is given without checking format.
    /// </summary>
    public string sld_barcor { get; set; }

    public string sld_barlogotipo { get; set; }

    public bool? sld_titvisivel { get; set; }

    public int? sld_titaltura { get; set; }

    public string sld_titcor { get; set; }

    public string sld_titfontnome { get; set; }

    public string sld_titfontcor { get; set; }

    public int? sld_titfonttamanho { get; set; }

    public string sld_imagemfundo { get; set; }

    /// <summary>
    /// sld_imagemfundo and sld_imagemfundo2 are independent; either can be set while the other is
    /// null.
    /// </summary>
    public string sld_imagemfundo2 { get; set; }

    public string sld_backcor { get; set; }

    public string sld_marquee { get; set; }

    public Guid? sld_opinsert { get; set; }

    public DateTime? sld_dtinsert { get; set; }

    public Guid? sld_opmodified { get; set; }

    public DateTime? sld_dtmodified { get; set; }

    /// <summary>
    /// Initialized to an empty set here, so an instance built with new never has a null collection
    /// unless a caller sets one.
    /// </summary>
    public virtual ICollection<mosdisplays_roleplay> mosdisplays_roleplay { get; set; } = new HashSet<mosdisplays_roleplay>();

    public virtual spoindusers spoindusers { get; set; }

    public virtual spoindusers spoindusers1 { get; set; }
}
}
