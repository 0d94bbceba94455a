/*
 * Builds a registration form model by copying the label, visibility and mandatory flags for each
 * known individual field from the form detail rows, matched by case-insensitive field name, and
 * optionally the stored values of an existing individual. When no individual is given, a mandatory
 * but hidden field takes its configured default instead, and a blank default aborts with a
 * localized web fault carrying HTTP 417. Extra text and option fields read their values from the
 * additional-values table by individual id and detail id. The form is changed in place, so a fault
 * thrown midway leaves the fields before it already set.
 */
using Galtalor.RSA;
using ESPORT.COM;
using ESPORT.Contracts;
using ESPORT.Data;
using ESPORT.DataModel;
using ESPORT.Enums;
using QRCoder;
using Shared.AccessControl.Devices;
using Shared.Pagamentos;
using Shared.Pagamentos.EasyPay;
using Shared.Pagamentos.HiPay;
using Shared.Pagamentos.MEO;
using Shared.Printing.EPrint.Document;
using Shared.SSO.SSOInterfaces;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel.Web;
using System.Xml.XPath;

namespace ESPORT.BLLv3.ManageUser
{
    using Enums = ESPORT.Enums;
    public partial class ManageUser : BaseManager
    {


        /// <summary>
        /// Fills form in place. Passing ind switches every field from default-filling mode to
        /// value-copying mode, because the default and blank checks below run only when ind is
        /// null. Each lookup takes the first row whose frd_nomecampo matches, so a duplicate field
        /// name after the first is ignored. details must not be null, since FirstOrDefault throws
        /// on a null source, and a row with a null frd_nomecampo would throw inside the Equals
        /// call.
        /// </summary>
        private void FillFormField(RegisterForm form, List<spoformularios_detalhe> details, spoindividuos ind = null)
        {

            // For an existing individual the identity values are copied with no condition. The
            // name, tax number, e-mail and member number fields get only a label further down,
            // with no visible or required flag.
            if (ind != null)
            {
                form.IndId = ind.ind_id;
                form.IndNome = ind.ind_nome;
                form.IndPais = ind.ind_pais;
                form.IndNcont = ind.ind_ncont;
                form.IndEmail = ind.ind_email;
                form.IndSocioN = ind.ind_socion;
                // Both card values come from the first card whose status is true. With no active
                // card, the null-conditional leaves both null. The same predicate is evaluated
                // twice, once for each property.
                form.CarVisNum = ind.spocartoes.FirstOrDefault(c => c.car_status == true)?.car_visnum;
                form.CarVisStr = ind.spocartoes.FirstOrDefault(c => c.car_status == true)?.car_visstr;
            }

            // A missing detail row leaves the label null rather than empty, and the same holds for
            // every other label here except locality.
            spoformularios_detalhe nome = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_nome", StringComparison.InvariantCultureIgnoreCase));
            form.IndNomeLabel = nome?.frd_labelcampo;

            spoformularios_detalhe ncont = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_ncont", StringComparison.InvariantCultureIgnoreCase));
            form.IndNcontLabel = ncont?.frd_labelcampo;

            spoformularios_detalhe email = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_email", StringComparison.InvariantCultureIgnoreCase));
            form.IndEmailLabel = email?.frd_labelcampo;

            spoformularios_detalhe socion = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_socion", StringComparison.InvariantCultureIgnoreCase));
            form.IndSocioNLabel = socion?.frd_labelcampo;

            // Only the label is set for this field. No value for it is copied from the individual
            // anywhere in this method.
            spoformularios_detalhe utenten = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_utenten", StringComparison.InvariantCultureIgnoreCase));
            form.IndUtenteNLabel = utenten?.frd_labelcampo;

            spoformularios_detalhe centro = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_cenidinsc", StringComparison.InvariantCultureIgnoreCase));
            form.IndCenIdInscLabel = centro?.frd_labelcampo;
            // A missing row gives false for both flags through default(bool), so an unconfigured
            // field counts as hidden and optional. This is also why the default branch below can
            // only be reached when the row was found, and why centro is dereferenced there without
            // a null check.
            form.IndCenIdInscVisible = centro?.frd_visivel ?? default(bool);
            form.IndCenIdInscRequired = centro?.frd_mandatorio ?? default(bool);
            if (ind != null)
            {
                // If the centre navigation is null, the id stays null instead of throwing.
                form.IndCenIdInsc = ind.spocentros?.cen_id;
            }
            else if (form.IndCenIdInscRequired && !form.IndCenIdInscVisible)
            {
                // The field is mandatory but the user cannot see it, so the configured default has
                // to supply the value. For example, with required true, visible false and
                // frd_default "  ", the check below finds it blank and throws. If the field is
                // visible, nothing is set here and the value is left to user input.
                form.IndCenIdInsc = centro.frd_default;

                // The message is the localized ParametroInvalido text for form.Language, filled
                // with the field name, and it is sent with status 417 Expectation Failed. Every
                // blank-default check below follows this same pattern with its own field name.
                if (string.IsNullOrWhiteSpace(form.IndCenIdInsc))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_cenidinsc" }), HttpStatusCode.ExpectationFailed);
            }
            // The segment follows the same label, flags, copy or default sequence as the centre.
            spoformularios_detalhe segment = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_segid", StringComparison.InvariantCultureIgnoreCase));
            form.IndSegIdLabel = segment?.frd_labelcampo;
            form.IndSegIdVisible = segment?.frd_visivel ?? default(bool);
            form.IndSegIdRequired = segment?.frd_mandatorio ?? default(bool);
            if (ind != null)
            {
                // When the segment navigation is missing, the null-conditional chain makes the
                // whole expression null. Otherwise the id is stored as text through ToString.
                form.IndSegId = ind.sposegmentos?.seg_id.ToString();
            }
            else if (form.IndSegIdRequired && !form.IndSegIdVisible)
            {
                form.IndSegId = segment.frd_default;

                if (string.IsNullOrWhiteSpace(form.IndSegId))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_segid" }), HttpStatusCode.ExpectationFailed);
            }

            // The photo field works differently from the others: it has no default value to fall
            // back on.
            spoformularios_detalhe foto = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_foto", StringComparison.InvariantCultureIgnoreCase));
            form.IndFotoLabel = foto?.frd_labelcampo;
            form.IndFotoVisible = foto?.frd_visivel ?? default(bool);
            form.IndFotoRequired = foto?.frd_mandatorio ?? default(bool);
            if (ind != null)
            {
                // A missing photo navigation gives null bytes, and the base64 copy is then
                // skipped.
                form.IndFoto = ind.spoindfotos?.ifo_foto;
                if (form.IndFoto != null)
                {
                    // The base64 text is filled only when bytes exist, so IndFotoBase64 keeps its
                    // earlier value when there is no photo.
                    form.IndFotoBase64 = Convert.ToBase64String(form.IndFoto);
                }
            }
            else if (form.IndFotoRequired && !form.IndFotoVisible)
            {
                // A photo cannot come from configuration, so a mandatory hidden photo field always
                // fails when no individual is given.
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_foto" }), HttpStatusCode.ExpectationFailed);
            }

            spoformularios_detalhe telemovel1 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_telemovel1", StringComparison.InvariantCultureIgnoreCase));
            // Both the label and the value go through RemoveWhitespace. The stored value and the
            // default are treated the same way below.
            form.IndTelemovel1Label = telemovel1?.frd_labelcampo.RemoveWhitespace();
            form.IndTelemovel1Visible = telemovel1?.frd_visivel ?? default(bool);
            form.IndTelemovel1Required = telemovel1?.frd_mandatorio ?? default(bool);
            if (ind != null)
            {
                form.IndTelemovel1 = ind.ind_telemovel1?.RemoveWhitespace();
            }
            else if (form.IndTelemovel1Required && !form.IndTelemovel1Visible)
            {
                // The default is cleaned before the blank check. A null default stays null through
                // ?. and then fails the check.
                form.IndTelemovel1 = telemovel1.frd_default?.RemoveWhitespace();

                if (string.IsNullOrWhiteSpace(form.IndTelemovel1))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_telemovel1" }), HttpStatusCode.ExpectationFailed);
            }

            // The first address line follows the common pattern, copying the stored text as it is,
            // without trimming.
            spoformularios_detalhe morada1 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_morada1", StringComparison.InvariantCultureIgnoreCase));
            form.IndMorada1Label = morada1?.frd_labelcampo;
            form.IndMorada1Visible = morada1?.frd_visivel ?? default(bool);
            form.IndMorada1Required = morada1?.frd_mandatorio ?? default(bool);
            if (ind != null)
            {
                form.IndMorada1 = ind.ind_morada1;
            }
            else if (form.IndMorada1Required && !form.IndMorada1Visible)
            {
                form.IndMorada1 = morada1.frd_default;

                if (string.IsNullOrWhiteSpace(form.IndMorada1))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_morada1" }), HttpStatusCode.ExpectationFailed);
            }

            // The second address line is handled the same way. When it is mandatory, hidden and
            // has no individual, a blank default rejects the form, just as the first line does.
            spoformularios_detalhe morada2 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_morada2", StringComparison.InvariantCultureIgnoreCase));
            form.IndMorada2Label = morada2?.frd_labelcampo;
            form.IndMorada2Visible = morada2?.frd_visivel ?? default(bool);
            form.IndMorada2Required = morada2?.frd_mandatorio ?? default(bool);

            if (ind != null)
            {
                form.IndMorada2 = ind.ind_morada2;
            }
            else if (form.IndMorada2Required && !form.IndMorada2Visible)
            {
                form.IndMorada2 = morada2.frd_default;

                if (string.IsNullOrWhiteSpace(form.IndMorada2))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_morada2" }), HttpStatusCode.ExpectationFailed);
            }

            spoformularios_detalhe codPostal = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_codpostal", StringComparison.InvariantCultureIgnoreCase));
            form.IndCodPostalLabel = codPostal?.frd_labelcampo;
            form.IndCodPostalVisible = codPostal?.frd_visivel ?? default(bool);
            form.IndCodPostalRequired = codPostal?.frd_mandatorio ?? default(bool);

            // For an existing individual, the postal code and its locality description are filled
            // together.
            if (ind != null)
            {
                form.IndCodPostal = ind.ind_codpostal;

                if (!string.IsNullOrWhiteSpace(form.IndCodPostal))
                {
                    // For a non-blank code, the description comes from the first spocodpostal row
                    // with exactly this code. An unknown code leaves the locality null. This query
                    // runs only for existing individuals, so a default postal code never gets a
                    // locality here.
                    form.IndLocalidadePostal = db.spocodpostal.FirstOrDefault(e => e.cp_codigo == ind.ind_codpostal)?.cp_descricao;
                }
            }
            else if (form.IndCodPostalRequired && !form.IndCodPostalVisible)
            {
                form.IndCodPostal = codPostal.frd_default;

                if (string.IsNullOrWhiteSpace(form.IndCodPostal))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_codpostal" }), HttpStatusCode.ExpectationFailed);
            }

            spoformularios_detalhe localidadePostal = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_localidade", StringComparison.InvariantCultureIgnoreCase));
            // The locality has a label only. It falls back to the literal "Localidade" when no row
            // is configured, so unlike the other labels it is never null.
            form.IndLocalidadePostalLabel = localidadePostal?.frd_labelcampo ?? "Localidade";

            // The birth date follows the common pattern, but the stored value is a nullable date
            // that has to be converted to text.
            spoformularios_detalhe dtNasc = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_dtnasc", StringComparison.InvariantCultureIgnoreCase));
            form.IndDtNascLabel = dtNasc?.frd_labelcampo;
            form.IndDtNascVisible = dtNasc?.frd_visivel ?? default(bool);
            form.IndDtNascRequired = dtNasc?.frd_mandatorio ?? default(bool);

            if (ind != null)
            {
                // If no birth date is stored, IndDtNasc keeps whatever value it already had.
                if (ind.ind_dtnasc.HasValue)
                {
                    form.IndDtNasc = DateUtils.ToJsonDate(ind.ind_dtnasc.Value);
                }
            }
            else if (form.IndDtNascRequired && !form.IndDtNascVisible)
            {
                // The default is copied as raw text and is not parsed as a date here, so any
                // non-blank string passes the check.
                form.IndDtNasc = dtNasc.frd_default;

                if (string.IsNullOrWhiteSpace(form.IndDtNasc))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_dtnasc" }), HttpStatusCode.ExpectationFailed);
            }

            // The education-guardian field is copied or defaulted like the other text fields.
            spoformularios_detalhe encEducacao = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_enceducacao", StringComparison.InvariantCultureIgnoreCase));
            form.IndEncEducacaoLabel = encEducacao?.frd_labelcampo;
            form.IndEncEducacaoVisible = encEducacao?.frd_visivel ?? default(bool);
            form.IndEncEducacaoRequired = encEducacao?.frd_mandatorio ?? default(bool);
            if (ind != null)
            {
                form.IndEncEducacao = ind.ind_enceducacao;
            }
            else if (form.IndEncEducacaoRequired && !form.IndEncEducacaoVisible)
            {
                form.IndEncEducacao = encEducacao.frd_default;

                if (string.IsNullOrWhiteSpace(form.IndEncEducacao))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_enceducacao" }), HttpStatusCode.ExpectationFailed);
            }

            // The emergency phone is copied as stored. Unlike the first mobile number, no
            // whitespace is removed.
            spoformularios_detalhe telUrgencia = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_telurgencia", StringComparison.InvariantCultureIgnoreCase));
            form.IndTelUrgenciaLabel = telUrgencia?.frd_labelcampo;
            form.IndTelUrgenciaVisible = telUrgencia?.frd_visivel ?? default(bool);
            form.IndTelUrgenciaRequired = telUrgencia?.frd_mandatorio ?? default(bool);

            if (ind != null)
            {
                form.IndTelUrgencia = ind.ind_telurgencia;
            }
            else if (form.IndTelUrgenciaRequired && !form.IndTelUrgenciaVisible)
            {
                form.IndTelUrgencia = telUrgencia.frd_default;

                if (string.IsNullOrWhiteSpace(form.IndTelUrgencia))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_telurgencia" }), HttpStatusCode.ExpectationFailed);
            }

            spoformularios_detalhe sexo = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_sexo", StringComparison.InvariantCultureIgnoreCase));
            form.IndSexoLabel = sexo?.frd_labelcampo;
            form.IndSexoVisible = sexo?.frd_visivel ?? default(bool);
            form.IndSexoRequired = sexo?.frd_mandatorio ?? default(bool);
            if (ind != null)
            {
                // Any stored value other than exactly "F" maps to Male, including null, empty and
                // lowercase "f".
                form.IndSexo = ind.ind_sexo == "F" ? Enums.Gender.Female : Enums.Gender.Male;
            }
            else if (form.IndSexoRequired && !form.IndSexoVisible)
            {
                // The default must be exactly "M" or "F", compared case-sensitively. For example,
                // "m", "Female" or a blank default all reach the throw below. Unlike the other
                // fields, the sex field validates the content, not only that the value is
                // non-blank.
                if (sexo.frd_default == "M")
                {
                    form.IndSexo = Enums.Gender.Male;
                }
                else if (sexo.frd_default == "F")
                {
                    form.IndSexo = Enums.Gender.Female;
                }
                else
                {
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_sexo" }), HttpStatusCode.ExpectationFailed);
                }

            }
            // The document number uses the common copy or default pattern.
            spoformularios_detalhe docNum = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_docnum", StringComparison.InvariantCultureIgnoreCase));
            form.IndDocNumLabel = docNum?.frd_labelcampo;
            form.IndDocNumVisible = docNum?.frd_visivel ?? default(bool);
            form.IndDocNumRequired = docNum?.frd_mandatorio ?? default(bool);
            if (ind != null)
            {
                form.IndDocNum = ind.ind_docnum;
            }
            else if (form.IndDocNumRequired && !form.IndDocNumVisible)
            {
                form.IndDocNum = docNum.frd_default;

                if (string.IsNullOrWhiteSpace(form.IndDocNum))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_docnum" }), HttpStatusCode.ExpectationFailed);
            }

            // The account holder label and flags are stored in the IndNib* properties, even though
            // the field name is ind_titular.
            spoformularios_detalhe titular = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_titular", StringComparison.InvariantCultureIgnoreCase));
            form.IndNibTitularLabel = titular?.frd_labelcampo;
            form.IndNibTitularVisible = titular?.frd_visivel ?? default(bool);
            form.IndNibTitularRequired = titular?.frd_mandatorio ?? default(bool);

            if (ind != null)
            {
                form.IndNibTitular = ind.ind_titular;
            }
            else if (form.IndNibTitularRequired && !form.IndNibTitularVisible)
            {
                form.IndNibTitular = titular.frd_default;

                if (string.IsNullOrWhiteSpace(form.IndNibTitular))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_titular" }), HttpStatusCode.ExpectationFailed);
            }

            // The account number follows the same pattern, and for an existing individual it also
            // sets the SDD flag.
            spoformularios_detalhe nib = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_nib", StringComparison.InvariantCultureIgnoreCase));
            form.IndNibLabel = nib?.frd_labelcampo;
            form.IndNibVisible = nib?.frd_visivel ?? default(bool);
            form.IndNibRequired = nib?.frd_mandatorio ?? default(bool);
            if (ind != null)
            {
                form.IndNib = ind.ind_nib;
                // This flag is set only for existing individuals. Because IsNullOrEmpty is used, a
                // whitespace-only reference counts as present, and with no individual the flag
                // keeps its earlier value.
                form.HasSDDReference = !string.IsNullOrEmpty(ind.ind_refsdd);
            }
            else if (form.IndNibRequired && !form.IndNibVisible)
            {
                form.IndNib = nib.frd_default;

                if (string.IsNullOrWhiteSpace(form.IndNib))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string> { "ind_nib" }), HttpStatusCode.ExpectationFailed);
            }

