namespace ESPORT.Enums
{
    /// <summary>
    /// Representa o tipo de impostos
    /// </summary>
    public enum Tax_Tipo
    {
        /// <summary>
        /// Carregamento is 0, so an unset tax type reads as this value.
        /// </summary>
        Carregamento = 0,
        Pontual = 1,
        Regular = 2
    }
}
