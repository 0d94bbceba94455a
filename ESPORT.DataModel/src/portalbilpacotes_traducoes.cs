/*
 * Holds one portalbilpacotes_traducoes record: an int id, an optional int tbil_bilid, a string
 * tbil_paisid, text fields, insert and modify stamps, and references to one portalbilpacotes, one
 * spopaises and two spoindusers objects.
 */
using System;

namespace ESPORT.DataModel
{
public partial class portalbilpacotes_traducoes
{
    public int tbil_id { get; set; }

    public int? tbil_bilid { get; set; }

    /// <summary>
    /// tbil_paisid is a string rather than a number or Guid, so it is matched as text by any code
    /// that uses it.
    /// </summary>
    public string tbil_paisid { get; set; }

    public string tbil_titulo { get; set; }

    public string tbil_subtitulo { get; set; }

    public string tbil_texto { get; set; }

    public Guid? tbil_opinsert { get; set; }

    public DateTime? tbil_dtinsert { get; set; }

    public Guid? tbil_opmodified { get; set; }

    public DateTime? tbil_dtmodified { get; set; }

    public string tbil_rodape { get; set; }

    public virtual portalbilpacotes portalbilpacotes { get; set; }

    public virtual spopaises spopaises { get; set; }

    public virtual spoindusers spoindusers { get; set; }

    public virtual spoindusers spoindusers1 { get; set; }
}
}
