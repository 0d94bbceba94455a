/*
 * Adds labelled properties to the partial class cmintegracoes and links it through MetadataType to
 * cmintegracoesExtended, whose properties carry only attributes. Data-annotation consumers such as
 * MVC labels and validation look up each property of cmintegracoes by name in the metadata class
 * and use the attributes found there. An attribute on the metadata class therefore takes effect
 * only where cmintegracoes has a property of the same name.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.ComponentModel.DataAnnotations;       
    [MetadataType(typeof(cmintegracoesExtended))]
    public partial class cmintegracoes
    {
        [Display(Name = "Endereço de endpoint para receber ficheiro")]
        public string int_endpointGetFile { get; set; }
        [Display(Name = "Endereço de endpoint para envio de ficheiro")]
        public string int_endpointSendFile { get; set; }
        [Display(Name = "Parâmetros")]
        public string int_endpointParametersFile { get; set; }
        [Display(Name = "Integração ligada")]
        public bool ativo { get; set; }
        [Display(Name = "Endereço de endpoint para receber respostas da AMA")]
        public string int_endpointBdDCallback { get; set; }
        /// <summary>
        /// testeLog has no Display attribute, so label helpers fall back to the property name
        /// testeLog.
        /// </summary>
        public string testeLog { get; set; }

        /// <summary>
        /// int_area and area both show the label "Área", so on one form they cannot be told apart
        /// by label alone.
        /// </summary>
        [Display(Name = "Área")]
        public Nullable<int> int_area { get; set; }
        [Display(Name = "Área")]
        public string area { get; set; }
    }

    /// <summary>
    /// Nothing reads or writes these properties as data; only their names, types and attributes
    /// matter through the MetadataType link.
    /// </summary>
    public class cmintegracoesExtended
    {
        /// <summary>
        /// This label matches the one on ativo in cmintegracoes, but an attribute here applies only
        /// to a property named int_ativo.
        /// </summary>
        [Display(Name = "Integração ligada")]
        public bool int_ativo { get; set; }
        /// <summary>
        /// {0} is replaced by the display name, so a missing value reports "O campo Descrição é de
        /// preenchimento obrigatório".
        /// </summary>
        [Display(Name = "Descrição")]
        [Required(ErrorMessage = "O campo {0} é de preenchimento obrigatório")]
        public string int_descricao { get; set; }
        [Display(Name = "Endereço de endpoint para receber dados")]
        public string int_endpointGET { get; set; }
        [Display(Name = "Endereço de endpoint para envio de dados")]
        public string int_endpointSET { get; set; }
        [Display(Name = "Endereço de endpoint para receber ficheiros")]
        public string int_endpoint3 { get; set; }
        [Display(Name = "Utilizador")]
        public string int_username { get; set; }
        [Display(Name = "Senha")]
        public string int_password { get; set; }
        [Display(Name = "Parâmetros")]
        public string int_parametros { get; set; }
        [Display(Name = "Operador")]
        public string int_opmodified { get; set; }
        [Display(Name = "Data")]
        public System.DateTime int_dtmodified { get; set; }
    }
}
