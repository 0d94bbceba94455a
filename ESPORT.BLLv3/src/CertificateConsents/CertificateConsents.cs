/*
 * Builds the consent view for a COVID certificate. GetCertificateConsents checks the centre and
 * person ids, fills a mail-layout text with the centre's company data through ReplaceText, and
 * lists active remarketing consents, each marked with whether the person accepted it. Every failed
 * check throws a WebFaultException with HTTP 417 (ExpectationFailed) and a message localized to
 * input.Language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;

namespace ESPORT.BLLv3.CertificateConsents
{
    public class CertificateConsents : BaseManager
    {
        public Contracts.CertificateConsents GetCertificateConsents(Guid? id, CertificateConsentsInputParameters input)
        {
            // The centre is checked before id, so a request that lacks both reports the missing
            // centre.
            if (input.CenId == null || input.CenId == "")
            {
                throw new System.ServiceModel.Web.WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoCentroEObrigatoria, input.Language), System.Net.HttpStatusCode.ExpectationFailed);
            }

            spocentros cen = db.spocentros.Find(input.CenId);
            if (cen == null)
            {
                throw new System.ServiceModel.Web.WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OCentroIndicadoNaoFoiEncontrado, input.Language), System.Net.HttpStatusCode.ExpectationFailed);
            }

            if (id == null)
            {
                throw new System.ServiceModel.Web.WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), System.Net.HttpStatusCode.ExpectationFailed);
            }

            spoindividuos ind = db.spoindividuos.Find(id);
            if (ind == null)
            {
                throw new System.ServiceModel.Web.WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OUtenteIndicadoNaoExiste, input.Language), System.Net.HttpStatusCode.ExpectationFailed);
            }

            // If the mailconfig row is missing or its mail_text is null, text is null, and
            // ReplaceText then returns an empty string.
            string text = db.mailconfig.Find((int)ESPORT.Enums.MailLayoutTypes.COVIDCertificateConsents)?.mail_text;

            string newText = ReplaceText(text, cen);

            // cons_tipoconsentimento is compared against the enum member's name, built here as a
            // plain string.
            string type = ESPORT.Enums.ConsentTypes.RemarketingCommunications.ToString();

            // ToList runs the query before the projection, so each Value is computed in memory
            // from the person's loaded consents. Value is true only if some entry for that consent
            // has icons_value true. Consents are sorted by Order, where a null order counts as 0,
            // then by Title.
            Contracts.CertificateConsents result = new Contracts.CertificateConsents
            {
                Text = newText,
                Consents = db.spoconsentimento.Where(c => c.cons_status == true && c.cons_tipoconsentimento == type)
                                            .ToList().Select(c => new ConsentField
                {
                    Id = c.cons_id,
                    Title = c.cons_titulo,
                    Definition = c.cons_definicao,
                    IsImplicit = c.cons_implicito.GetValueOrDefault(),
                    IsVisible = c.cons_visible,
                    Order = c.cons_order.GetValueOrDefault(),

                    Value = ind.spoindividuosconsentimentos != null && ind.spoindividuosconsentimentos.Any(ic => ic.icons_value == true && ic.icons_consid == c.cons_id)
                }).OrderBy(c => c.Order).ThenBy(c => c.Title)?.ToList() ?? new List<ConsentField>()
            };

            return result;
        }

        private string ReplaceText(string input, spocentros c)
        {
            if (string.IsNullOrEmpty(input))
            {
                return "";
            }

            StringBuilder text = new StringBuilder(input);

            // A null company field becomes an empty string. #EMP_DPO# takes the email of the
            // company's linked individual, and a null capital prints as 0. StringBuilder.Replace
            // is case-sensitive, so only placeholders written exactly as shown are filled.
            Dictionary<string, string> replacements = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "#EMP_COMPANYNAME#", c.empresa.emp_companyname ?? "" },
                { "#EMP_BUSINESSNAME#", c.empresa.emp_businessname ?? "" },
                { "#EMP_EMAIL#", c.empresa.emp_email ?? "" },
                { "#EMP_TAXREGISTRATIONNUMBER#", c.empresa.emp_taxregistrationnumber ?? "" },
                { "#EMP_ADDRESSDETAIL#", c.empresa.emp_addressdetail ?? "" },
                { "#EMP_POSTALCODE#", c.empresa.emp_postalcode ?? "" },
                { "#EMP_CITY#", c.empresa.emp_city ?? "" },
                { "#EMP_DPO#", c.empresa.spoindividuos?.ind_email ?? "" },
                { "#EMP_CAPITAL#", (c.empresa.emp_capital ?? 0m).ToString() },
            };

            foreach (var replacement in replacements)
            {
                text.Replace(replacement.Key, replacement.Value);
            }

            return text.ToString();
        }
    }
}
