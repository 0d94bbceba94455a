namespace Shared.Integration.Lorriria.Data
{
    using Shared.Integration.Interfaces.Data;
    using Shared.Integration.Enums;

    /// <summary>
    ///     SIG datastructure for entity.
    /// </summary>
    public class LorririaGrlEntity
    {
        /// <summary>
        /// Gets or sets the "GrlNumFEnti"
        /// </summary>
        public int GrlNumFEnti { get; set; }

        /// <summary>
        /// Gets or sets the "GrlTpEnti"
        /// </summary>
        public string GrlTpEnti { get; set; }

        /// <summary>
        /// Gets or sets the "GrlNomeFEnti"
        /// </summary>
        public string GrlNomeFEnti { get; set; }

        /// <summary>
        /// Gets or sets the "GrlDtNasc"
        /// </summary>
        public string GrlDtNasc { get; set; }

        /// <summary>
        /// Gets or sets the "GrlSexo"
        /// </summary>
        public string GrlSexo { get; set; }

        /// <summary>
        /// Gets or sets the "GrlCodCNaci"
        /// </summary>
        public string GrlCodCNaci { get; set; }

        /// <summary>
        /// Gets or sets the "GrlNumContrib"
        /// </summary>
        public string GrlNumContrib { get; set; }

        /// <summary>
        /// Gets or sets the "GrlTelefone"
        /// </summary>
        public string GrlTelefone { get; set; }

        /// <summary>
        /// Gets or sets the "GrlEmail"
        /// </summary>
        public string GrlEmail { get; set; }

        /// <summary>
        /// Gets or sets the "GrlTpMorad"
        /// </summary>
        public int GrlTpMorad { get; set; }


        /// <summary>
        /// Gets or sets the "GrlCodTpIdent"
        /// </summary>
        public int GrlCodTpIdent { get; set; }

        /// <summary>
        /// Gets or sets the "GrlNumIdent"
        /// </summary>
        public string GrlNumIdent { get; set; }

        /// <summary>
        /// Gets or sets the "GrlNumMora"
        /// </summary>
        public int GrlNumMora { get; set; }

        /// <summary>
        /// Gets or sets the "GrlDesigRuaResid"
        /// </summary>
        public string GrlDesigRuaResid { get; set; }

        /// <summary>
        /// Gets or sets the "GrlSoNumeroResid"
        /// </summary>
        public int GrlSoNumeroResid { get; set; }

        /// <summary>
        /// Gets or sets the "GrlNumPost"
        /// </summary>
        public int GrlNumPost { get; set; }

        /// <summary>
        /// Gets or sets the "GrlCodPostResid"
        /// </summary>
        public string GrlCodPostResid { get; set; }

        /// <summary>
        /// Gets or sets the "GrlDesigPostResid"
        /// </summary>
        public string GrlDesigPostResid { get; set; }

        /// <summary>
        /// Gets or sets the "GrlCodFregResid"
        /// </summary>
        public string GrlCodFregResid { get; set; }

        /// <summary>
        /// Gets or sets the "GrlDesigFregResid"
        /// </summary>
        public string GrlDesigFregResid { get; set; }

        /// <summary>
        /// Gets or sets the "GrlCodConcResid"
        /// </summary>
        public string GrlCodConcResid { get; set; }

        /// <summary>
        /// Gets or sets the "GrlDesigConcResid"
        /// </summary>
        public string GrlDesigConcResid { get; set; }

        /// <summary>
        /// Gets or sets the "GrlSitio"
        /// </summary>
        public string GrlSitio { get; set; }

        /// <summary>
        /// Gets or sets the "GrlCodPais"
        /// </summary>
        public string GrlCodPais { get; set; }

        /// <summary>
        /// Gets or sets the "GrlMorChaveCodMorada"
        /// </summary>
        public int GrlMorChaveCodMorada { get; set; }
    }
}
