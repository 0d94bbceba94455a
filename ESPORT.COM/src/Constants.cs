/*
 * Numeric codes for message classes and communication types. CommTypes values are cast to short
 * when passed to CreateMessage.
 */
namespace ESPORT.COM
{
    public enum ComClass
    {
        Interativo = 1,
        Geral = 2,
        KPI = 3,
        Transacional = 4,
        Personalizado = 5
    };
    public enum CommTypes : short {
        Interativos = 1,
        Gerais = 2,
        KPI = 3,
        Transacional = 4,
        Personalizados = 5,
    };
}