            // The medical certificate, insurance proof and the three upload fields receive only a
            // label and flags. No value, default or check is handled for them in this method.
            spoformularios_detalhe atMedico = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_atestadomedico", StringComparison.InvariantCultureIgnoreCase));
            form.IndAtMedicoLabel = atMedico?.frd_labelcampo;
            form.IndAtMedicoVisible = atMedico?.frd_visivel ?? default(bool);
            form.IndAtMedicoRequired = atMedico?.frd_mandatorio ?? default(bool);

            spoformularios_detalhe segComprovativo = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_segcomprovativo", StringComparison.InvariantCultureIgnoreCase));
            form.IndSegComprovativoLabel = segComprovativo?.frd_labelcampo;
            form.IndSegComprovativoVisible = segComprovativo?.frd_visivel ?? default(bool);
            form.IndSegComprovativoRequired = segComprovativo?.frd_mandatorio ?? default(bool);

            spoformularios_detalhe upload1 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_upload1", StringComparison.InvariantCultureIgnoreCase));
            form.IndUpload1Label = upload1?.frd_labelcampo;
            form.IndUpload1Visible = upload1?.frd_visivel ?? default(bool);
            form.IndUpload1Required = upload1?.frd_mandatorio ?? default(bool);
            spoformularios_detalhe upload2 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_upload2", StringComparison.InvariantCultureIgnoreCase));
            form.IndUpload2Label = upload2?.frd_labelcampo;
            form.IndUpload2Visible = upload2?.frd_visivel ?? default(bool);
            form.IndUpload2Required = upload2?.frd_mandatorio ?? default(bool);
            spoformularios_detalhe upload3 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_upload3", StringComparison.InvariantCultureIgnoreCase));
            form.IndUpload3Label = upload3?.frd_labelcampo;
            form.IndUpload3Visible = upload3?.frd_visivel ?? default(bool);
            form.IndUpload3Required = upload3?.frd_mandatorio ?? default(bool);

