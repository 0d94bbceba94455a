/*
 * One member, valued 1, with a Portuguese Description; the default value 0 names no source.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    public enum MailSource
    {
        [Description("Atualização de Dados")]
        DataUpdate = 1
    }
}
