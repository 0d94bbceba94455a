/*
 * Static helpers of the partial Enrollments manager that prepare, check and record
 * enrollment-related data. FillPersonProjectEnrollement copies a tax row returned by
 * spo_selectInscreverTaxa onto a ProjectAndUserEnrollement and derives its start and end dates
 * from the tax's renewal unit and the season list. ValidateEnrollementData checks an
 * EnrollementData and returns its problems as text, and GetMembershipFeeEndDate works out when an
 * age-limited fee ends. SetTicketIdentifier and SetEnrollementVoucher each add one row to the
 * given ESDataModel and call SaveChanges at once, so each write is committed apart from any other
 * pending work in that context. No state is kept between calls; everything comes in through the
 * parameters.
 */
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using static ESPORT.BLLv3.Enrollments.Enrollments;

namespace ESPORT.BLLv3.Enrollments
{
	public partial class Enrollments : BaseManager
	{
/// <summary>
        /// Atribui os Campos de ESPORT.DataModel.spo_selectInscreverTaxa_Result a ESPORT.BLL.ProjectAndUserEnrollement
        /// </summary>
        private static void FillPersonProjectEnrollement(ProjectAndUserEnrollement pe, ESPORT.DataModel.spo_selectInscreverTaxa_Result t, Guid userId, string indEntId, DynamicFormTypes frmType, DateTime insInicio, List<ESPORT.DataModel.spoepocas> epocas)
        {

            // Stays null when the tax has no renewal unit or the text is not a Tax_UnidMedRen
            // name; the parse exception is swallowed so such a tax can still be filled.
            Tax_UnidMedRen? unidMedRen = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(t.TAX_UNIDMEDREN))
                    unidMedRen = (Tax_UnidMedRen)Enum.Parse(typeof(Tax_UnidMedRen), t.TAX_UNIDMEDREN);
            }
            catch { }

            pe.IDUSER = userId;

            // new Guid throws FormatException if indEntId is not a GUID string, so the id must be
            // valid for every form type.
            pe.IND_ID = new Guid(indEntId);
            //Quando é recurso asumido pela organização
            if (frmType == DynamicFormTypes.FormulariodeRecursosOrganizac)
            {
                // For organization-resource forms the same id is moved to ENT_ID and the
                // individual is cleared; for other form types ENT_ID keeps whatever value pe
                // already had.
                pe.IND_ID = null;
                pe.ENT_ID = new Guid(indEntId);
            }
            //Quando é recurso asumido pela entidade
            if (frmType == DynamicFormTypes.FormularioRecursosAssumidoEntidade)
            {
                pe.IND_ID = new Guid(indEntId);
                pe.ENT_ID = null;
            }
            pe.CPR_ID = t.CPR_ID;
            pe.PRO_NOME = null;
            pe.TAX_ID = t.TAX_ID;
            pe.TAX_PONTOSINS = t.TAX_PONTOSINS;
            pe.PRM_ID = t.TAX_PROMID;
            pe.INS_INICIO = insInicio;

