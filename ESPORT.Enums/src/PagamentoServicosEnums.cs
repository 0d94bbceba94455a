using ESPORT.Attributes;

namespace ESPORT.Enums
{
    /// <summary>
    /// No values are given, so the order sets the numbers: CheckDigit 0, Tranches 1, Ficheiro 2.
    /// </summary>
    public enum PagServFormaValidacao
    {
        CheckDigit,
        Tranches,
        Ficheiro,
        DataLimitePagamento,
        Documentos_Recibos,
        Nenhuma,
        A,
    }

    [WebServiceIncluded]
    public enum PagServStatus
    {
        /// <summary>
        /// Implicit numbering makes PorPagar 0, the default. Adding new entries only at the end
        /// keeps stored values stable.
        /// </summary>
        PorPagar,
        Concluido,
        Expirado,
        Cancelado,
        Pendente//Usado para contornar as vendas antes do E50 estar a funcionar comunicar as de webrefs
    }
}
