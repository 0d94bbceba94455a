/*
 * Adds to the partial ClientePRI the customer properties the integrators use. Properties marked
 * XmlIgnore forward to the fields codigo, nome, morada, outrasMoradas, cidade, cpostal and
 * telefone. The rest store their own values.
 */
namespace Shared.Integration.WsPrimavera.wsPri
{
    using System.Xml.Serialization;

    /// <summary>
    /// The customer fields the integrators use; those the PS950 schema already carries read and
    /// write its fields.
    /// </summary>
    public partial class ClientePRI
    {
        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing these forwarding properties as elements of
        /// their own.
        /// </summary>
        [XmlIgnore] public string Codigo { get => codigo; set => codigo = value; }
        [XmlIgnore] public string Nome { get => nome; set => nome = value; }
        [XmlIgnore] public string Morada { get => morada; set => morada = value; }
        /// <summary>
        /// Morada2 reads and writes outrasMoradas.
        /// </summary>
        [XmlIgnore] public string Morada2 { get => outrasMoradas; set => outrasMoradas = value; }
        /// <summary>
        /// Localidade reads and writes cidade, and CodigoPostal reads and writes cpostal.
        /// </summary>
        [XmlIgnore] public string Localidade { get => cidade; set => cidade = value; }
        [XmlIgnore] public string CodigoPostal { get => cpostal; set => cpostal = value; }
        [XmlIgnore] public string Telefone { get => telefone; set => telefone = value; }
        /// <summary>
        /// From here on the properties have no XmlIgnore and keep their own values.
        /// </summary>
        public string Descricao { get; set; }
        public string NomeFiscal { get; set; }
        public string Moeda { get; set; }
        public string NumContribuinte { get; set; }
        public string Pais { get; set; }
        public string Distrito { get; set; }
        /// <summary>
        /// PessoaSingular defaults to false when never set.
        /// </summary>
        public bool PessoaSingular { get; set; }
        public string CondPag { get; set; }
        public string EnderecoWeb { get; set; }
        public string ModoPag { get; set; }
    }
}
