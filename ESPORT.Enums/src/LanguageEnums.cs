/*
 * LanguageTypes pairs each language with a culture code in its Description and a native-language
 * name in Display. NotOndeTypes is a plain list numbered 0 to 5 with no attributes.
 */
using ESPORT.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum LanguageTypes
    {
        [Display(Name = "Português")]
        [Description("pt-PT")]
        PT = 0,
        [Display(Name = "English")]
        [Description("en-GB")]
        GB = 1,
        [Display(Name = "Español")]
        [Description("es-ES")]
        ES = 2,
    }

    public enum NotOndeTypes
    {
        I = 0,
        E = 1,
        A = 2,
        P = 3,
        Centers = 4,
        All = 5
    }
}
