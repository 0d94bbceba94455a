namespace ESPORT.Enums
{
    /// <summary>
    /// Kind of HTML input a form detail (frd_tipocampo) is shown with. 2 is a date: the RGPD export
    /// formats frd_tipocampo 2 as a date; the other numbers are only this list's order.
    /// </summary>
    public enum HTMLFieldsTypes
    {
        HTTextBox = 0,
        HTCheckBox = 1,
        HTDate = 2,
        HTComboBox = 3,
        HTDateRange = 4,
        HTTextNumber = 5
    }
}
