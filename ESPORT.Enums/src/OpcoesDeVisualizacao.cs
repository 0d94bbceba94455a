/*
 * Four view options numbered 1 to 4, each labelled by a Portuguese Description; numbering from 1
 * leaves the default 0 without a member.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    public enum OpcoesDeVisualizacao
    {
        [Description("Gestor de Instalação Desportiva/Clube")]
        GestorDeClube = 1,
        [Description("Profissional de Fitness")]
        ProfissionalDeFitness = 2,
        [Description("Profissional de outras modalidades")]
        ProfissionalDeOutrasModalidades = 3,
        [Description("Personalizar")]
        Personalizar = 4
    }
}
