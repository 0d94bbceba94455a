/*
 * Holds an area record as five settable properties, an int IdArea and four strings, with no logic
 * or validation.
 */
using System.Xml.Serialization;

namespace Shared.Integration.Lorriria.Erp.Data
{
    public class LorririaErpAreaFact
    {
        public int IdArea { get; set; }
        public string Area { get; set; }
        public string CodAplic { get; set; }
        public string CodPerPag { get; set; }
        public string PerPag { get; set; }
    }
}
