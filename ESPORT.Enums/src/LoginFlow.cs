/*
 * Two login-flow points, numbered 0 and 1, with no display attributes.
 */
namespace ESPORT.Enums
{
    public enum LoginFlow
    {
        AntesDePagar = 0,
        AntesDeEscolherPlano = 1
    }
}
