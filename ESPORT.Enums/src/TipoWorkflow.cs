/*
 * Three plain values, and Ambos is 2, not a bitwise combination of the other two.
 */
namespace ESPORT.Enums
{
    public enum TipoWorkflow
    {
        Individuos  = 0,
        Entidade    = 1,
        Ambos       = 2,
    }
}
