/*
 * Values start at 1, so a default zero value matches no member.
 */
using ESPORT.Resources;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    public enum VoucherTypes
    {
        Todos = 1,
        Escolha = 2,
        PorQuantidade = 3,
    }
}
