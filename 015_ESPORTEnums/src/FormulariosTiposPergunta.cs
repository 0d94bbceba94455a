using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using ESPORT.Attributes;

namespace ESPORT.Enums
{
    /// <summary>
    /// Values are grouped in numbered bands: basic text and layout from 0, choices from 20, dates
    /// and times from 40, numbers from 60, files from 80, citizen-card fields from 101, composed
    /// fields from 141 and individual record fields from 200. New members should go into the band
    /// of their kind.
    /// </summary>
    [WebServiceIncluded]
    public enum FormulariosTiposPergunta : short
    {
        [Description("Texto Simples")] Texto = 0,
        [Description("Título 1")] Titulo1 = 1,
        [Description("Título 2")] Titulo2 = 2,
        [Description("Título 3")] Titulo3 = 3,
        [Description("Pergunta Aberta")] PerguntaAberta = 4,
        [Description("Separador de linha")] Separador = 5,
        [Description("Senha de Acesso")] Password = 6,
        /// <summary>
        /// Shares the label of Password, so Description alone cannot tell the two apart.
        /// </summary>
        [Description("Senha de Acesso")] ConfirmPassword = 7,
        [Description("Escolha Sim/Não")] SimNao = 20,
        [Description("Escolha Única")] EscolhaUnica = 21,
        [Description("Escolha Múltipla")] EscolhaMultipla = 22,
        [Description("Data")] Data = 40,
        [Description("Data / Hora")] DataHora = 41,
        [Description("Intervalo de Datas")] IntervaloDeDatas = 42,
        [Description("Hora")] Hora = 43,
        [Description("Intervalo de Horas")] IntervaloDeHoras = 44,
        [Description("Valor Inteiro")] ValorInteiro = 60,
        [Description("Valor Decimal")] ValorDecimal = 61,
        [Description("Valor Monetário")] ValorMonetario = 62,
        [Description("Percentagem")] Percentagem = 63,
        [Description("Envio de Ficheiros")] EnvioDeFicheiros = 80,
        /// <summary>
        /// Members 101 to 134 carry an AmaNameSpace URI for each citizen-card attribute. The URI,
        /// not the label, names the matching data element, so it must stay exactly as written.
        /// </summary>
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NIC")][Description("Identificação Civil")] NIC = 101,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/DataNascimento")][Description("Data de Nascimento")] DataNascimento = 102,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NomeCompleto")][Description("Nome Completo")] NomeCompleto = 103,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NIF")][Description("Identificação Fiscal")] NIF = 104,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NISS")][Description("Identificação na Seg. Social")] NISS = 105,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NSNS")][Description("Identificação no Serviço Nacional Saúde")] NSNS = 106,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/Nacionalidade")][Description("Nacionalidade")] Nacionalidade = 107,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/Foto")][Description("Foto")] Foto = 108,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/DataValidade")][Description("Data de Validade")] DataValidade = 109,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/Altura")][Description("Altura")] Altura = 110,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NomeProprioPai")][Description("Nome Próprio do Pai")] NomeProprioPai = 111,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NomeApelidoPai")][Description("Apelido do Pai")] NomeApelidoPai = 112,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NomeProprioMae")][Description("Nome Próprio da Mãe")] NomeProprioMae = 113,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NomeApelidoMae")][Description("Apelido da Mãe")] NomeApelidoMae = 114,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NoDocumento")][Description("Número do Documento")] NoDocumento = 115,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/DataEmissao")][Description("Data de Emissão")] DataEmissao = 116,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/Distrito")][Description("Distrito")] Distrito = 117,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/Concelho")][Description("Concelho")] Concelho = 118,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/Freguesia")][Description("Freguesia")] Freguesia = 119,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/AbrTipoDeVia")][Description("Abreviatura de Tipo de Via")] AbrTipoDeVia = 120,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/TipoDeVia")][Description("Tipo de Via")] TipoDeVia = 121,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/DesignacaoDaVia")][Description("Designação da Via")] DesignacaoDaVia = 122,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/AbrTipoEdificio")][Description("Abreviatura do Tipo de Edifício")] AbrTipoEdificio = 123,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/TipoEdificio")][Description("Tipo de Edifício")] TipoEdificio = 124,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NumeroPorta")][Description("Número de Porta")] NumeroPorta = 125,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/Andar")][Description("Andar")] Andar = 126,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/Lado")][Description("Lado")] Lado = 127,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/Lugar")][Description("Lugar")] Lugar = 128,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/Localidade")][Description("Localidade")] Localidade = 129,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/CodigoPostal4")][Description("Código Postal 4 digitos")] CodigoPostal4 = 130,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/CodigoPostal3")][Description("Código Postal 3 digitos")] CodigoPostal3 = 131,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/LocalidadePostal")][Description("Localidade Postal")] LocalidadePostal = 132,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/CorreioElectronico")][Description("Correio Electrónico")] CorreioElectronico = 133,
        [AmaNameSpace("http://interop.gov.pt/MDC/Cidadao/NumeroTelemovel")][Description("Número Telemóvel")] NumeroTelemovel = 134,
        /// <summary>
        /// Members 141 to 144 have no AmaNameSpace, and their labels describe combinations of the
        /// separate fields above.
        /// </summary>
        [Description("Nome Pai Completo")] NomePaiCompleto = 141,
        [Description("Nome Mãe Completo")] NomeMaeCompleto = 142,
        [Description("Morada Completa")] MoradaCompleta = 143,
        [Description("Código Postal Completo")] CodigoPostalCompleto = 144,
        //Individuo
        [Description("Nome completo")] IndNomeCompleto = 200,
        /// <summary>
        /// The 200 band has no member at 204, so numbers here are not contiguous.
        /// </summary>
        [Description("NIF")] IndNIF = 201,
        [Description("NIF - País")] IndNIFPais = 202,
        [Description("Foto")] IndFoto = 203,
        [Description("Email")] IndEmail = 205,
        [Description("2º Email")] IndEmail2 = 206,
        [Description("Nº de contacto")] IndTelemovel = 207,
        [Description("2º nº de contacto")] IndTelemovel2 = 208,
        [Description("Morada")] IndMorada = 209,
        [Description("Morada (cont.)")] IndMorada2 = 210,
        [Description("Cód. Postal")] IndCodPostal = 211,
        [Description("Data de nascimento")] IndDataNasc = 212,
        [Description("Encarregado de educação")] IndEncEducacao = 213,
        [Description("Telefone de urgência")] IndTelUrgencia = 214,
        [Description("Género")] IndGenero = 215,
        [Description("Estado Civil")] IndEstCivil = 216,
        [Description("Tipo de documento")] IndTipoDocumento = 217,
        [Description("Nº de documento")] IndNumDocumento = 218,
        [Description("Profissão")] IndProfissao = 219,
        [Description("Habilitações")] IndHabilitacoes = 220,
        [Description("IBAN")] IndNIB = 221,
        [Description("Titular da conta")] IndTitular = 222,
        [Description("Segmento")] IndSegmento = 223,
        [Description("Termo de responsabilidade")] IndTermoResp = 224,
        [Description("Validade do termo de responsabilidade")] IndTermoRespVal = 225,
        [Description("Centro de Inscrição")] IndCentroInsc = 226,
        [Description("Centro de receita")] IndCentroRec = 227,
        [Description("Parentesco")] IndParentesco = 228,
        [Description("Comprovativo do Segmento")] IndCompSegmento = 229,

        /// <summary>
        /// These certificate fields use an underscore after Ind, unlike the rest of the band.
        /// </summary>
        [Description("Data de emissão do certificado")] Ind_CertEmissao = 230,
        [Description("Data de inicio da validade do certificado")] Ind_CertInicio = 231,
        [Description("Tipo de certificado")] Ind_CertTipo = 232,
        [Description("Identificação do certificado")] Ind_CertId = 233,
        [Description("Data de término da validade do certificado")] Ind_CertTermino = 234,
        [Description("Número de sócio")] IndSocioN = 235,

    }
}
