/*
 * Groups finance helpers around one class. It builds SDD references from a running counter plus a
 * two-digit modulo-97 check. It validates and saves fee rows (spotaxas) and links them to contract
 * documents. It validates and saves vouchers and keeps their detail rows in line with a
 * caller-supplied list. It declares enums for document types, payment methods, SDD states,
 * responses and layouts, and SAF-T ordinances. Most static methods work on a caller-supplied
 * ESDataModel and call SaveChanges themselves; GetSetNewSddRef only changes a tracked row and
 * leaves saving to the caller. Validators collect messages in a ref string and succeed only when
 * it stays blank.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using Galtalor.RSA;
using ESPORT.BLL;
using ESPORT.BLL.Utils;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using ESPORT.Resources;
using Newtonsoft.Json;
using Shared.Printing.EPrint.Document;
using Shared.Printing.EPrint.Interfaces;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using Extender;
using Task = System.Threading.Tasks.Task;

namespace ESPORT.BLL
{
    /// <summary>
    /// An instance carries the SDD and payment-of-services method rows loaded by its constructors.
    /// Every other member here is static or nested and needs no instance.
    /// </summary>
    [Serializable]
    public class Financial
    {
        #region Const variables
        public const char DOC_PK_SPLITTER1 = '-';
        public const char DOC_PK_SPLITTER2 = '.';
        #endregion

        #region Contructors
        /// <summary>
        /// Opens a short-lived context of its own and disposes it once both rows are read. The rows
        /// stay readable afterwards, but that context no longer tracks them.
        /// </summary>
        public Financial()
        {
            using (var ctxScope = EFLoader.LoadInstance())
            {
                // The two lookups use different enums: PaymentTypes.Sdd gives mp_id 5 and
                // PaymentType.PS gives mp_id 6. FirstOrDefault leaves either property null when no
                // row has that id.
                SddPayments = ctxScope.spomeiospagamento.FirstOrDefault(f => f.mp_id == (int)PaymentTypes.Sdd);
                MBPayments = ctxScope.spomeiospagamento.FirstOrDefault(f => f.mp_id == (int)PaymentType.PS);
            }
        }

        /// <summary>
        /// Reads through the caller's context, which is not reassigned despite being passed by ref.
        /// The loaded rows stay tracked there, so edits to them are written by the caller's next
        /// SaveChanges.
        /// </summary>
        public Financial(ref ESDataModel ctxTrx)
        {
            // The same two lookups as the parameterless constructor, so both constructors leave
            // the properties in the same state for the same data.
            SddPayments = ctxTrx.spomeiospagamento.FirstOrDefault(f => f.mp_id == (int)PaymentTypes.Sdd);
            MBPayments = ctxTrx.spomeiospagamento.FirstOrDefault(f => f.mp_id == (int)PaymentType.PS);
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Backing fields for the two payment-method rows. Either may be null when the lookup found
        /// nothing.
        /// </summary>
        private spomeiospagamento sddPayments;
        private spomeiospagamento mBPayments;

        /// <summary>
        /// The SDD payment-method row, holding fields such as the creditor id and the last
        /// reference number used.
        /// </summary>
        public spomeiospagamento SddPayments
        {
            get => sddPayments;
            set => sddPayments = value;
        }

        /// <summary>
        /// The payment-method row with mp_id 6 (PaymentType.PS). It can be replaced through the
        /// setter after construction.
        /// </summary>
        public spomeiospagamento MBPayments
        {
            get => mBPayments;
            set => mBPayments = value;
        }
        #endregion

        #region Métodos Estáticos
        #region SDD

        /// <summary> 
        /// Generates the next SDD reference and stores it as the last reference used by the SDD payment method
        /// </summary>
        /// <param name="cenSibsIdCred"> Entity to be credited on Sibs</param>
        public static string GetSetNewSddRef(ESDataModel ctxTrx, string userId, string cenSibsIdCred)
        {
            // Stays null unless a reference is produced; in that case the counter on the
            // payment-method row is advanced as well.
            string ret = null;
            try
            {

                // Parsed first, so an invalid or null userId throws before any row is read or
                // changed.
                Guid userIdGuid = new Guid(userId);
                // The SDD payment-method row is required. When it is absent, the member accesses
                // below throw a NullReferenceException.
                spomeiospagamento sddMP = ctxTrx.spomeiospagamento.FirstOrDefault(m => m.mp_id == (int)PaymentTypes.Sdd);

                string cenIdCred = null;
                // A blank argument falls back to the creditor id stored on the SDD payment-method
                // row.
                if (!string.IsNullOrWhiteSpace(cenSibsIdCred))
                {
                    cenIdCred = cenSibsIdCred;
                } else
                {
                    cenIdCred = sddMP.mp_sibsIDCred;
                }

                // A null counter counts as 0, so the first reference number is 1. A stored 41
                // yields 42.
                int nRef = sddMP.mp_ultreferencia.GetValueOrDefault(0) + 1;
                var sddRefGenerated = GetSddRef(cenIdCred, nRef);
                if (!string.IsNullOrEmpty(sddRefGenerated))
                {
                    ret = sddRefGenerated;
                    // The counter, operator and timestamp change only on the tracked entity and
                    // nothing is saved here. The caller's SaveChanges persists them. Two calls on
                    // the same context get consecutive numbers because the second call reads the
                    // in-memory value.
                    sddMP.mp_ultreferencia = nRef;
                    sddMP.mp_opmodified = userIdGuid;
                    sddMP.mp_dtmodified = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Left-pads the number to nine digits and appends a MOD 97-10 check, as in IBAN checks:
        /// creditor id + number + "00" is taken as an integer N, and the check is 98 − (N mod 97).
        /// Example: creditor "1" and number 2 give "1000000002  ". Positions weigh 10^11 mod 97 = 5
        /// and 10^2 mod 97 = 3, so the sum is 1·5 + 2·3 = 11 and the check is 98 − 11 = 87. The
        /// result is "00000000287".
        /// </summary>
        public static string GetSddRef(string entidadeCredora, int? ultref)
        {
            try
            {
                // A null ultref concatenates to an empty string, so the padding below turns it
                // into "000000000".
                string sReference = ultref + "";
                for (; sReference.Length < 9;) sReference = "0" + sReference;

                // The two trailing spaces stand in for the two zero digits of the check. The loop
                // stops at i2 = 3, so these spaces are never weighed.
                string referenciaCalc = entidadeCredora + sReference + "  ";
                double calcDigits = 0;
                var len = referenciaCalc.Length;
                // i2 is the place value of the character at pos, counted from the right end of the
                // string including the two spaces. Each digit is multiplied by 10^(i2−1) mod 97
                // rather than by the full power, which keeps the sum small.
                for (int i2 = len; i2 >= 3; i2--)
                {
                    double calcPow = Math.Round(Math.Pow(10, i2 - 1)) % 97;
                    int pos = len - i2;
                    char cnum = referenciaCalc[pos];
                    int num = 0;
                    // A character that is not a digit fails TryParse and counts as 0 in the sum.
                    int.TryParse(cnum + "", out num);
                    calcDigits += calcPow * num;
                }
                // calcDigits % 97 lies in 0..96, so the check lies in 1..98 and never exceeds two
                // digits.
                calcDigits = 98 - (calcDigits % 97);

                // The creditor id only feeds the check; the returned string is the nine-digit
                // number followed by the two check digits.
                return sReference + formatTotal(calcDigits + "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Pads a one-character check to two characters, so 7 becomes "07". Longer input is
        /// returned unchanged.
        /// </summary>
        private static string formatTotal(string total)
        {
            if (total.Length == 1)
            {
                total = "0" + total;
            }
            return total;
        }

        #endregion

        #region TAX

        /// <summary>
        /// Static helpers that validate, insert and update fee rows and attach a contract document
        /// to a fee.
        /// </summary>
        [Serializable]
        public class TaxManagement
        {
            public const int TAX_THORID = 3900;

            /// <summary>
            /// A failed validation returns null, leaves the reasons in _resultado and adds nothing
            /// to the context. ValidaTaxa may still have changed fields of t, such as tax_entid,
            /// tax_percemp and tax_regras.
            /// </summary>
            public static Guid? InsertTaxa(ESDataModel db, spotaxas t, ref string _resultado)
            {
                // A blank special-period value is stored as an empty string, never null or
                // whitespace.
                if (String.IsNullOrWhiteSpace(t.tax_epoespecial))
                {
                    t.tax_epoespecial = "";
                }

                if (!ValidaTaxa(t, ref _resultado))
                {
                    return null;
                }


                // The key is generated here rather than taken from the caller. The contract link
                // is cleared so that a new fee starts without a document; SetTaxContrato sets it
                // later.
                t.tax_id = Guid.NewGuid();
                t.tax_mincontrato = null;
                t.tax_dtinsert = DateTime.Now;
                t.tax_dtmodified = DateTime.Now;
                db.spotaxas.Add(t);
                // SaveChanges also writes any other pending changes in the same context, not just
                // this fee.
                db.SaveChanges();

                return t.tax_id;
            }

            /// <summary>
            /// Expects t to be tracked by db already. Nothing is added or attached here, so only
            /// changes tracked by db reach the database on SaveChanges.
            /// </summary>
            public static bool UpdateTaxa(ESDataModel db, spotaxas t, ref string _resultado)
            {
                if (String.IsNullOrWhiteSpace(t.tax_epoespecial))
                {
                    t.tax_epoespecial = "";
                }

                if (!ValidaTaxa(t, ref _resultado))
                {
                    return false;
                }

                // The modification date is set only after validation passes, so a rejected update
                // leaves it as it was.
                t.tax_dtmodified = DateTime.Now;
                db.SaveChanges();
                return true;
            }

            /// <summary>
            /// Creates a document row for the fee, copying the file name from the contract
            /// template, and points the fee's tax_mincontrato at it. Both changes go out in one
            /// SaveChanges. A missing template throws before anything is added. A missing fee
            /// throws after the document row has been added but before saving, so that row stays
            /// pending in db.
            /// </summary>
            public static Guid? SetTaxContrato(ESDataModel db, string userId, Guid taxId, Guid conId)
            {
                Guid guidR;
                try
                {
                    // An invalid userId throws here, before any row is looked up or added.
                    Guid userIdyGUID = new Guid(userId);

                    var conTpl = db.spocontratosmodelos.Find(conId);

                    // The document id is generated here so that the fee can reference it before
                    // the save.
                    Guid docId = Guid.NewGuid();

                    db.spotaxdocumentos.Add(new spotaxdocumentos
                    {
                        docu_id = docId,
                        docu_nomeficheirocomextensao = conTpl.con_nomedoficheirocomextensao,
                        docu_conid = conId,
                        docu_opinsert = userIdyGUID,
                        docu_dtinsert = DateTime.Now,
                        docu_opmodified = userIdyGUID,
                        docu_dtmodified = DateTime.Now
                    });

                    var tax = db.spotaxas.Find(taxId);
                    // Only the newest document is linked. Any document previously referenced by
                    // tax_mincontrato is left in place, and the fee simply points at the new one.
                    tax.tax_mincontrato = docId;
                    db.SaveChanges();

                    guidR = docId;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                return guidR;
            }

            /// <summary>
            /// Runs every check in turn and appends one line per failure, so the caller sees all
            /// problems at once. After the checks it normalises several fields of _taxa. Any
            /// exception is caught and turned into a message and a false result.
            /// </summary>
            private static bool ValidaTaxa(spotaxas _taxa, ref string _resultado)
            {
                // The percentage stored in tax_percemp when tax_protemp is "E".
                int add = 100;
                try
                {
                    // Cleared first, so the result reflects only this call's checks.
                    _resultado = string.Empty;

                    // These required-field checks append only the field's label, not a sentence.
                    if (_taxa.tax_cprid == null)
                    {
                        _resultado = _resultado + "Centro/Projeto" + Environment.NewLine;
                    }
                    if (_taxa.tax_descricao == null)
                    {
                        _resultado = _resultado + "Descrição" + Environment.NewLine;
                    }
                    if (_taxa.tax_obrigatoria == null)
                    {
                        _resultado = _resultado + "Obrigatoriedade" + Environment.NewLine;
                    }
                    if (_taxa.tax_recprincipal == null)
                    {
                        _resultado = _resultado + "Receita Principal" + Environment.NewLine;
                    }
                    if (_taxa.tax_inicio == null)
                    {
                        _resultado = _resultado + "Data de Início" + Environment.NewLine;
                    }
                    // A missing end date counts as 31 Dec 2099, so an open-ended fee always
                    // passes. The order check runs only when a start date exists.
                    if (_taxa.tax_inicio != null && (_taxa.tax_termino ?? new DateTime(2099, 12, 31)) < _taxa.tax_inicio)
                    {
                        _resultado = _resultado + "A Data de Início não pode ser superior à Data de Término" + Environment.NewLine;
                    }
                    // Comparisons go through ToUpper, so "regular" and "Regular" both pass. A null
                    // tax_tipo throws here, and the catch reports it as an uncontrolled exception.
                    if (_taxa.tax_tipo.ToUpper() != "REGULAR" && _taxa.tax_tipo.ToUpper() != "PONTUAL" && _taxa.tax_tipo.ToUpper() != "CARREGAMENTO")
                    {
                        _resultado = _resultado + "O tipo de taxa tem que ser (Regular, Pontual, Carregamento)" + Environment.NewLine;
                    }
                    // The allowed tax_unidmed values for each fee type are checked only when
                    // tax_unidut is set. Inside this block a null tax_unidmed throws and is
                    // reported through the catch.
                    if (_taxa.tax_unidut != null)
                    {
                        if (_taxa.tax_tipo.ToUpper().Equals("REGULAR") && _taxa.tax_unidmed.ToUpper() != "EPOCA" && _taxa.tax_unidmed.ToUpper() != "ANUAL" && _taxa.tax_unidmed.ToUpper() != "SEMESTRAL" && _taxa.tax_unidmed.ToUpper() != "TRIMESTRAL" && _taxa.tax_unidmed.ToUpper() != "BIMESTRAL" && _taxa.tax_unidmed.ToUpper() != "MENSAL" && _taxa.tax_unidmed.ToUpper() != "QUINZENAL" && _taxa.tax_unidmed.ToUpper() != "SEMANAL" && _taxa.tax_unidmed.ToUpper() != "NDIAS" && _taxa.tax_unidmed.ToUpper() != "PLANOPAGAMENTOS" && _taxa.tax_unidmed.ToUpper() != "PLANOINDIVIDUAL" && _taxa.tax_unidmed.ToUpper() != "SEMTERMO" && _taxa.tax_unidmed.ToUpper() != "HORA" && _taxa.tax_unidmed.ToUpper() != "DIA")
                        {
                            _resultado = _resultado + "A unidade de medida tem que ser (Época, Anual, Semestral, Trimestral, Bimestral, Mensal, Quinzenal, Semanal, NDias, PlanoPagamentos, PlanoIndividual, SemTermo, Hora, Dia)" + Environment.NewLine;
                        }
                        if (_taxa.tax_tipo.ToUpper().Equals("PONTUAL") && _taxa.tax_unidmed.ToUpper() != "UNID" && _taxa.tax_unidmed.ToUpper() != "SENHASSESSOES" && _taxa.tax_unidmed.ToUpper() != "HORA" && _taxa.tax_unidmed.ToUpper() != "DIA")
                        {
                            _resultado = _resultado + "A unidade de medida tem que ser (Unid, SenhasSessoes, Hora, Dia)" + Environment.NewLine;
                        }
                        if (_taxa.tax_tipo.ToUpper().Equals("CARREGAMENTO") && _taxa.tax_unidmed.ToUpper() != "VALOR" && _taxa.tax_unidmed.ToUpper() != "SENHASSESSOES")
                        {
                            _resultado = _resultado + "A unidade de medida tem que ser (Valor, SenhasSessoes)" + Environment.NewLine;
                        }
                    }
                    // Nullable comparisons with null are false. A missing quantity therefore
                    // produces only the "Quantidade" label and never the negative-value message;
                    // the price checks below behave the same way.
                    if (_taxa.tax_quant == null)
                    {
                        _resultado = _resultado + "Quantidade" + Environment.NewLine;
                    }
                    if (_taxa.tax_quant < 0)
                    {
                        _resultado = _resultado + "A quantidade não pode ser negativa" + Environment.NewLine;
                    }
                    if (_taxa.tax_preco == null)
                    {
                        _resultado = _resultado + "Preço" + Environment.NewLine;
                    }
                    if (_taxa.tax_preco < 0)
                    {
                        _resultado = _resultado + "O Preço não pode ser negativa" + Environment.NewLine;
                    }
                    if (_taxa.tax_perciva == null)
                    {
                        _resultado = _resultado + "Percentagem do IVA" + Environment.NewLine;
                    }
                    // A promotion id requires both a start and an end date, and each missing date
                    // adds its own line.
                    if (_taxa.tax_promid != null && _taxa.tax_prominicio == null)
                    {
                        _resultado = _resultado + "Início da Promoção" + Environment.NewLine;
                    }
                    if (_taxa.tax_promid != null && _taxa.tax_promtermino == null)
                    {
                        _resultado = _resultado + "Término da Promoção" + Environment.NewLine;
                    }
                    // Compared case-sensitively: only an uppercase "F" or "V" is accepted when a
                    // value is present.
                    if (_taxa.tax_terctt != null && _taxa.tax_terctt != "F" && _taxa.tax_terctt != "V")
                    {
                        _resultado = _resultado + "Faturação de terceiros (Fixa, Variavel)" + Environment.NewLine;
                    }
                    // Accepts any Tax_UnidUt member name, ignoring case.
                    if (_taxa.tax_unidut != null && !Enum.TryParse(_taxa.tax_unidut, ignoreCase: true, out Tax_UnidUt output))
                    {
                        _resultado = _resultado + "Unidade de medida de utilização (HLTT, HLTL, HAFE, HAT, MR, MS, SE, QU)" + Environment.NewLine;
                    }
                    // This comparison is case-sensitive, unlike the parse above. An evaluation fee
                    // needs tax_unidut to be exactly "MS".
                    if (_taxa.tax_avaliacao == true && _taxa.tax_unidut != Tax_UnidUt.MS.ToString())
                    {
                        _resultado = _resultado + "Taxa de avaliação tem que ser marcação de serviços" + Environment.NewLine;
                    }
                    // Weekly uses must lie in 0..7 and monthly uses in 0..31. Per-enrolment uses,
                    // daily accesses and towels need only be non-negative. A null value skips each
                    // of these checks.
                    if (_taxa.tax_nXpsemana != null && (_taxa.tax_nXpsemana < 0 || _taxa.tax_nXpsemana > 7))
                    {
                        _resultado = _resultado + "Nº de vezes por semana em livre transito entre 0 e 7" + Environment.NewLine;
                    }
                    if (_taxa.tax_nXpmes != null && (_taxa.tax_nXpmes < 0 || _taxa.tax_nXpmes > 31))
                    {
                        _resultado = _resultado + "Nº de vezes por mês em livre transito entre 0 e 31" + Environment.NewLine;
                    }
                    if (_taxa.tax_nXpinscricao != null && _taxa.tax_nXpinscricao < 0)
                    {
                        _resultado = _resultado + "Nº de vezes por inscrição em livre transito positivo ou 0" + Environment.NewLine;
                    }
                    if (_taxa.tax_nacessosdia != null && _taxa.tax_nacessosdia < 0)
                    {
                        _resultado = _resultado + "Nº de acessos por dia positivo ou 0" + Environment.NewLine;
                    }
                    if (_taxa.tax_toalhas != null && _taxa.tax_toalhas < 0)
                    {
                        _resultado = _resultado + "Nº de toalhas positivo ou 0" + Environment.NewLine;
                    }
                    // The renewal unit must come from its own list, which includes ACIVIL and
                    // VITALICIO, neither of which is a valid tax_unidmed for regular fees.
                    if (_taxa.tax_unidmedren != null && _taxa.tax_unidmedren.ToUpper() != "ANUAL" && _taxa.tax_unidmedren.ToUpper() != "BIMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "EPOCA" &&
                        _taxa.tax_unidmedren.ToUpper() != "MENSAL" && _taxa.tax_unidmedren.ToUpper() != "QUINZENAL" && _taxa.tax_unidmedren.ToUpper() != "SEMANAL" && _taxa.tax_unidmedren.ToUpper() != "NDIAS" && _taxa.tax_unidmedren.ToUpper() != "PLANOPAGAMENTOS" &&
                        _taxa.tax_unidmedren.ToUpper() != "SEMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "TRIMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "ACIVIL" && _taxa.tax_unidmedren.ToUpper() != "VITALICIO")
                    {
                        _resultado = _resultado + "A unidade de medida de renovação tem que ser (Anual, Bimestral, Epoca, Mensal, Quinzenal, Semanal, NDias, PlanoPagamentos ,Semestral ,Trimestral, ACivil, Vitalicio)" + Environment.NewLine;
                    }
                    // A null minimum top-up compares false and passes. Increment and minimum
                    // consumption, when set, must be strictly positive.
                    if (_taxa.tax_ulvalorminimo < 0)
                    {
                        _resultado = _resultado + "O valor minimo de carregamento tem que ser positivo ou 0" + Environment.NewLine;
                    }
                    if (_taxa.tax_ulvalorinc != null && _taxa.tax_ulvalorinc <= 0)
                    {
                        _resultado = _resultado + "O valor de incremento de carregamento tem que ser positivo" + Environment.NewLine;
                    }
                    if (_taxa.tax_ulconsumomin != null && _taxa.tax_ulconsumomin <= 0)
                    {
                        _resultado = _resultado + "O valor de incremento de carregamento tem que ser positivo" + Environment.NewLine;
                    }
                    if (_taxa.tax_idademaxima < 0)
                    {
                        _resultado = _resultado + "A idade máxima tem que ser positiva" + Environment.NewLine;
                    }
                    // Compatibility between the billing unit and the renewal unit. The else-if
                    // chain adds at most one message, chosen by the first branch whose tax_unidmed
                    // matches. Example: MENSAL with renewal QUINZENAL fails, while MENSAL with
                    // ANUAL passes. Units without a branch, such as SEMTERMO or PLANOINDIVIDUAL,
                    // accept any renewal unit.
                    if (_taxa.tax_unidmedren != null)
                    {
                        if (_taxa.tax_unidmed.ToUpper() == "ANUAL" && _taxa.tax_unidmedren.ToUpper() != "ANUAL")
                        {
                            _resultado = _resultado + "Para unidade de medida anual a unidade de renovação tem que ser anual" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "BIMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "EPOCA" && _taxa.tax_unidmedren.ToUpper() != "ACIVIL" && _taxa.tax_unidmedren.ToUpper() != "ANUAL" &&
                            _taxa.tax_unidmedren.ToUpper() != "SEMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "BIMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "VITALICIO")
                        {
                            _resultado = _resultado + "Para unidade de medida bimestral a unidade de renovação tem que ser (Epoca, ACivil, Anual, Semestral, Bimestral ou Vitalicio)" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "EPOCA" && _taxa.tax_unidmedren.ToUpper() != "EPOCA")
                        {
                            _resultado = _resultado + "Para unidade de medida epoca a unidade de renovação tem que ser Epoca" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "VALOR" || _taxa.tax_unidmed.ToUpper() == "SENHAS" || _taxa.tax_unidmed.ToUpper() == "SENHASSESSOES" || _taxa.tax_unidmed.ToUpper() == "UNID" || _taxa.tax_unidmed.ToUpper() == "HORA" || _taxa.tax_unidmed.ToUpper() == "DIA")
                        {
                            _resultado = _resultado + "Para unidade de medida valor (Senhas, SenhasSessoes, Unid, Hora ou Dia) não pode existir renovação" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "MENSAL" && _taxa.tax_unidmedren.ToUpper() != "EPOCA" && _taxa.tax_unidmedren.ToUpper() != "ACIVIL" && _taxa.tax_unidmedren.ToUpper() != "ANUAL" &&
                            _taxa.tax_unidmedren.ToUpper() != "SEMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "TRIMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "BIMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "MENSAL" && _taxa.tax_unidmedren.ToUpper() != "VITALICIO")
                        {
                            _resultado = _resultado + "Para unidade de medida mensal a unidade de renovação tem que ser (Epoca, ACivil, Anual, Semestral, Trimestral, Bimestral, Mensal ou Vitalicio)" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "NDIAS" && _taxa.tax_unidmedren.ToUpper() != "EPOCA" && _taxa.tax_unidmedren.ToUpper() != "ACIVIL" && _taxa.tax_unidmedren.ToUpper() != "ANUAL" &&
                           _taxa.tax_unidmedren.ToUpper() != "SEMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "TRIMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "BIMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "MENSAL" && _taxa.tax_unidmedren.ToUpper() != "NDIAS" && _taxa.tax_unidmedren.ToUpper() != "VITALICIO")
                        {
                            _resultado = _resultado + "Para unidade de medida mensal a unidade de renovação tem que ser (Epoca, ACivil, Anual, Semestral, Trimestral, Bimestral, Mensal, NDias Ou Vitalicio)" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "PLANOPAGAMENTOS" && _taxa.tax_unidmedren.ToUpper() != "EPOCA" && _taxa.tax_unidmedren.ToUpper() != "ACIVIL")
                        {
                            _resultado = _resultado + "Para unidade de medida Mensal a unidade de renovação tem que ser (Epoca ou ACivil)" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "SEMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "EPOCA" && _taxa.tax_unidmedren.ToUpper() != "ACIVIL" && _taxa.tax_unidmedren.ToUpper() != "ANUAL" &&
                            _taxa.tax_unidmedren.ToUpper() != "SEMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "VITALICIO")
                        {
                            _resultado = _resultado + "Para unidade de medida mensal a unidade de renovação tem  que ser (Epoca, ACivil, Anual, Semestral ou Vitalicio)" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "TRIMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "EPOCA" && _taxa.tax_unidmedren.ToUpper() != "ACIVIL" && _taxa.tax_unidmedren.ToUpper() != "ANUAL" &&
                            _taxa.tax_unidmedren.ToUpper() != "SEMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "TRIMESTRAL" && _taxa.tax_unidmedren.ToUpper() != "VITALICIO")
                        {
                            _resultado = _resultado + "Para unidade de medida mensal a unidade de renovação tem que ser (Epoca, ACivil, Anual, Semestral, Trimestral ou Vitalicio)" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "ACIVIL" && _taxa.tax_unidmedren.ToUpper() != "ANUAL")
                        {
                            _resultado = _resultado + "Para unidade de medida a civil a unidade de renovação tem que ser anual" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "QUINZENAL" && _taxa.tax_unidmedren.ToUpper() != "QUINZENAL")
                        {
                            _resultado = _resultado + "Para unidade de medida quinzenal a unidade de renovação tem que ser quinzenal" + Environment.NewLine;
                        }
                        else if (_taxa.tax_unidmed.ToUpper() == "SEMANAL" && _taxa.tax_unidmedren.ToUpper() != "SEMANAL")
                        {
                            _resultado = _resultado + "Para unidade de medida semanal a unidade de renovaçãoo tem que ser semanal" + Environment.NewLine;
                        }
                    }
                    // The 13th-month charge requires tax_unidut exactly "QU", compared
                    // case-sensitively, together with a monthly billing unit.
                    if (_taxa.tax_cobra13mes == true)
                    {
                        if (_taxa.tax_unidut != "QU" || _taxa.tax_unidmed.ToUpper() != "MENSAL")
                        {
                            _resultado = _resultado + "Apenas taxas de unidade de medida mensal e unidade de medida de utilização QU podem cobrar 13º mês" + Environment.NewLine;
                        }
                    }

                    // From here on, fields are normalised rather than checked. This runs even when
                    // earlier checks failed, so the caller's object is changed either way. The
                    // entity link is dropped unless tax_protemp is "E" or "P".
                    if ((_taxa.tax_protemp != "E" && _taxa.tax_protemp != "P") && _taxa.tax_entid != null)
                    {
                        _taxa.tax_entid = null;
                    }


                    // Type "E" forces the percentage to 100; other types keep whatever the caller
                    // supplied.
                    if (_taxa.tax_protemp != null && _taxa.tax_protemp == "E")
                    {
                        _taxa.tax_percemp = add;
                    }
                    // Blank rules become null, so a stored empty or whitespace rule never survives
                    // validation.
                    if (String.IsNullOrWhiteSpace(_taxa.tax_regras))
                        _taxa.tax_regras = null;

                    // Fortnightly fees get both proration flags set to true and weekly fees get
                    // both set to false. Any other unit leaves the flags as supplied.
                    if (_taxa.tax_unidmed != null && _taxa.tax_unidmed.ToUpper().Equals("QUINZENAL"))
                    {
                        _taxa.tax_propinicio = true;
                    }
                    else if (_taxa.tax_unidmed != null && _taxa.tax_unidmed.ToUpper().Equals("SEMANAL"))
                    {
                        _taxa.tax_propinicio = false;
                    }
                    if (_taxa.tax_unidmed != null && _taxa.tax_unidmed.ToUpper().Equals("QUINZENAL"))
                    {
                        _taxa.tax_propfim = true;
                    }
                    else if (_taxa.tax_unidmed != null && _taxa.tax_unidmed.ToUpper().Equals("SEMANAL"))
                    {
                        _taxa.tax_propfim = false;
                    }
                    // Success means nothing was appended, not that the object was left unchanged.
                    return string.IsNullOrWhiteSpace(_resultado);
                }
                catch (Exception ex)
                {
                    // Earlier messages from this call are kept, and the exception text and any
                    // inner exception text are appended after them.
                    _resultado = _resultado + "Exceção não controlada " + Environment.NewLine + ex.Message + (ex.InnerException != null ? ex.InnerException.Message : ""); ;
                    return false;
                }
            }
        }

        #endregion

        #region VOUCHER
        /// <summary>
        /// Holds the state of one voucher being edited: project and centre identifiers, a logo, the
        /// voucher entity and flags for new or reload. Alongside it sit static methods to load,
        /// insert, update and validate vouchers and to bring their detail rows in line with a list.
        /// </summary>
        [Serializable]
        public class VoucherManagement
        {
            /// <summary>
            /// Apart from Logo and Voucher, these fields are set only by the constructors and are
            /// exposed read-only.
            /// </summary>
            bool _newVoucher;
            int? _vouID;
            bool _shouldReload;
            Guid? _projCenProjID;
            string _projCenterID;
            Guid? _projID;
            string _projDesc;
            short? _projNivel;
            string _projArea;
            byte[] _logo;
            spovouchers _Voucher;

            public bool NewVoucher { get => _newVoucher; }
            public int? VouID { get => _vouID; }
            public bool ShouldReload { get => _shouldReload; }
            public Guid? ProjCenProjID { get => _projCenProjID; }
            public string ProjCenterID { get => _projCenterID; }
            public Guid? ProjID { get => _projID; }
            public string ProjDesc { get => _projDesc; }
            public short? ProjNivel { get => _projNivel; }
            public string ProjArea { get => _projArea; }
            public byte[] Logo { get => _logo; set => _logo = value; }
            public spovouchers Voucher { get => _Voucher; set => _Voucher = value; }

            /// <summary>
            /// Opens an existing voucher by id without a reload flag. The level is kept as given,
            /// null included, and the description starts null.
            /// </summary>
            public VoucherManagement(int vouID, Guid? projId, Guid? projCenProjID, string projCenterID, short? projNivel, string projArea)
            {
                _newVoucher = false;
                _vouID = vouID;
                _shouldReload = false;
                _projID = projId;
                _projDesc = null;
                _projCenProjID = projCenProjID;
                _projCenterID = projCenterID;
                _projNivel = projNivel;
                _projArea = projArea;
            }
            /// <summary>
            /// Builds a state with no voucher id yet. A null level becomes 0, so ProjNivel is never
            /// null after this constructor.
            /// </summary>
            public VoucherManagement(bool newVoucher, string projCenterID, Guid? projCenProjID, Guid? projID, string projDesc, short? projNivel, string projArea)
            {
                _newVoucher = newVoucher;
                _vouID = null;
                _shouldReload = false;
                _projID = projID;
                _projDesc = projDesc;
                _projCenProjID = projCenProjID;
                _projCenterID = projCenterID;
                _projNivel = projNivel ?? 0;
                _projArea = projArea;
            }
            /// <summary>
            /// Opens an existing voucher with ShouldReload set to true. Level and area are not
            /// assigned and stay null.
            /// </summary>
            public VoucherManagement(int vouID, string cenId, Guid? cprId, Guid? projId)
            {
                _newVoucher = false;
                _vouID = vouID;
                _projCenterID = cenId;
                _projCenProjID = cprId;
                _projID = projId;
                _projDesc = null;
                _shouldReload = true;
            }

            /// <summary>
            /// Uses its own context, which is disposed before returning, so the voucher comes back
            /// untracked. The result is null when no voucher has that id. A CommandTimeout of
            /// int.MaxValue seconds removes any practical limit on the query.
            /// </summary>
            public static spovouchers GetVoucher(int vouID)
            {
                spovouchers r = null;
                try
                {
                    using (var ctxTmp = EFLoader.LoadInstance())
                    {
                        ctxTmp.Database.CommandTimeout = int.MaxValue;
                        r = ctxTmp.spovouchers.FirstOrDefault(v => v.vou_id == vouID);
                        ctxTmp.Database.Connection.Close();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                return r;
            }
            /// <summary>
            /// Returns null and adds nothing when validation fails. On success the entity is added
            /// and saved at once.
            /// </summary>
            public static int? InsertVoucher(ESDataModel _entities, spovouchers _voucher, ref string _resultado)
            {
                if (!ValidaVoucher(_voucher, ref _resultado))
                {
                    return null;
                }
                _voucher.vou_dtinsert = DateTime.Now;
                _voucher.vou_dtmodified = DateTime.Now;
                _entities.spovouchers.Add(_voucher);
                _entities.SaveChanges();

                // Read after SaveChanges, so any key assigned by the database on insert is
                // returned.
                return _voucher.vou_id;
            }
            /// <summary>
            /// Like UpdateTaxa, this expects the voucher to be tracked by _entities already; only
            /// the modification date is set here before saving.
            /// </summary>
            public static bool UpdateVoucher(ESDataModel _entities, spovouchers _voucher, ref string _resultado)
            {
                if (!ValidaVoucher(_voucher, ref _resultado))
                {
                    return false;
                }

                _voucher.vou_dtmodified = DateTime.Now;
                _entities.SaveChanges();
                return true;
            }
            /// <summary>
            /// Checks only that title, description, centre/project and fee are not null, so empty
            /// strings pass. The failure labels come from the Internal resource strings. Public so
            /// that callers can validate without saving.
            /// </summary>
            public static bool ValidaVoucher(spovouchers _voucher, ref string _resultado)
            {
                try
                {
                    _resultado = string.Empty;

                    if (_voucher.vou_titulo == null)
                    {
                        _resultado = _resultado + ESPORT.Resources.Internal.Titulo + System.Environment.NewLine;
                    }
                    if (_voucher.vou_descricao == null)
                    {
                        _resultado = _resultado + ESPORT.Resources.Internal.Descricao + System.Environment.NewLine;
                    }
                    if (_voucher.vou_cprid == null)
                    {
                        _resultado = _resultado + ESPORT.Resources.Internal.Centro_Projeto + System.Environment.NewLine;
                    }
                    if (_voucher.vou_taxid == null)
                    {
                        _resultado = _resultado + ESPORT.Resources.Internal.Taxa + System.Environment.NewLine;
                    }
                    // True only when no label was appended.
                    return string.IsNullOrWhiteSpace(_resultado);
                }
                catch (Exception ex)
                {
                    _resultado = _resultado + "Exceção não controlada " + System.Environment.NewLine + ex.Message + (ex.InnerException != null ? ex.InnerException.Message : ""); ;
                    return false;
                }
            }

            /// <summary>
            /// Loads every detail row of one voucher through a short-lived context. The result is
            /// an empty list when there are none, and the rows come back untracked.
            /// </summary>
            public static List<spovouchers_details> GetVoucherDetails(int vouID)
            {
                List<spovouchers_details> r = null;
                try
                {
                    using (var ctxTmp = EFLoader.LoadInstance())
                    {
                        ctxTmp.Database.CommandTimeout = int.MaxValue;
                        r = ctxTmp.spovouchers_details.Where(d => d.vod_vouid == vouID).ToList();
                        ctxTmp.Database.Connection.Close();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                return r;
            }

            /// <summary>
            /// Brings the voucher's detail rows in line with the list and matches rows by fee id.
            /// Unmatched items are inserted, matched rows only get their audit fields refreshed,
            /// and stored rows whose fee is absent from the list are deleted. The return value sums
            /// the three counts. Example: stored fees A and B with input B and C gives C inserted,
            /// B updated and A deleted, so 3. An empty list deletes every detail row of the
            /// voucher.
            /// </summary>
            public static int SetVoucherDetails(ESDataModel ctxTrx, string userId, int vouID, List<spovouchers_details> voucherDetailsLst)
            {
                try
                {

                    // An invalid userId throws before any row is read or changed.
                    Guid opGuid = new Guid(userId);

                    int totalInserted = 0;
                    int totalUpdated = 0;

                    // A snapshot taken once. Rows added in the loop are not in it, so two input
                    // items with the same new fee id are both inserted.
                    var tmp = ctxTrx.spovouchers_details.Where(d => d.vod_vouid == vouID).ToList();

                    foreach (var VoucherDet in voucherDetailsLst)
                    {
                        // Matching uses the vouID argument and the fee id. Items need not carry
                        // the voucher id to be recognised as existing.
                        var vd = tmp.FirstOrDefault(ts => ts.vod_vouid == vouID && ts.vod_taxid == VoucherDet.vod_taxid);

                        if (vd == null)
                        {
                            // Only voucher, centre/project, fee, package and period values are
                            // copied from the input; the voucher id always comes from vouID.
                            vd = new spovouchers_details()
                            {
                                vod_vouid = vouID,
                                vod_cprid = VoucherDet.vod_cprid,
                                vod_taxid = VoucherDet.vod_taxid,
                                vod_pacid = VoucherDet.vod_pacid,
                                vod_periodos = VoucherDet.vod_periodos,
                                vod_opinsert = opGuid,
                                vod_dtinsert = DateTime.Now,
                                vod_opmodified = opGuid,
                                vod_dtmodified = DateTime.Now
                            };

                            ctxTrx.spovouchers_details.Add(vd);
                            totalInserted++;
                        }
                        else
                        {
                            //Detail already exists, update it then
                            vd.vod_opmodified = opGuid;
                            // Only the operator and timestamp change on a matched row. Its other
                            // fields keep their stored values, even when the incoming item holds
                            // different ones.
                            vd.vod_dtmodified = DateTime.Now;
                            totalUpdated++;
                        }
                    }

                    // The fee ids that should remain. Any stored row whose fee is not among them
                    // is removed below.
                    var newTaxes = voucherDetailsLst.Select(vd => vd.vod_taxid).ToList() ?? new List<Guid?>();

                    int totalToDelete = 0;

                    // This query reads the database, so rows added earlier in this call and not
                    // yet saved are not in its results. Their fee ids are in newTaxes anyway.
                    var lstToDelete = ctxTrx.spovouchers_details.Where(d => d.vod_vouid == vouID && !newTaxes.Contains(d.vod_taxid)).ToList() ?? new List<spovouchers_details>();
                    {
                        try
                        {
                            totalToDelete += lstToDelete.Count();

                            ctxTrx.spovouchers_details.RemoveRange(lstToDelete);

                        }
                        catch { }
                    };
                    // A single SaveChanges writes the inserts, updates and deletions together.
                    ctxTrx.SaveChanges();

                    // Each matched input item counts once as an update, even when nothing but the
                    // audit fields changed.
                    return totalInserted + totalUpdated + totalToDelete;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion

        #endregion

        #region Enums
        /// <summary>
        /// _NULL takes value 0, and the document types follow as 1 to 5. Each carries its short
        /// code through StringValueAttribute.
        /// </summary>
        public enum DocumentType
        {
            _NULL,
            /// <summary>
            /// Venda a dinheiro
            /// </summary>
            [StringValueAttribute("VD")]
            VD,
            /// <summary>
            /// Fatura
            /// </summary>
            [StringValueAttribute("FAC")]
            FAC,
            /// <summary>
            /// Senha de Evento
            /// </summary>
            [StringValueAttribute("MA")]
            MA,
            /// <summary>
            /// Recibo
            /// </summary>
            [StringValueAttribute("RC")]
            RC,
            /// <summary>
            /// Recibo de Serviços
            /// </summary>
            [StringValueAttribute("RS")]
            RS

        }

        /// <summary>
        /// _NULL is 0 and the other members have explicit values with gaps, such as 20, 23, 30 to
        /// 34 and 99. DD is 5, the same number as PaymentTypes.Sdd. PS is 6, the mp_id the
        /// constructors load into MBPayments.
        /// </summary>
        public enum PaymentType
        {
            _NULL,
            /// <summary>
            /// Dinheiro
            /// </summary>
            [StringValueAttribute("Numerario")]
            Num = 1,
            /// <summary>
            /// Cheque
            /// </summary>
            [StringValueAttribute("Cheque")]
            CH = 2,
            /// <summary>
            /// Multibanco
            /// </summary>
            [StringValueAttribute("Multibanco")]
            MB = 3,
            /// <summary>
            /// Transferência Bancária
            /// </summary>
            [StringValueAttribute("Transferência Bancária")]
            TRF = 4,
            /// <summary>
            /// Debito Directo
            /// </summary>
            [StringValueAttribute("Débito Directo")]
            DD = 5,
            /// <summary>
            /// Pagamento de Serviços
            /// </summary>
            [StringValueAttribute("Pagamento de Serviços")]
            PS = 6,
            /// <summary>
            /// Visa
            /// </summary>
            [StringValueAttribute("Visa")]
            VISA = 7,
            /// <summary>
            /// American Express
            /// </summary>
            [StringValueAttribute("American Express")]
            AMERICAN = 8,
            /// <summary>
            /// Utilização Livre
            /// </summary>
            [StringValueAttribute("Utilização Livre")]
            UL = 9,
            /// <summary>
            /// Cheque Presente / Voucher
            /// </summary>
            [StringValueAttribute("Voucher")]
            VOUCHER = 10,
            /// <summary>
            /// Troco
            /// </summary>
            [StringValueAttribute("Troco")]
            TROCO = 11,
            /// <summary>
            /// Adesão Contratada
            /// </summary>
            [StringValueAttribute("Facturação à Empresa")]
            FACTEMP = 20,
            /// <summary>
            /// MPOS
            /// </summary>
            [StringValueAttribute("MPOS")]
            MPOS = 23,
            /// <summary>
            /// Visa - 3DSecure
            /// </summary>
            [StringValueAttribute("VISA – 3DSecure")]
            VISA_3DSecure = 30,
            /// <summary>
            /// PayPal
            /// </summary>
            [StringValueAttribute("PayPal")]
            PayPal = 31,
            /// <summary>
            /// Easypay Multibanco
            /// </summary>
            [StringValueAttribute("EasypayMB")]
            EasypayMB = 32,
            /// <summary>
            /// Easypay MB Way
            /// </summary>
            [StringValueAttribute("EasypayMBWay")]
            MBWay = 33,
            /// <summary>
            /// Easypay Multibanco v2
            /// </summary>
            [StringValueAttribute("EasypayMBV2")]
            EasypayMBV2 = 34,
            /// <summary>
            /// Multipayment
            /// </summary>
            [StringValueAttribute("MULTI")]
            MULTI = 99
        }

        /// <summary>
        /// Values are implicit: AEPS = 0, AEPE = 1, AEPR = 2, MEPS = 3. Reordering the members
        /// changes these numbers.
        /// </summary>
        public enum PagServEmissionTypes
        {
            /// <summary>
            /// Automatic expedition of services
            /// </summary>
            AEPS,
            /// <summary>
            /// Automatic expedition of exhibition payment
            /// </summary>
            AEPE,
            /// <summary>
            /// Automatic expedition of reactivation payment
            /// </summary>
            AEPR,
            /// <summary>
            /// Manual emission of service payment
            /// </summary>
            MEPS
        }

        /// <summary>
        /// Each member's numeric value is used directly as an mp_id in spomeiospagamento lookups;
        /// Sdd = 5 is used that way in this class. The string attribute repeats the number as text.
        /// CompanyBilling has the same value, 20, as PaymentType.FACTEMP.
        /// </summary>
        public enum PaymentTypes
        {
            /// <summary>
            /// SDD – Sistema de Débito Directo
            /// </summary>
            [StringValueAttribute("5")]
            Sdd = 5,
            /// <summary>
            /// Facturação à Empresa
            /// </summary>
            [StringValueAttribute("20")]
            CompanyBilling = 20,
            /// <summary>
            /// Cobrador
            /// </summary>
            [StringValueAttribute("19")]
            Cobrador = 19
        }

        /// <summary>
        /// Implicit values from ENV_AUT = 0 to REC_REV = 6, in declaration order.
        /// </summary>
        public enum SDDEmissionTypes
        {
            /// <summary>
            /// Envio de ADC negócios
            /// </summary>
            ENV_AUT,
            /// <summary>
            /// Recepção de AutorizaçõIES
            /// </summary>
            REC_AUT,
            /// <summary>
            /// Recepção de Erros
            /// </summary>
            ERR_AUT,
            /// <summary>
            /// BASE de Dados
            /// </summary>
            BAS_AUT,
            /// <summary>
            /// Envio Cobrança
            /// </summary>
            ENV_COB,
            /// <summary>
            /// Recepção de Cobrança
            /// </summary>
            REC_COB,
            /// <summary>
            /// Recepção de Resposta de Cobrança
            /// </summary>
            REC_REV
        }
        /// <summary>
        /// Implicit values from PS2 = 0 to SEPA_BCP = 6, so CA is 1 and BES is 4.
        /// </summary>
        public enum SDDLayout
        {
            /// <summary>
            /// Padrão PayShare 2
            /// </summary>
            PS2,
            CA,
            /// <summary>
            /// Padrão PayShare 3
            /// </summary>
            PS3,
            /// <summary>
            /// Caixa Geral de Depósitos
            /// </summary>
            CGD,
            BES,
            /// <summary>
            /// SEPA
            /// </summary>
            SEPA,
            /// <summary>
            /// SEPA BCP
            /// </summary>
            SEPA_BCP
        }

        /// <summary>
        /// Backed by short. Values step by 5 from 0 to 20, and RAD_NOK is the only negative one, at
        /// -10.
        /// </summary>
        public enum SDDStateCodes : short
        {
            /// <summary>
            /// Instrução de débito directo encontra-se por enviar
            /// </summary>
            EAN_porEnviar = (short)0,
            /// <summary>
            /// Instrução de débito directo encontra-se em “enviada”
            /// </summary>
            EAN_enviado = (short)5,
            /// <summary>
            /// Registo activo e válido 
            /// </summary>
            RAD_OK = 10,
            /// <summary>
            /// Registo inválido
            /// </summary>
            RAD_NOK = -10,
            /// <summary>
            /// Dados da factura enviados
            /// </summary>
            ENV_COB = (short)15,
            /// <summary>
            /// Recibo gerado e válido
            /// </summary>
            REC_COB = (short)20

        }
        /// <summary>
        /// Implicit values start at 0, so each member's number matches its name: R00 = 0, R05 = 5,
        /// R20 = 20. The string attribute holds the response text in uppercase.
        /// </summary>
        public enum SDDResponses
        {
            /// <summary>
            /// Normal; lançamento executado
            /// </summary>
            [StringValueAttribute("NORMAL; LANÇAMENTO EXECUTADO")]
            R00,
            /// <summary>
            /// Não existe autorização de débito
            /// </summary>
            [StringValueAttribute("NÃO EXISTE AUTORIZAÇÃO DE DÉBITO")]
            R01,
            /// <summary>
            /// Recusa de débito, pelo banco
            /// </summary>
            [StringValueAttribute("RECUSA DE DÉBITO, PELO BANCO")]
            R02,
            /// <summary>
            /// Conta sem saldo ou saldo insuficiente
            /// </summary>
            [StringValueAttribute("CONTA SEM SALDO OU SALDO INSUFICIENTE")]
            R03,
            /// <summary>
            /// Conta inexistente
            /// </summary>
            [StringValueAttribute("CONTA INEXISTENTE")]
            R04,
            /// <summary>
            /// Registo inválido
            /// </summary>
            [StringValueAttribute("REGISTO INVÁLIDO")]
            R05,
            /// <summary>
            /// Cancelamento das instruções, (pelo cliente)
            /// </summary>
            [StringValueAttribute("CANCELAMENTO DAS INSTRUÇÕES, (PELO CLIENTE)")]
            R06,
            /// <summary>
            /// Dados do nib da conta ordenante inválidos
            /// </summary>
            [StringValueAttribute("DADOS DO NIB DA CONTA ORDENANTE INVÁLIDOS")]
            R07,
            /// <summary>
            /// Dados do nib da conta destinatária inválidos e não foram corrigidos pelo banco
            /// </summary>
            [StringValueAttribute("DADOS DO NIB DA CONTA DESTINATÁRIA INVÁLIDOS E NÃO FORAM CORRIGIDOS PELO BANCO")]
            R08,
            /// <summary>
            /// Dados do nib da conta destinatária inválidos mas foram corrigidos pelo banco
            /// </summary>
            [StringValueAttribute("DADOS DO NIB DA CONTA DESTINATÁRIA INVÁLIDOS MAS FORAM CORRIGIDOS PELO BANCO")]
            R09,
            /// <summary>
            /// Conta destinatária nao movimentável
            /// </summary>
            [StringValueAttribute("CONTA DESTINATÁRIA NÃO MOVIMENTÁVEL")]
            R10,
            /// <summary>
            /// Operação com o campo “refª. Na empresa” inválido
            /// </summary>
            [StringValueAttribute("OPERAÇÃO COM O CAMPO “REFª. NA EMPRESA” INVÁLIDO")]
            R11,
            /// <summary>
            /// Recusa da operação pelo cliente
            /// </summary>
            [StringValueAttribute("RECUSA DA OPERAÇÃO PELO CLIENTE")]
            R12,
            /// <summary>
            /// Código da moeda inválido
            /// </summary>
            [StringValueAttribute("CÓDIGO DA MOEDA INVÁLIDO")]
            R13,
            /// <summary>
            /// Conta ordenante nao movimentável
            /// </summary>
            [StringValueAttribute("CONTA ORDENANTE NÃO MOVIMENTÁVEL")]
            R14,
            /// <summary>
            /// Não aceitação das instruções, pelo banco
            /// </summary>
            [StringValueAttribute("NÃO ACEITAÇÃO DAS INSTRUÇÕES, PELO BANCO")]
            R15,
            /// <summary>
            /// Cancelamento das instruções, pelo banco
            /// </summary>
            [StringValueAttribute("CANCELAMENTO DAS INSTRUÇÕES, PELO BANCO")]
            R16,
            /// <summary>
            /// Valor superior ao montante máximo autorizado
            /// </summary>
            [StringValueAttribute("VALOR SUPERIOR AO MONTANTE MÁXIMO AUTORIZADO")]
            R17,
            /// <summary>
            /// Autorização caducada
            /// </summary>
            [StringValueAttribute("AUTORIZAÇÃO CADUCADA")]
            R18,
            /// <summary>
            /// Anulação de instrução já rejeitada
            /// </summary>
            [StringValueAttribute("ANULAÇÃO DE INSTRUÇÃO JÁ REJEITADA")]
            R19,
            /// <summary>
            /// Suspensão temporária da ADC
            /// </summary>
            [StringValueAttribute("SUSPENSÃO TEMPORÁRIA DA ADC")]
            R20
        }

        //AV = Aviso de débito
        //V1 = R1 – Aviso inicial por emissão de cobrança iniciada pelo cliente
        //V2 = R2 – Aviso inicial por mudança de expediente
        //V3 = G2 – Aviso inicial por avaliação, por parte do emitente, permitida apenas por alteração da identificação de quem autoriza ou por cobrança por primeira vez ou única
        //V4 = R1 – Aviso inicial por alteração da identificação de quem autoriza
        //V5 = RC – Aviso de débito, por cobrança pontual para instrução repetida por recusa da cobrança pontual anterior
        //V6 = G1 – Aviso inicial por avaliação, por parte do emitente, para cobranças repetitivas ou pontuais reformadas ou não reformadas, coberta por autorizações pontuais, audíveis pelo Mandato (quando exigido)
        public enum SDDTiposOperacaoNaoSEPA
        {
            /// <summary>
            /// Aviso de débito
            /// V6 = G1 – Aviso inicial por avaliação, por parte do emitente, para cobranças repetitivas ou pontuais reformadas ou não reformadas, coberta por autorizações pontuais, audíveis pelo Mandato (quando exigido)
            /// V5 = RC – Aviso de débito, por cobrança pontual para instrução repetida por recusa da cobrança pontual anterior
            /// V4 = R1 – Aviso inicial por alteração da identificação de quem autoriza
            /// V3 = G2 – Aviso inicial por avaliação, por parte do emitente, permitida apenas por alteração da identificação de quem autoriza ou por cobrança por primeira vez ou única
            /// V2 = R2 – Aviso inicial por mudança de expediente
            /// V1 = R1 – Aviso inicial por emissão de cobrança iniciada pelo cliente
            /// </summary>
            [StringValueAttribute("Quota61")]
            Quota = 61,
            /// <summary>
            /// Aviso de débito
            /// V6 = G1 – Aviso inicial por avaliação, por parte do emitente, para cobranças repetitivas ou pontuais reformadas ou não reformadas, coberta por autorizações pontuais, audíveis pelo Mandato (quando exigido)
            /// V5 = RC – Aviso de débito, por cobrança pontual para instrução repetida por recusa da cobrança pontual anterior
            /// V4 = R1 – Aviso inicial por alteração da identificação de quem autoriza
            /// V3 = G2 – Aviso inicial por avaliação, por parte do emitente, permitida apenas por alteração da identificação de quem autoriza ou por cobrança por primeira vez ou única
            /// V2 = R2 – Aviso inicial por mudança de expediente
            /// V1 = R1 – Aviso inicial por emissão de cobrança iniciada pelo cliente
            /// </summary>
            [StringValueAttribute("Cobranca64")]
            Cobrança = 64
        }

        /// <summary>
        /// Implicit values from MASTER = 0 to OUTRO_DETALHE = 4.
        /// </summary>
        public enum TIPO_LINHA
        {
            MASTER,
            DETALHE,
            SALDOINI,
            OUTRO_MASTER,
            OUTRO_DETALHE
        }

        /// <summary>
        /// Implicit values 0 to 3, in order of the ordinances. The string attribute pairs each
        /// ordinance with its SAF-T version text.
        /// </summary>
        public enum PortariasSAFT
        {
            [StringValueAttribute("Portaria nº 1192/2009 (Versão 1.01_01)")]
            Portaria_1192_2009,
            [StringValueAttribute("Portaria nº 160/2013 (Versão 1.02_01)")]
            Portaria_160_2013,
            [StringValueAttribute("Portaria nº 274/2013 (Versão 1.03_01)")]
            Portaria_274_2013,
            [StringValueAttribute("Portaria nº 302/2016 (Versão 1.04_01)")]
            Portaria_302_2016,

        }

        #endregion
    }
}