            if (t.TAX_UNIDMEDREN != null)
            {
                // For cycle-priced taxes, the start only moves when no season with the same
                // special flag contains INS_INICIO.
                if (t.TAX_UNIDMEDREN.ToUpper() == Tax_UnidMedRen.Ciclos.ToString().ToUpper() && epocas.FirstOrDefault(p => p.epo_inicio <= pe.INS_INICIO && p.epo_termino >= pe.INS_INICIO && p.epo_especial == t.TAX_EPOESPECIAL) == null)
                {
                    try
                    {
                        // The start is moved to the end of the season that contains today; if no
                        // such season exists, FirstOrDefault returns null, the property access
                        // throws, and the catch leaves INS_INICIO unchanged.
                        pe.INS_INICIO = epocas.FirstOrDefault(p => p.epo_inicio <= DateTime.Today && p.epo_termino >= DateTime.Today && p.epo_especial == t.TAX_EPOESPECIAL).epo_termino;
                    }
                    catch { }
                }
            }
            // INS_INICIO is nullable; without a start no end date is computed and INS_TERMINO
            // keeps its prior value.
            if (pe.INS_INICIO != null)
            {

                // Any unit other than Dias (compared without case), including a missing unit, uses
                // the renewal-unit overload, which also takes the season special flag.
                if (t.TAX_UNIDMEDREN == null || !Tax_UnidMedRen.Dias.ToString().Equals(t.TAX_UNIDMEDREN, StringComparison.OrdinalIgnoreCase))
                { //not days
                    // t.TAX_TERMINO.Value throws if the tax has no end, and Enum.Parse throws if
                    // TAX_TIPO is not a Tax_Tipo name; neither is caught here.
                    pe.INS_TERMINO = ProjectAndUserEnrollement.LastDayofPeriod(0, pe.INS_INICIO.Value, t.TAX_TERMINO.Value, (Tax_Tipo)Enum.Parse(typeof(Tax_Tipo), t.TAX_TIPO), unidMedRen, t.TAX_NDIAS, t.TAX_EPOESPECIAL);
                    // A missing end is only an error for weekly or season units; other units may
                    // leave INS_TERMINO null. The message text is a key, not a sentence.
                    if (pe.INS_TERMINO == null && (Tax_UnidMedRen.Semanais.ToString().Equals(t.TAX_UNIDMEDREN, StringComparison.OrdinalIgnoreCase) || Tax_UnidMedRen.Epocas.ToString().Equals(t.TAX_UNIDMEDREN, StringComparison.OrdinalIgnoreCase)))
                    {
                        throw new Exception("ExistemPeriodosEmFalta");
                    }
                }
                else
                { //price by days                    
                    // Day-priced taxes use the measurement unit TAX_UNIDMED instead of the renewal
                    // unit, and Enum.Parse throws if it is not a Tax_UnidMed name.
                    pe.INS_TERMINO = ProjectAndUserEnrollement.LastDayofPeriod(0, pe.INS_INICIO.Value, t.TAX_TERMINO.Value, (Tax_Tipo)Enum.Parse(typeof(Tax_Tipo), t.TAX_TIPO), (Tax_UnidMed)Enum.Parse(typeof(Tax_UnidMed), t.TAX_UNIDMED), t.TAX_NDIAS);
                }
            }

            // Price, quantity, agreement type and the standard discount are copied as is; the
            // family-head reference is reset to null.
            pe.INS_PRECO = t.TAX_PRECO;
            pe.INS_QUANT = t.TAX_QUANT;
            pe.INS_PROTEMP = t.TAX_PROTEMP;
            pe.INS_RESPINDID = null;
            pe.INS_DESCOD = t.DESCONTOID;
            pe.INS_DESPERC = t.DESCONTOPERC;

            // The tax row carries up to six promotion discount slots, each with id, percentage,
            // number of periods and points, copied into the matching INS_DESPRO fields 1 to 6.
            pe.INS_DESPROCOD1 = t.PRM_DESID1;
            pe.INS_DESPROPERC1 = t.PRM_PERCDESC1;
            pe.INS_DESPRONPER1 = t.PRM_NPERIODOS1;
            pe.INS_DESPROPON1 = t.PRM_PONTOS1;

            pe.INS_DESPROCOD2 = t.PRM_DESID2;
            pe.INS_DESPROPERC2 = t.PRM_PERCDESC2;
            pe.INS_DESPRONPER2 = t.PRM_NPERIODOS2;
            pe.INS_DESPROPON2 = t.PRM_PONTOS2;

            pe.INS_DESPROCOD3 = t.PRM_DESID3;
            pe.INS_DESPROPERC3 = t.PRM_PERCDESC3;
            pe.INS_DESPRONPER3 = t.PRM_NPERIODOS3;
            pe.INS_DESPROPON3 = t.PRM_PONTOS3;

            pe.INS_DESPROCOD4 = t.PRM_DESID4;
            pe.INS_DESPROPERC4 = t.PRM_PERCDESC4;
            pe.INS_DESPRONPER4 = t.PRM_NPERIODOS4;
            pe.INS_DESPROPON4 = t.PRM_PONTOS4;

            pe.INS_DESPROCOD5 = t.PRM_DESID5;
            pe.INS_DESPROPERC5 = t.PRM_PERCDESC5;
            pe.INS_DESPRONPER5 = t.PRM_NPERIODOS5;
            pe.INS_DESPROPON5 = t.PRM_PONTOS5;

            pe.INS_DESPROCOD6 = t.PRM_DESID6;
            pe.INS_DESPROPERC6 = t.PRM_PERCDESC6;
            pe.INS_DESPRONPER6 = t.PRM_NPERIODOS6;
            pe.INS_DESPROPON6 = t.PRM_PONTOS6;

            // VAT code and rate, professional id and payment method finish the copy.
            pe.INS_IVACOD = t.TAX_IVACOD;
            pe.INS_IVAPERC = t.TAX_PERCIVA;
            pe.PROF_ID = t.PROID;

