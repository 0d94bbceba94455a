/*
 * Holds one image record for a portalbilpacotes entry: an int id, an optional int
 * PortalBilPacotesId, raw image bytes with MIME type, file name, title and description strings,
 * insert and modify stamps, and references to one portalbilpacotes and two spoindividuos objects.
 */
using System;

namespace ESPORT.DataModel
{
public partial class portalbilpacotes_images
{
    public int Id { get; set; }

    public int? PortalBilPacotesId { get; set; }

    /// <summary>
    /// An auto-property stores the array reference it is given, so later changes to that array
    /// through another variable show up here too.
    /// </summary>
    public byte[] Image { get; set; }

    public string MimeType { get; set; }

    public string FileName { get; set; }

    public string ImageTitle { get; set; }

    public string ImageDescription { get; set; }

    public DateTime? DtInserted { get; set; }

    public Guid? OpInserted { get; set; }

    public DateTime? DtModified { get; set; }

    public Guid? OpModified { get; set; }

    public virtual portalbilpacotes portalbilpacotes { get; set; }

    public virtual spoindividuos spoindividuos { get; set; }

    public virtual spoindividuos spoindividuos1 { get; set; }
}
}
