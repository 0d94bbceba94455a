/*
 * Shared constants and a permission lookup table. None of these members is a data contract, so
 * they are never part of a serialized message.
 */
using System.Collections.Generic;

namespace ESPORT.Contracts
{
    public class GeneralConstants
    {
        public const string GaltalorNcont = "500000000";
        public const short MAX_NXPSEMANA = 7;
        public const short MAX_HORARIOS = 28;

        /// <summary>
        /// Maps each permission key to a Portuguese description. Each description ends in a code
        /// list that begins with its own key, for example 8 with "(8/11/12)". The other codes in
        /// that text have no entries of their own.
        /// </summary>
        public static readonly Dictionary<int, string> SPEC_PERMISSIONS = new Dictionary<int, string>()
        {
            { 5, "Permitir alterar preço e/ou desconto na inscrição (5/6)" },
            { 8, "Emitir e alterar o valor de abatimentos e estornos (8/11/12)" },
            { 14, "Permitir a emissão de faturas (14)" },
            { 25, "Efetuar operações com Sócios (25/100)" },
            { 30, "Alterar vagas em horários (30)" },
            { 40, "Apagar utentes da Lista de Espera (40)" },
            { 60, "Efetuar manutenção de pagamentos recorrentes (60)" },
            { 70, "Alterar centro do Utente (70)" },
            { 80, "Permitir desmarcar marcações ou marcar em períodos de encerramento (80/90/91)" }
        };
    }
}
