/*
 * Reads and writes five COVID certificate values that are stored as per-individual additional
 * answers to form fields. Those form fields are found by upper-cased name in
 * spoformularios_detalhe. GetUserCertificate resolves each field name to its form row and then to
 * the individual's spoindadicionais value, and also reports whether the setup looks complete.
 * CreateUserCertificate walks the matching form rows and upserts one value per row through
 * SetField. Both methods first require an id that belongs to an existing individual.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.Contracts;
using ESPORT.DataModel;
using System.ServiceModel.Web;
using System.Net;
using ESPORT.Enums;

namespace ESPORT.BLLv3.Users
{
    public class UserCertificate : BaseManager
    {
        /// <summary>
        /// The order of these names matters: GetUserCertificate reads them by position, with 0 to 4
        /// mapping to Id, Type, IssuedDate, From and To. Names are upper-cased so that database
        /// names match whatever their casing.
        /// </summary>
        readonly List<string> fields = new List<string>()
        {
            FormulariosTiposPergunta.CovidCertificadoId.ToString().ToUpper(),
            FormulariosTiposPergunta.CovidCertificadoTipo.ToString().ToUpper(),
            FormulariosTiposPergunta.CovidCertificadoData.ToString().ToUpper(),
            FormulariosTiposPergunta.CovidCertificadoIssuedFrom.ToString().ToUpper(),
            FormulariosTiposPergunta.CovidCertificadoIssuedTo.ToString().ToUpper(),
        };

        public Contracts.UserCertificate GetUserCertificate(Guid? id, UserCertificateInputParameters input)
        {
            if (!id.HasValue)
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            var user = db.spoindividuos.Find(id);

            if (user == null)
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OUtenteIndicadoNaoExiste, input.Language), HttpStatusCode.NotFound);

            // This loads every form-detail row whose name, ignoring case, equals one of the five
            // certificate names.
            var forms = db.spoformularios_detalhe.Where(frd => frd.frd_nomecampo != null && fields.Contains(frd.frd_nomecampo.ToUpper())).ToList() ?? new List<spoformularios_detalhe>();
            // IsConfigured is true only when the number of matching rows equals the five names and
            // a mail config row keyed by the COVIDCertificateConsents layout value exists. For
            // example, four matching rows with a mail config present still gives false.
            var isConfigured = forms.Count == fields.Count() && db.mailconfig.Find((int)MailLayoutTypes.COVIDCertificateConsents) is not null;
            // Each value is resolved in two steps: find the form row with that name, then find the
            // individual's additional row with that form id. A miss at either step ends in ""
            // rather than null.
            var id_field = user.spoindadicionais.FirstOrDefault(iad => iad.iad_frdid == forms.FirstOrDefault(f => f.frd_nomecampo.ToUpper() == fields.ElementAt(0))?.frd_id)?.iad_valor ?? "";
            var type_field = user.spoindadicionais.FirstOrDefault(iad => iad.iad_frdid == forms.FirstOrDefault(f => f.frd_nomecampo.ToUpper() == fields.ElementAt(1))?.frd_id)?.iad_valor ?? "";
            var issuedDate_field = user.spoindadicionais.FirstOrDefault(iad => iad.iad_frdid == forms.FirstOrDefault(f => f.frd_nomecampo.ToUpper() == fields.ElementAt(2))?.frd_id)?.iad_valor ?? "";
            var from_field = user.spoindadicionais.FirstOrDefault(iad => iad.iad_frdid == forms.FirstOrDefault(f => f.frd_nomecampo.ToUpper() == fields.ElementAt(3))?.frd_id)?.iad_valor ?? "";
            var to_field = user.spoindadicionais.FirstOrDefault(iad => iad.iad_frdid == forms.FirstOrDefault(f => f.frd_nomecampo.ToUpper() == fields.ElementAt(4))?.frd_id)?.iad_valor ?? "";
            return new Contracts.UserCertificate { Id = id_field, Type = type_field, IssuedDate = issuedDate_field, From = from_field, To = to_field, IsConfigured = isConfigured };
        }

        public Contracts.UserCertificate CreateUserCertificate(Guid? id, UserCertificateInputParameters input, Guid firstUser)
        {
            if (!id.HasValue)
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            if (db.spoindividuos.Find(id) == null)
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OUtenteIndicadoNaoExiste, input.Language), HttpStatusCode.NotFound);

            // Each matching form row is written by its own SetField call, and each call saves.
            // Values written before a failing field therefore stay stored.
            foreach (var form in db.spoformularios_detalhe.Where(frd => frd.frd_nomecampo != null && fields.Contains(frd.frd_nomecampo.ToUpper())).ToList() ?? new List<spoformularios_detalhe>())
            {
                switch (form.frd_nomecampo.ToUpper())
                {
                    case var st when st.Equals(FormulariosTiposPergunta.CovidCertificadoId.ToString().ToUpper()):
                        SetField(form.frd_id, input.Id, id, firstUser);
                        break;
                    case var st when st.Equals(FormulariosTiposPergunta.CovidCertificadoTipo.ToString().ToUpper()):
                        // Type is written only when it is non-empty. Every other field is written
                        // even when its input is null, which overwrites the stored value with
                        // null.
                        if (!string.IsNullOrEmpty(input.Type))
                        {
                            // The input is mapped to a resource label by substring, checked in
                            // order. For example, "Vacina Pfizer" gives Vacinacao, "Recuperação"
                            // gives Recuperacao, and anything else, such as "PCR", gives Testagem.
                            var status = input.Type.Contains("Vacina") ? Resources.External.Vacinacao : input.Type.Contains("Recupera") ? Resources.External.Recuperacao : Resources.External.Testagem;
                            SetField(form.frd_id, status, id, firstUser);
                        }
                        break;
                    case var st when st.Equals(FormulariosTiposPergunta.CovidCertificadoData.ToString().ToUpper()):
                        SetField(form.frd_id, input.IssuedDate, id, firstUser);
                        break;
                    case var st when st.Equals(FormulariosTiposPergunta.CovidCertificadoIssuedFrom.ToString().ToUpper()):
                        SetField(form.frd_id, input.From, id, firstUser);
                        break;
                    case var st when st.Equals(FormulariosTiposPergunta.CovidCertificadoIssuedTo.ToString().ToUpper()):
                        SetField(form.frd_id, input.To, id, firstUser);
                        break;
                    default:
                        break;
                }

            }

            // The result echoes the input rather than the stored rows, so Type is the raw input
            // and not the mapped label. IsConfigured keeps its default value.
            return new Contracts.UserCertificate { Id = input.Id, Type = input.Type, IssuedDate = input.IssuedDate, From = input.From, To = input.To };
        }

        /// <summary>
        /// This upserts the single additional value keyed by individual (indId) and form field
        /// (id). A new row gets a fresh Guid, and firstUser is set as both the inserting and the
        /// modifying operator.
        /// </summary>
        private void SetField(Guid id, string value, Guid? indId, Guid firstUser)
        {
            var adicional = db.spoindadicionais.FirstOrDefault(p => p.iad_indid == indId && p.iad_frdid == id);
            if (adicional is null)
            {
                db.spoindadicionais.Add(new spoindadicionais { iad_id = Guid.NewGuid(), iad_indid = indId, iad_frdid = id, iad_valor = value, iad_dtinsert = DateTime.Now, iad_dtmodified = DateTime.Now, iad_opinsert = firstUser, iad_opmodified = firstUser });
            }
            else
            {
                adicional.iad_valor = value;
                adicional.iad_opmodified = firstUser;
                adicional.iad_dtmodified = DateTime.Now;
            }
            db.SaveChanges();
        }
    }
}