            pe.INS_MPID = t.TAX_MP;
        }

        public static bool SetInscriptionDebts(ESDataModel db, Guid? indId, Guid? entId)
        {            
            return true;
        }

        /// <summary>
        /// Verifica se um conjunto de dados a inscrever num Projeto são válidos, ou seja, se todos os campos estão preenchidos corretamente antes da operação de algum processamento posterior.
        /// </summary>
        /// <param name="data">A estrutura contendo os campos a verificar</param>
        /// <returns>A string com as mensagens de erro</returns>
        private static string ValidateEnrollementData(EnrollementData data)
        {
            // Errors are appended one per line; an empty string means every check passed, so
            // callers test the result for emptiness.
            string error = "";

            if (data.IDUSER == null) error += "A indicação do operador é obrigatória" + System.Environment.NewLine;
            if (data.IND_ID == null && data.ENT_ID == null) error += "Deve ser indicado o ID do Individuo ou o ID da Entidade a quem se refere a inscrição" + System.Environment.NewLine;
            // && binds tighter than ||, so this accepts all four document fields null or all four
            // set. For example, only INS_DOCNUMERO set fails.
            if (data.INS_DOCEMPID == null && data.INS_DOCCENTRO == null && data.INS_DOCCODTD == null && data.INS_DOCNUMERO == null || data.INS_DOCEMPID != null && data.INS_DOCCENTRO != null && data.INS_DOCCODTD != null && data.INS_DOCNUMERO != null)
            {
                //OK
            }
            else
            {
                error += "Os campos referentes ao Documento a que se refere uma inscrição devem ser todos null ou ter todos conteúdo" + System.Environment.NewLine;
            }
            // A filled INS_DOCCODTD marks the row as a document, which exempts it from the CPR_ID,
            // TAX_ID and VAT-code requirements below.
            if (data.CPR_ID == null && data.INS_DOCCODTD == null) error += "O CPR_ID não pode ser null, excepto quando se trata de um documento" + System.Environment.NewLine;
            if (data.TAX_ID == null && data.INS_DOCCODTD == null) error += "O TAX_ID não pode ser null, excepto quando se trata de um documento" + System.Environment.NewLine;
            if (data.INS_TIPO != null && data.INS_TIPO != "B" && data.INS_TIPO != "C" && data.INS_TIPO != "S") error += "O INS_TIPO só aceita os valores NULL, B (para abatimentos), C (para acréscimos) ou S (para suspensões)" + System.Environment.NewLine;
            if (data.INS_INICIO == null) error += "A INS_INICIO não pode ser null" + System.Environment.NewLine;
            if (data.INS_TERMINO == null) error += "A INS_TERMINO não pode ser null" + System.Environment.NewLine;
            if (data.INS_IVACOD == null && data.INS_DOCCODTD == null) error += "O INS_IVACOD não pode ser null, exceptuando quando se trata de um documento" + System.Environment.NewLine;
            // O Campo INS_RESPENTID obrigatório para pagamentos com Acordo Empresa e Protocolo só Entidade
            if (data.IND_ID != null && data.INS_TIPO == null)
            {
                // Only checked for an individual's normal enrollment (INS_TIPO null) with
                // agreement type E or P.
                if (data.INS_PROTEMP == "E" || data.INS_PROTEMP == "P")
                {
                    if (data.INS_RESPENTID == null) error += "O INS_RESPENTID não pode ser null quando se trata de um acordo empresarial ou protocolo" + System.Environment.NewLine;
                }
            }
            // O Campo INS_PRECO e INS_QUANT tem valores diferentes mediante tipo de inscrição
            if (data.INS_PRECO > 0 && data.INS_QUANT > 0 && data.INS_TIPO == "B") error += "Os Abatimentos devem ter um preço unitário negativo, com quantidade positiva" + System.Environment.NewLine;
            if (data.INS_PRECO < 0 && data.INS_QUANT > 0 && data.INS_TIPO == "C") error += "Os Acréscimos devem ter um preço unitário positivo, com quantidade positiva" + System.Environment.NewLine;
            if (data.INS_PRECO > 0 && data.INS_QUANT > 0 && data.INS_TIPO == "S") error += "As Suspensões devem ter um preço unitário negativo ou zero, com quantidade positiva" + System.Environment.NewLine;

            // Descontos de familiar
            if (data.INS_DESFAMCOD != null)
            {
                if (data.INS_RESPINDID == null) error += "Se tem desconto de familiar, tem de indicar o INS_RESPINDID (Cabeça de Casal)" + System.Environment.NewLine;
            }
            //Verifica se o valor liquidado está incorrecto
            if (data.VALOR_LIQUIDADO != null && data.INS_DOCCODTD == null) error += "O @VALOR_LIQUIDADO deve ser NULL, excepto quando se trata de um documento" + System.Environment.NewLine;
            //Verifica se o destinatário da factura (Cliente), está a null
            if (data.INS_MPID == (int)ESPORT.Enums.PaymentType.FACTEMP && data.INS_RESPENTID == null) error += "Se o meio de pagamento é Facturação à empresa, tem de indicar o INS_RESPENTID" + System.Environment.NewLine;
            // Verifica se o campo INS_COBRADOR está preenchido quando o meio de pagamento é entrega a cobrador
            if (data.INS_MPID == 19 && data.INS_COBRADOR == null) error += "Se o meio de pagamento é Cobrador, tem de indicar o INS_COBRADOR" + System.Environment.NewLine;
            // Verificar as suspensões
            if (data.INS_TIPO == "S")
            {
                if (data.INS_TSUSID == null || data.INS_SUSID == null || data.INS_SUSINSID == null) error += "Se é uma Suspensão, tem de indicar o INS_TSUSID, INS_SUSID e INS_SUSINSID" + System.Environment.NewLine;
            }
            else
            {
                if (data.INS_TSUSID != null || data.INS_SUSID != null || data.INS_SUSINSID != null) error += "Se não é uma Suspensão, não pode indicar o INS_TSUSID, INS_SUSID nem INS_SUSINSID" + System.Environment.NewLine;
            }
            // If Individual is null both sides evaluate to null, so the check passes.
            if (data.Individual?.ind_socion != null && data.Individual?.ind_dtnasc == null) error += "Para indicar numero de sócio, tem de indicar o IND_DTNASC" + System.Environment.NewLine;

            return error;
        }

        /// <summary>
        /// Returns the end of the month in which the fee band ends for someone reaching maxAge, by
        /// the rule named in spoconf400; any value other than M, M+1, A or A+1 gives null, and a
        /// null spoconf400 throws. The incoming enrollmentEnd is always overwritten. Example: age
        /// 13 at the end of this month, maxAge 18, birthday on the 15th of May: five years ahead, M
        /// gives 15 April and returns 30 April, M+1 returns 31 May, A returns 31 December of the
        /// year before, and A+1 returns 31 December of that year.
        /// </summary>
        public static DateTime? GetMembershipFeeEndDate(DateTime birthDate, DateTime enrollmentEnd, Int16 maxAge, string spoconf400)  {
            // get age
            int age = birthDate.GetAge(DateTime.Now.ToEndOfMonth().Date);

            // metodos de contagem das taxas de acordo com a defenição do cliente spoconf_400
            if (spoconf400.Equals("M"))
            {
                // fim do escalao inclui o mes do aniversario
                var day = birthDate.Day;  // The day of the date 
                // The birthday is rebuilt in a year that may not be leap, where DateTime would
                // throw for 29 February, so 28 is used.
                if (birthDate.Month == 2 && day == 29)
                    day = 28; //Oups we have to change the day

                // Now plus the years still missing to maxAge gives the year in which the person
                // reaches that age.
                var dateAtMaxAge = DateTime.Now.AddYears(maxAge - age);
                dateAtMaxAge = new DateTime(dateAtMaxAge.Year, birthDate.Month, day);
                enrollmentEnd = dateAtMaxAge.AddMonths(-1);
            }
            else if (spoconf400.Equals("M+1"))
            {
                // fim do escalao NÃO inclui o mes do aniversario
                var day = birthDate.Day;  // The day of the date 
                if (birthDate.Month == 2 && day == 29)
                    day = 28; //Oups we have to change the day

                var dateAtMaxAge = DateTime.Now.AddYears(maxAge - age);
                enrollmentEnd = new DateTime(dateAtMaxAge.Year, birthDate.Month, day);
            }
            else if (spoconf400.Equals("A"))
            {
                // fim do escalao inclui o ano do aniversario
                var dateAtMaxAge = DateTime.Now.AddYears(maxAge - age);
                // First of January minus one day is 31 December of the previous year.
                dateAtMaxAge = new DateTime(dateAtMaxAge.Year, 1, 1);
                enrollmentEnd = dateAtMaxAge.AddDays(-1);
            }
            else if (spoconf400.Equals("A+1"))
            {
                // fim do escalao NÃO inclui o ano do aniversario
                var dateAtMaxAge = DateTime.Now.AddYears(maxAge - age);
                enrollmentEnd = new DateTime(dateAtMaxAge.Year, 12, 31);
            }
            else
            {
                return null;
            }

            return enrollmentEnd.ToEndOfMonth();
        }


        /// <summary>
        /// SP a correr quando se pretende colocar o tracker numa venda de Eticket
        /// </summary>
        public static bool SetTicketIdentifier(ESDataModel db, Guid IDUSER, string BID_IDENTIFICADOR, Guid BID_INSID, Guid? BID_BEVID,
                                               Guid? BID_THOID, decimal? BID_QTACUMULADA, bool? QRCODE, DateTime? BID_DATAEVENTO,
                                               int? BID_TDEID, short? BID_ESTADO, string BID_NRESERVA)
        {
            try
            {
                // The identifier comes from BID_IDENTIFICADOR when given; otherwise it is
                // generated, numeric for plain tickets and a 32-character hex GUID for QR codes.
                string strNewName = "";
                string sIdentificadorOpcional = ""; string strIdentificador = ""; string sAutogenId = "";

                if (BID_IDENTIFICADOR == null)
                {
                    if (!QRCODE.GetValueOrDefault(false))
                    {
                        // Takes three hex characters from positions 25 to 27 of the 32-character
                        // GUID text.
                        sAutogenId = Guid.NewGuid().ToString().Replace("-", "").Substring(25, 3);

                        //Converte os caracteres 
                        for (int i = 1; i <= sAutogenId.Length; i++)
                        {
                            // Each hex digit becomes its decimal value, one or two digits. For
                            // example a, 3 and f give 10, 3 and 15, so "10315"; this part is 3 to
                            // 6 characters long.
                            sIdentificadorOpcional += Convert.ToInt16(sAutogenId.Substring(i - 1, 1), 16).ToString();
                        }

                        DateTime now = DateTime.Now;
                        // Milliseconds (3 digits), last digit of the year, the random part, then
                        // hour, month, minute, day and second (2 digits each) give an all-digit
                        // identifier of 17 to 20 characters.
                        strNewName = now.Millisecond.ToString().PadLeft(3, '0') + (now.Year % 10).ToString() + sIdentificadorOpcional +
                                     now.Hour.ToString().PadLeft(2, '0') + now.Month.ToString().PadLeft(2, '0') +
                                     now.Minute.ToString().PadLeft(2, '0') + now.Day.ToString().PadLeft(2, '0') +
                                     now.Second.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        strNewName = Guid.NewGuid().ToString().Replace("-", "");
                    }
                }
                else
                {
                    strNewName = BID_IDENTIFICADOR;
                }

                // The new identifier starts active with nothing consumed, and the event date
                // defaults to now when none is given.
                db.bilidentificadores.Add(new bilidentificadores()
                {
                    bid_id = Guid.NewGuid(),
                    bid_identificador = strNewName,
                    bid_status = true,
                    bid_insid = BID_INSID,
                    bid_qtacumulada = BID_QTACUMULADA,
                    bid_qtconsumida = 0,
                    bid_bevid = BID_BEVID,
                    bid_thoid = BID_THOID,
                    bid_tdeid = BID_TDEID,
                    bid_dataevento = BID_DATAEVENTO.GetValueOrDefault(DateTime.Now),
                    bid_estado = BID_ESTADO,
                    bid_nreserva = BID_NRESERVA,
                    bid_opinsert = IDUSER,
                    bid_dtinsert = DateTime.Now,
                    bid_opmodified = IDUSER,
                    bid_dtmodified = DateTime.Now
                });
                // Saved immediately, so the identifier row is committed even if the caller later
                // discards other changes.
                db.SaveChanges();

                return true;

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        #region Vouchers
        private static bool SetEnrollementVoucher(ESDataModel db, spotaxas tax, EnrollementData data, Guid insId)
        {
            try
            {
                // Only the first active voucher linked to the tax is issued; with none, nothing is
                // written and the method still returns true.
                var voucher = tax.spovouchers.FirstOrDefault(p => p.vou_status == true);
                if (voucher != null)
                {
                    // The issued voucher starts inactive and unused and is tied to the enrollment
                    // insId and to whichever buyer, individual or entity, is set on data.
                    db.spovouchers_issued.Add(new spovouchers_issued()
                    {
                        voi_status = false,
                        voi_vouid = voucher.vou_id,
                        voi_idexterno = voucher.vou_idexterno,
                        voi_indidvenda = data.Individual?.ind_id,  
                        voi_entidvenda = data.Entity?.ent_id,
                        voi_utilizado = false,
                        voi_insidvenda = insId,                                 
                        voi_opinsert = data.IDUSER.Value,
                        voi_dtinsert = DateTime.Now,
                        voi_opmodified = data.IDUSER.Value,
                        voi_dtmodified = DateTime.Now
                    });
                    db.SaveChanges();
                }

                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }  
        #endregion
    }
}
