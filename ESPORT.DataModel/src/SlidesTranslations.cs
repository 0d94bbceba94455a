/*
 * Per-country text for a slide: a nullable int SlideId of the same type as Slides.Id, a translated
 * title and description, and nullable insert and modify audit fields.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class SlidesTranslations
    {
        public int Id { get; set; }
        public Nullable<int> SlideId { get; set; }
        public string CountryId { get; set; }
        public string SlideTitle { get; set; }
        public string SlideDescription { get; set; }
        public Nullable<Guid> OpInserted { get; set; }
        public Nullable<DateTime> DtInserted { get; set; }
        public Nullable<Guid> OpModified { get; set; }
        public Nullable<DateTime> DtModified { get; set; }
    }
}
