using System.ComponentModel;
using ESPORT.Attributes;

namespace ESPORT.Enums
{
    /// <summary>
    /// Lists which lookup list supplies a question's options. The members line up with lookups such
    /// as postal codes, gender and document types.
    /// </summary>
    [WebServiceIncluded]
    public enum FormulariosTiposQueries : short
    {
        [Description("Códigos Postais")] PostalCodes = 0,
        [Description("Estado Civil")] MaritalStatus = 1,
        [Description("Género")] Gender = 2,
        [Description("Habilitações Literárias")] Education = 3,
        [Description("Países")] Countries = 4,
        [Description("Parentescos")] Relationships = 5,
        [Description("Tipo de Documento")] DocTypes = 6

    }
}
