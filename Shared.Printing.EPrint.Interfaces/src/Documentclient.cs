namespace Shared.Printing.EPrint.Interfaces
{
    /// <summary>
    /// Dados do Cliente
    /// </summary>
    public class Documentclient
    {
        /// <summary>
        /// Backing field holding the raw value; the getter below may show a different text than
        /// what was stored.
        /// </summary>
        private string pnif;

        /// <summary>
        /// Nome do Cliente atual
        /// </summary>
        public string nomeCliente { get; set; }
        /// <summary>
        /// Morada do Cliente atual
        /// </summary>
        public string moradaCliente { get; set; }
        /// <summary>
        /// Telefone 1 do Cliente atual
        /// </summary>
        public string telefone1Cliente { get; set; }
        /// <summary>
        /// Telefone 2 do Cliente atual
        /// </summary>
        public string telefone2Cliente { get; set; }
        /// <summary>
        /// EmailC iente do Cliente atual
        /// </summary>
        public string eMailCliente { get; set; }
        /// <summary>
        /// Nif do Cliente atual
        /// </summary>
        public string nifCliente
        {
            // The generic final-consumer tax number is shown as "Consumidor Final" instead of the
            // digits. The match is exact and case-sensitive, so a value without the PT prefix or
            // with spaces is printed unchanged. Null passes through as null.
            get
            {
                return pnif == "PT999999990" ? "Consumidor Final" : pnif;
            }
            set
            {
                // Stored as given, so serialisation round-trips the raw number, not the display
                // text.
                pnif = value;
            }
        }
        /// <summary>
        /// Associado a referência do cliente (número nif ou não preenchido) para compor o NIF da declaração modelo 10 (9+). A informação tem de ser preenchida de acordo com as seguintes regras: 
        /// Se código do cliente estiver preenchido, o "nifPais" tem de estar preenchido;
        /// Se código do cliente estiver preenchido e o nifPais estiver preenchido com PT, o "nifNumero" representa o NIF do cliente que tem de cumprir os requisitos a NIF;
        /// Caso "nifPais" estiver preenchido com outro país o campo "nifNumero" corresponde ao NIF atribuido pelo respetivo pais o nao existe validação deste campo no caso de ser preenchido com outro país.
        /// Em qualquer situação o campo "nifCliente" vai estar preechido com PT+NIF quando existir validação dos números ("nifNumero").
        /// </summary>
        public string nifPais { get; set; }
        /// <summary>
        /// Associado a referência do cliente (número nif ou não preenchido) para compor o NIF da declaração modelo 10 (9+). A informação tem de ser preenchida de acordo com as seguintes regras: 
        /// Se código do cliente estiver preenchido, o "nifPais" tem de estar preenchido;
        /// Se código do cliente estiver preenchido e o nifPais estiver preenchido com PT, o "nifNumero" representa o NIF do cliente que tem de cumprir os requisitos a NIF;
        /// Caso "nifPais" estiver preenchido com outro país o campo "nifNumero" corresponde ao NIF atribuido pelo respetivo pais o nao existe validação deste campo no caso de ser preenchido com outro país.
        /// Em qualquer situação o campo "nifCliente" vai estar preechido com PT+NIF quando existir validação dos números ("nifNumero").
        /// </summary>
        public string nifNumero { get; set; }
        /// <summary>
        /// Código postal do Cliente atual
        /// </summary>
        public string codigoPostalCliente { get; set; }
        /// <summary>
        /// Referencia Multibanco do Cliente atual
        /// </summary>
        public string referenciaMBCliente { get; set; }
        /// <summary>
        /// Utilização Livre da Referencia Multibanco do Cliente atual
        /// </summary>
        public string referenciaMBUtilizacaoLivreCliente { get; set; }
        /// <summary>
        /// Valor a pagar na Referencia Multibanco do Cliente atual
        /// </summary>
        public decimal? referenciaMBValor { get; set; }

        /// <summary>
        /// Número do Cliente atual
        /// </summary>
        public int? numeroCliente { get; set; }
        /// <summary>
        /// Escola do Cliente atual
        /// </summary>
        public string escolaCliente { get; set; }
        /// <summary>
        /// Turma do Cliente atual
        /// </summary>
        public string turmaCliente { get; set; }
        /// <summary>
        /// Ano do Cliente atual
        /// </summary>
        public int? anoCliente { get; set; }
    }
}
