/*
 * Numbers the query kinds 0 to 14 as short values, each with a Description. From PostalCodes to
 * DocTypes, the Description is a Portuguese label. From Distrito_Concelho on, the Description
 * repeats the member name exactly, including case, so PAIS, Pais and Paises (9, 11 and 12) differ
 * only in spelling and case.
 */
using System.ComponentModel;
using ESPORT.Attributes;

namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum FormulariosTiposQueries : short
    {
        [Description("Códigos Postais")] PostalCodes = 0,
        [Description("Estado Civil")] MaritalStatus = 1,
        [Description("Género")] Gender = 2,
        [Description("Habilitações Literárias")] Education = 3,
        [Description("Países")] Countries = 4,
        [Description("Parentescos")] Relationships = 5,
        [Description("Tipo de Documento")] DocTypes = 6,
        /// <summary>
        /// From here the Description is the key of the query row (frmformularios_queries) that the code looks up.
        /// </summary>
        [Description("Distrito_Concelho")] Distrito_Concelho = 7,
        [Description("HistoricoCodigosPostais")] HistoricoCodigosPostais = 8,
        [Description("PAIS")] PAIS = 9,
        [Description("PAISPORTIND")] PAISPORTIND = 10,
        [Description("Pais")] Pais = 11,
        [Description("Paises")] Paises = 12,
        [Description("Personalizada")] Personalizada = 13,
        [Description("StateReasonsAssiduidade")] StateReasonsAssiduidade = 14,
    }
}
