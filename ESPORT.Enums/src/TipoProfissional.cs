/*
 * Pairs each professional kind with display and description text; Empty is 0 and shows a single
 * space, so an unset value renders blank.
 */
using ESPORT.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    public enum TipoProfissional
    {
        [Display(Name = " ")]
        [Description(" ")]
        Empty = 0,
        
        [Display(Name = "Personal trainer")]
        [Description("Personal trainer")]
        PersonalTrainer = 1,
    }
}
