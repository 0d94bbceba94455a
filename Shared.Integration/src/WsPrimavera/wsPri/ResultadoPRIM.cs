namespace Shared.Integration.WsPrimavera.wsPri
{
    using System.Xml.Serialization;

    /// <summary>
    /// Integrado is the service's resultado flag and Mensagem its erro text.
    /// </summary>
    public partial class ResultadoPRIM
    {
        [XmlIgnore] public bool Integrado { get => resultado; set => resultado = value; }
        [XmlIgnore] public string Mensagem { get => erro; set => erro = value; }
    }
}
