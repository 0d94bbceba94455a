using System.ComponentModel;
using ESPORT.Attributes;

namespace ESPORT.Enums
{
    /// <summary>
    /// Lists how a form question's options are laid out. Values start at zero, so an unset field
    /// means RadioButton.
    /// </summary>
    [WebServiceIncluded]
    public enum FormulariosTiposLayout : short
    {
        [Description("Botões de Selecção")] RadioButton = 0,
        [Description("Botões de Escolha")] Checkbox = 1,
        [Description("Caixa de Selecção")] Dropdown = 2,
        [Description("Interruptor")] Switch = 3,
        [Description("Auto-completar")] Typeahead = 4,
        /// <summary>
        /// Other names of the layouts above, with the same numbers and labels.
        /// </summary>
        [Description("Caixa de Selecção")] Combo = Dropdown,
        [Description("Botões de Selecção")] Radio = RadioButton,
        [Description("Auto-completar")] AutoComplete = Typeahead,
    }
}
