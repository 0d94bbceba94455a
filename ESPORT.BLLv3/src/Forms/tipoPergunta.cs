namespace ESPORT.Enums
{
    /// <summary>
    /// Bounds of the question types (FormulariosTiposPergunta) that the code maps onto member-record
    /// fields: from CSharp up to, not including, Native.
    /// </summary>
    public enum tipoPergunta : short
    {
        CSharp = FormulariosTiposPergunta.IndNomeCompleto,
        Native = FormulariosTiposPergunta.Alfanumerico
    }
}
