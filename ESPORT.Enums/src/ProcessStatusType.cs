/*
 * Process states numbered 0 to 4; a default value, 0, reads as Iniciado.
 */
namespace ESPORT.Enums
{
    public enum ProcessStatusType
    {
        Iniciado = 0,
        Terminado = 1,
        Cancelado = 2,
        Falhou = 3,
        Interrompido = 4
    }
}
