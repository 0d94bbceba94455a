
/*
 * Declares an empty class whose parameterless constructor does nothing and which has no members.
 */
namespace ESPORT.DataModel
{
    public class spofacturacaoprestadores_justificacaoExtended
    {
        public spofacturacaoprestadores_justificacaoExtended()
        {
        }
    }
}