            // Values for the custom fields live in spoindadicionais, keyed by the individual id
            // and the detail row id. That is why the query runs only when both the individual and
            // the configured row exist. When ind is null, no default or required check is applied
            // to these fields.
            spoformularios_detalhe ind_texto1 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_texto1", StringComparison.InvariantCultureIgnoreCase));
            form.IndText1Label = ind_texto1?.frd_labelcampo;
            form.IndText1Visible = ind_texto1?.frd_visivel ?? default(bool);
            form.IndText1Required = ind_texto1?.frd_mandatorio ?? default(bool);

            if (ind != null && ind_texto1 != null)
            {
                // The first matching row is used. With no stored row, IndText1 is left unchanged.
                spoindadicionais ext_ind_text1 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_texto1.frd_id);
                if (ext_ind_text1 != null)
                {
                    form.IndText1 = ext_ind_text1.iad_valor;
                }
            }

            spoformularios_detalhe ind_texto2 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_texto2", StringComparison.InvariantCultureIgnoreCase));
            form.IndText2Label = ind_texto2?.frd_labelcampo;
            form.IndText2Visible = ind_texto2?.frd_visivel ?? default(bool);
            form.IndText2Required = ind_texto2?.frd_mandatorio ?? default(bool);

            if (ind != null && ind_texto2 != null)
            {
                // Same lookup as the first text field, this time keyed by the second text field's
                // detail id.
                spoindadicionais ext_ind_text2 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_texto2.frd_id);
                if (ext_ind_text2 != null)
                {
                    form.IndText2 = ext_ind_text2.iad_valor;
                }
            }

            spoformularios_detalhe ind_texto3 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_texto3", StringComparison.InvariantCultureIgnoreCase));
            form.IndText3Label = ind_texto3?.frd_labelcampo;
            form.IndText3Visible = ind_texto3?.frd_visivel ?? default(bool);
            form.IndText3Required = ind_texto3?.frd_mandatorio ?? default(bool);

            if (ind != null && ind_texto3 != null)
            {
                // Same lookup for the third text field. A missing row again leaves the form value
                // untouched.
                spoindadicionais ext_ind_text3 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_texto3.frd_id);
                if (ext_ind_text3 != null)
                {
                    form.IndText3 = ext_ind_text3.iad_valor;
                }
            }

            spoformularios_detalhe ind_opcao1 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_opcao1", StringComparison.InvariantCultureIgnoreCase));
            form.IndChoice1Label = ind_opcao1?.frd_labelcampo;
            form.IndChoice1Visible = ind_opcao1?.frd_visivel ?? default(bool);
            form.IndChoice1Required = ind_opcao1?.frd_mandatorio ?? default(bool);
            // The choices text is copied verbatim from frd_qryfk and is null when the row is
            // missing.
            form.IndChoice1Choices = ind_opcao1?.frd_qryfk;

            if (ind != null && ind_opcao1 != null)
            {
                // The stored option value is copied as text. It is not checked against the choices
                // list.
                spoindadicionais ext_ind_opcao1 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_opcao1.frd_id);
                if (ext_ind_opcao1 != null)
                {
                    form.IndChoice1 = ext_ind_opcao1.iad_valor;
                }
            }

            spoformularios_detalhe ind_opcao2 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_opcao2", StringComparison.InvariantCultureIgnoreCase));
            form.IndChoice2Label = ind_opcao2?.frd_labelcampo;
            form.IndChoice2Visible = ind_opcao2?.frd_visivel ?? default(bool);
            form.IndChoice2Required = ind_opcao2?.frd_mandatorio ?? default(bool);
            // The second option field copies its choices the same way as the first.
            form.IndChoice2Choices = ind_opcao2?.frd_qryfk;

            if (ind != null && ind_opcao2 != null)
            {
                spoindadicionais ext_ind_opcao2 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_opcao2.frd_id);
                if (ext_ind_opcao2 != null)
                {
                    form.IndChoice2 = ext_ind_opcao2.iad_valor;
                }
            }

            spoformularios_detalhe ind_opcao3 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_opcao3", StringComparison.InvariantCultureIgnoreCase));
            form.IndChoice3Label = ind_opcao3?.frd_labelcampo;
            form.IndChoice3Visible = ind_opcao3?.frd_visivel ?? default(bool);
            form.IndChoice3Required = ind_opcao3?.frd_mandatorio ?? default(bool);
            // The third option field is the last one that carries a choices string.
            form.IndChoice3Choices = ind_opcao3?.frd_qryfk;

            if (ind != null && ind_opcao3 != null)
            {
                spoindadicionais ext_ind_opcao3 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_opcao3.frd_id);
                if (ext_ind_opcao3 != null)
                {
                    form.IndChoice3 = ext_ind_opcao3.iad_valor;
                }
            }

            // Options 4 to 9 map to the IndAddition properties. Unlike options 1 to 3, they copy
            // no choices string, only the label, flags and stored value.
            spoformularios_detalhe ind_opcao4 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_opcao4", StringComparison.InvariantCultureIgnoreCase));
            form.IndAddition4Label = ind_opcao4?.frd_labelcampo;
            form.IndAddition4Visible = ind_opcao4?.frd_visivel ?? default(bool);
            form.IndAddition4Required = ind_opcao4?.frd_mandatorio ?? default(bool);

            if (ind != null && ind_opcao4 != null)
            {
                // For each of options 4 to 9, the value is looked up by individual id and that
                // option's own detail id, one query per configured option.
                spoindadicionais ext_ind_opcao4 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_opcao4.frd_id);
                if (ext_ind_opcao4 != null)
                {
                    form.IndAddition4 = ext_ind_opcao4.iad_valor;
                }
            }

            spoformularios_detalhe ind_opcao5 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_opcao5", StringComparison.InvariantCultureIgnoreCase));
            form.IndAddition5Label = ind_opcao5?.frd_labelcampo;
            form.IndAddition5Visible = ind_opcao5?.frd_visivel ?? default(bool);
            form.IndAddition5Required = ind_opcao5?.frd_mandatorio ?? default(bool);

            if (ind != null && ind_opcao5 != null)
            {
                spoindadicionais ext_ind_opcao5 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_opcao5.frd_id);
                if (ext_ind_opcao5 != null)
                {
                    form.IndAddition5 = ext_ind_opcao5.iad_valor;
                }
            }

            spoformularios_detalhe ind_opcao6 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_opcao6", StringComparison.InvariantCultureIgnoreCase));
            form.IndAddition6Label = ind_opcao6?.frd_labelcampo;
            form.IndAddition6Visible = ind_opcao6?.frd_visivel ?? default(bool);
            form.IndAddition6Required = ind_opcao6?.frd_mandatorio ?? default(bool);

            if (ind != null && ind_opcao6 != null)
            {
                spoindadicionais ext_ind_opcao6 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_opcao6.frd_id);
                if (ext_ind_opcao6 != null)
                {
                    form.IndAddition6 = ext_ind_opcao6.iad_valor;
                }
            }

            spoformularios_detalhe ind_opcao7 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_opcao7", StringComparison.InvariantCultureIgnoreCase));
            form.IndAddition7Label = ind_opcao7?.frd_labelcampo;
            form.IndAddition7Visible = ind_opcao7?.frd_visivel ?? default(bool);
            form.IndAddition7Required = ind_opcao7?.frd_mandatorio ?? default(bool);

            if (ind != null && ind_opcao7 != null)
            {
                spoindadicionais ext_ind_opcao7 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_opcao7.frd_id);
                if (ext_ind_opcao7 != null)
                {
                    form.IndAddition7 = ext_ind_opcao7.iad_valor;
                }
            }

            spoformularios_detalhe ind_opcao8 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_opcao8", StringComparison.InvariantCultureIgnoreCase));
            form.IndAddition8Label = ind_opcao8?.frd_labelcampo;
            form.IndAddition8Visible = ind_opcao8?.frd_visivel ?? default(bool);
            form.IndAddition8Required = ind_opcao8?.frd_mandatorio ?? default(bool);

            if (ind != null && ind_opcao8 != null)
            {
                spoindadicionais ext_ind_opcao8 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_opcao8.frd_id);
                if (ext_ind_opcao8 != null)
                {
                    form.IndAddition8 = ext_ind_opcao8.iad_valor;
                }
            }

            spoformularios_detalhe ind_opcao9 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("ind_opcao9", StringComparison.InvariantCultureIgnoreCase));
            form.IndAddition9Label = ind_opcao9?.frd_labelcampo;
            form.IndAddition9Visible = ind_opcao9?.frd_visivel ?? default(bool);
            form.IndAddition9Required = ind_opcao9?.frd_mandatorio ?? default(bool);

            if (ind != null && ind_opcao9 != null)
            {
                spoindadicionais ext_ind_opcao9 = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == ind.ind_id && c.iad_frdid == ind_opcao9.frd_id);
                if (ext_ind_opcao9 != null)
                {
                    form.IndAddition9 = ext_ind_opcao9.iad_valor;
                }
            }

            // The configuration row with id 90104 decides UsePARQ. bool.TryParse accepts "true" or
            // "false" in any letter case. A missing row gives null, TryParse fails, and UsePARQ
            // keeps its earlier value, as it also does for an unparsable value like "1".
            if (bool.TryParse(db.spoconf.FirstOrDefault(e => e.spo_id == 90104)?.spo_valor, out var parq))
            {
                form.UsePARQ = parq;
            }
        }
    }
}
