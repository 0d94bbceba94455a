/*
 * Holds up to five tax rows for a document as numbered groups of properties (no suffix, then 1 to
 * 4) instead of a collection. Each group has a base amount, rate, description, value, type and
 * region. Unused groups keep decimal zeros and null strings, while every region starts as "PT".
 * Header carries these as its DocumentIva array.
 */
namespace Shared.Printing.EPrint.Interfaces
{
    public class Documentiva
    {
        //incidencia / taxa 
        public decimal incidenciaIva { get; set; }
        public decimal percentagemIva { get; set; }
        public string descricaoIva { get; set; }
        public decimal valorIva { get; set; }
        public string tipoIva { get; set; }
        /// <summary>
        /// The initializer is what makes a new instance report PT. Assigning null later stores
        /// null, not PT.
        /// </summary>
        private string _regiaoIVA = "PT";
        /// <summary>
        /// The attribute sets nothing by itself. It only declares PT as the default to tools, and a
        /// serializer that honours it, such as XmlSerializer, may omit the value when it equals PT.
        /// </summary>
        [System.ComponentModel.DefaultValue("PT")]
        public string regiaoIVA
        {
            get
            {
                return _regiaoIVA;
            }
            set
            {
                _regiaoIVA = value;
            }
        }
        /// <summary>
        /// Second tax row. It copies the first group's layout and PT default, as do rows 2 to 4, so
        /// changes to one group usually belong in all five.
        /// </summary>
        public decimal incidenciaIva1 { get; set; }
        public decimal percentagemIva1 { get; set; }
        public string descricaoIva1 { get; set; }
        public decimal valorIva1 { get; set; }
        public string tipoIva1 { get; set; }
        private string _regiaoIVA1 = "PT";
        [System.ComponentModel.DefaultValue("PT")]
        public string regiaoIVA1
        {
            get
            {
                return _regiaoIVA1;
            }
            set
            {
                _regiaoIVA1 = value;
            }
        }
        public decimal incidenciaIva2 { get; set; }
        public decimal percentagemIva2 { get; set; }
        public string descricaoIva2 { get; set; }
        public decimal valorIva2 { get; set; }
        public string tipoIva2 { get; set; }
        private string _regiaoIVA2 = "PT";
        [System.ComponentModel.DefaultValue("PT")]
        public string regiaoIVA2
        {
            get
            {
                return _regiaoIVA2;
            }
            set
            {
                _regiaoIVA2 = value;
            }
        }
        public decimal incidenciaIva3 { get; set; }
        public decimal percentagemIva3 { get; set; }
        public string descricaoIva3 { get; set; }
        public decimal valorIva3 { get; set; }
        public string tipoIva3 { get; set; }
        private string _regiaoIVA3 = "PT";
        [System.ComponentModel.DefaultValue("PT")]
        public string regiaoIVA3
        {
            get
            {
                return _regiaoIVA3;
            }
            set
            {
                _regiaoIVA3 = value;
            }
        }
        public decimal incidenciaIva4 { get; set; }
        public decimal percentagemIva4 { get; set; }
        public string descricaoIva4 { get; set; }
        public decimal valorIva4 { get; set; }
        public string tipoIva4 { get; set; }
        private string _regiaoIVA4 = "PT";
        [System.ComponentModel.DefaultValue("PT")]
        public string regiaoIVA4
        {
            get
            {
                return _regiaoIVA4;
            }
            set
            {
                _regiaoIVA4 = value;
            }
        }
    }
}
