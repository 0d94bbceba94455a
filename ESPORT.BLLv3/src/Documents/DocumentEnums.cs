namespace ESPORT.BLLv3
{
    /// <summary>
    /// Layouts a caller may ask for by name; Documents maps them onto the printing layouts
    /// 110, 104 and 109. Numbered above the printing layouts so that no printing layout is taken
    /// for one of them.
    /// </summary>
    public enum DocumentLayout : short
    {
        PURO = 100,
        VIA01 = 101,
        VIAS = 102
    }

    /// <summary>
    /// Printing layout of a document requested through DocumentInputParameters.DocumentLayout, numbered as
    /// spotdocumentos.tdo_layout is: the printing layout plus 100, which Documents takes off.
    /// </summary>
    public enum LayoutTypes : short
    {
        A4 = 100 + (short)Shared.Printing.EPrint.Interfaces.DocumentType.ClassicoA4Galtalor
    }

    /// <summary>
    /// What DocumentInputParameters.DocumentReturnType asks the printer for.
    /// </summary>
    public enum DocumentReturnTypes : short
    {
        Colocar_Meio_Pagamento_Caixa_ND_Certidao_Inscricao = (short)Shared.Printing.EPrint.Interfaces.ResultType.Stream
    }
}
