/*
 * Numbers the contact channels 0 to 9 as int, with explicit values that survive reordering.
 */
namespace ESPORT.Enums
{
    public enum FormaContacto
    {
        Telefone = 0,
        
        SMS = 1,

        Carta = 2,

        Pessoal = 3,

        eMail = 4,

        Facebook = 5,

        Sitio = 6,

        Interna = 7,
        Internet = 8,
        Plataforma = 9,
    }
}
