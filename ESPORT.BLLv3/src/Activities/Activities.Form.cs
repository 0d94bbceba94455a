/*
 * Fills an incoming activity form request with everything a client needs to show one dynamic form
 * for one person, and returns the same object. GetForm checks the request, collects the active
 * non-title questions of the requested form, and reorders them by the form held in formGeral. It
 * turns them into DynamicFormQuestions, then builds one prefilled answer per question from the
 * person's spoindividuos row or the matching spoindadicionais row. Last, it runs each lookup query
 * those questions need and attaches the active self-service segments.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Utils.Utilities;
using Shared.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Activities
{
	public partial class Activities : BaseManager
	{
		/// <summary>
		/// Mutates and returns the given request rather than building a new object. FormId and
		/// IndId are both required.
		/// </summary>
		public ActivityForm GetForm(ActivityForm request)
		{
			// In this branch request is null, so request?.Language passes a null language to the
			// resource lookup.
			if (request == null)
			{
				throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, request?.Language, new List<string>() { "request" }), HttpStatusCode.ExpectationFailed);
			}
			else if (!request.FormId.HasValue)
			{
				throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, request.Language, new List<string>() { "FormId" }), HttpStatusCode.ExpectationFailed);
			}
			else if (!request.IndId.HasValue)
			{
				throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, request.Language, new List<string>() { "IndId" }), HttpStatusCode.ExpectationFailed);
			}

			// All master rows whose frm_id equals FormId. The loop below reads their questions
			// through the navigation property.
			List<frmformularios_master> forms = this.db.frmformularios_master.Where(c => request.FormId.Value == c.frm_id).ToList();
			// Read only to supply display order. It must exist whenever any question was
			// collected, because the ordering step dereferences it without a null check.
			frmformularios_master mast = this.db.frmformularios_master.FirstOrDefault(c => c.frm_id == this.formGeral);
			List<frmformularios_perguntas> lstPergs = new List<frmformularios_perguntas>();
			foreach (var form in forms)
			{
				// Keeps only active questions that are neither Título nor SubTítulo, and skips a
				// question whose per_frdid is already in lstPergs from an earlier form.
				lstPergs.AddRange(form.frmformularios_perguntas.Where(c => c.per_status == true && !lstPergs.Any(p => p.per_frdid == c.per_frdid) && (c.tipoEnum != ESPORT.Enums.FormulariosTiposPergunta.Título) && c.tipoEnum != ESPORT.Enums.FormulariosTiposPergunta.SubTítulo));
			}

			// A question takes the per_ordem of the active question with the same per_frdid in the
			// formGeral form, otherwise it keeps its own. Example: a question with per_frdid 7 and
			// order 3, where formGeral has per_frdid 7 at order 10, ends with order 10.
			lstPergs.ForEach(c => c.per_ordem = mast.frmformularios_perguntas.FirstOrDefault(p => p.per_status == true && p.per_frdid == c.per_frdid)?.per_ordem ?? c.per_ordem);

			//Load dynamic questions
			request.DynamicFormQuestions = ESPORT.BLLv3.Forms.FormsManager.ConvertMasterToTableData(new frmformularios_master() { frmformularios_perguntas = lstPergs });

			// Both lists start empty so the loops below can append to them.
			request.DynamicFormAnswers = new List<FormsAnswers>();
			request.DynamicFormQueries = new List<FormsQueries>();

			spoindividuos ind = null;
			List<spoindadicionais> lstixd = new List<spoindadicionais>();
			FormsAnswers ixd = null;
			// The person supplies most prefilled values; an unknown IndId ends the call with 404
			// NotFound.
			ind = this.db.spoindividuos.FirstOrDefault(c => c.ind_id == request.IndId);
			if (ind == null)
			{
				throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OUtenteIndicadoNaoExiste, request.Language, null), HttpStatusCode.NotFound);
			}

			// Loads all extra-value rows of the person once; each question is matched to one of
			// them by per_frdid.
			lstixd = this.db.spoindadicionais.Where(c => c.iad_indid == request.IndId).ToList();

			spoindadicionais iad;
			foreach (var perg in lstPergs)
			{
				// iad is null when the person has no stored value for this question; the cases
				// read it through ?. for that reason.
				iad = lstixd.FirstOrDefault(c => c.iad_frdid == perg.per_frdid);
				// Default answer for question types not listed in the switch, and for CodigoPostal
				// when the person has no postal code.
				ixd = new FormsAnswers();
				switch (perg.tipoEnum)
				{
					case FormulariosTiposPergunta.TextoLivre:
						ixd = new FormsAnswers()
						{
							resp_str = iad?.iad_valor
						};
						break;
					// resp_bit is true only when the stored text is exactly "True". resp_prpid
					// always points at the "Sim" option, whatever the stored value.
					case FormulariosTiposPergunta.LigarDesligar:
						ixd = new FormsAnswers()
						{
							resp_bit = iad?.iad_valor == "True",
							resp_prpid = perg.frmformularios_perguntas_respostaspossiveis.FirstOrDefault(c => c.prp_opcao == "Sim")?.prp_id,
						};
						break;
					// resp_bit records whether any value is stored. The option is found by
					// matching its prp_opcao text to the stored text.
					case FormulariosTiposPergunta.MultiplaEscolha:
						FormsAnswers oixd = new FormsAnswers()
						{
							resp_bit = !String.IsNullOrWhiteSpace(iad?.iad_valor),
						};
						var dic = perg.frmformularios_perguntas_respostaspossiveis.FirstOrDefault(c => c.prp_opcao == iad?.iad_valor);
						oixd.resp_prpid = dic?.prp_id;
						ixd = oixd;
						break;
					// Convert.ToDateTime parses with the current thread culture.
					case FormulariosTiposPergunta.Data:
						ixd = new FormsAnswers()
						{
							resp_data1 = string.IsNullOrWhiteSpace(iad?.iad_valor) ? (DateTime?)null : Convert.ToDateTime(iad.iad_valor),
						};
						break;
					case FormulariosTiposPergunta.Hora:
						ixd = new FormsAnswers()
						{
							resp_hora1 = iad?.iad_valor
						};
						break;
					// Convert.ToInt32 returns 0 for a null string, so a missing value becomes 0.
					// Non-numeric text throws FormatException.
					case FormulariosTiposPergunta.Numerico:
						ixd = new FormsAnswers()
						{
							resp_int1 = Convert.ToInt32(iad?.iad_valor)
						};
						break;
					// Invariant culture means "12.5" is read as 12.5 regardless of server locale.
					// A missing value becomes 0.
					case FormulariosTiposPergunta.Decimal:
					case FormulariosTiposPergunta.Valor:
					case FormulariosTiposPergunta.Percentagem:
						ixd = new FormsAnswers()
						{
							resp_dec1 = Convert.ToDecimal(iad?.iad_valor, CultureInfo.InvariantCulture)
						};
						break;
					// The stored value has the form "filename|base64". The MIME type comes from
					// the text after the last dot: "doc.pdf" gives application/pdf, "a.png" gives
					// image/png. SizeDesc divides by 1024 as integers before formatting, so 2048
					// bytes gives "2.0 KB" and 500 bytes gives "500B".
					case FormulariosTiposPergunta.Upload:
						if (!string.IsNullOrWhiteSpace(iad?.iad_valor))
						{
							var blobs = new List<FormsAnswersBlobs>();
							var Base64 = iad.iad_valor.Split('|')[1];
							var bytes = FileUtilities.FromBase64(Base64);
							blobs.Add(new FormsAnswersBlobs()
							{
								rblo_filename = iad.iad_valor.Split('|')[0],
								rblo_blob = bytes,
								rblo_mimetype = iad.iad_valor.Split('|')[0].Split('.').Last() == "pdf" ? "application/pdf" : "image/" + iad.iad_valor.Split('|')[0].Split('.').Last(),
								rblo_ordem = 1,
								rblo_perid = perg.per_id,
								Base64 = Base64,
								SizeDesc = bytes.Length < 1024 ? bytes.Length.ToString() + "B" : bytes.Length < 1048576 ? (bytes.Length / 1024).ToString("#.0") + " KB" : (bytes.Length / 1024 / 1024).ToString("#.0") + " MB",
							});
							ixd = new FormsAnswers()
							{
								resp_perid = perg.per_id,
								Blobs = blobs,
							};
							break;
						}
						// With no stored file, the answer still carries an empty blob list.
						ixd = new FormsAnswers()
						{
							resp_perid = perg.per_id,
							Blobs = new List<FormsAnswersBlobs>(),
						};
						break;
					case FormulariosTiposPergunta.NomePessoa:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_nome,
						};
						break;
					case FormulariosTiposPergunta.NISS:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_ncont,
						};
						break;
					// Lookup-style questions set resp_bit to true and carry the stored code in
					// resp_bdvalor.
					case FormulariosTiposPergunta.Nacionalidade:
						ixd = new FormsAnswers()
						{
							resp_bit = true,
							resp_bdvalor = ind.ind_pais,
						};
						break;
					// ind_foto is the presence check, but the bytes and file name come from the
					// spoindfotos navigation.
					case FormulariosTiposPergunta.Foto:
						if (ind.ind_foto != null)
						{
							var blobs = new List<FormsAnswersBlobs>();
							var Base64 = FileUtilities.ToBase64(ind.spoindfotos.ifo_foto);
							var bytes = ind.spoindfotos.ifo_foto;
							var fileName = ind.spoindfotos.ifo_nomeficheirocomextensao;
							if (string.IsNullOrWhiteSpace(fileName))
							{
								// Default name used when the photo has no file name, which also
								// makes the MIME type image/png.
								fileName = "Foto.png";
							}
							blobs.Add(new FormsAnswersBlobs()
							{
								rblo_filename = fileName,
								rblo_blob = bytes,
								rblo_mimetype = fileName.Substring(fileName.LastIndexOf('.')) == ".pdf" ? "application/pdf" : "image/" + fileName.Substring(fileName.LastIndexOf('.') + 1),
								rblo_ordem = 1,
								rblo_perid = perg.per_id,
								Base64 = Base64,
								SizeDesc = bytes.Length < 1024 ? bytes.Length.ToString() + "B" : bytes.Length < 1048576 ? (bytes.Length / 1024).ToString("#.0") + " KB" : (bytes.Length / 1024 / 1024).ToString("#.0") + " MB",
							});
							ixd = new FormsAnswers()
							{
								resp_perid = perg.per_id,
								Blobs = blobs,
							};
							break;
						}
						ixd = new FormsAnswers()
						{
							resp_perid = perg.per_id,
							Blobs = new List<FormsAnswersBlobs>(),
						};
						break;
					case FormulariosTiposPergunta.Email:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_email,
						};
						break;
					case FormulariosTiposPergunta.Email1:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_email1,
						};
						break;
					case FormulariosTiposPergunta.Telemovel1:
						// Values shorter than 5 characters are kept as they are. Longer ones get
						// their first three characters wrapped in brackets: "351912345678" becomes
						// "(351)912345678".
						var telm1 = String.IsNullOrEmpty(ind.ind_telemovel1) ? "" : ind.ind_telemovel1.Length < 5 ? ind.ind_telemovel1 : ind.ind_telemovel1.Insert(0, "(").Insert(4, ")");
						ixd = new FormsAnswers()
						{
							resp_str = telm1,
						};
						break;
					case FormulariosTiposPergunta.Telemovel2:
						// Same bracket formatting as Telemovel1.
						var telm2 = String.IsNullOrEmpty(ind.ind_telemovel2) ? "" : ind.ind_telemovel2.Length < 5 ? ind.ind_telemovel2 : ind.ind_telemovel2.Insert(0, "(").Insert(4, ")");
						ixd = new FormsAnswers()
						{
							resp_str = telm2,
						};
						break;
					case FormulariosTiposPergunta.Morada1:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_morada1,
						};
						break;
					case FormulariosTiposPergunta.Morada2:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_morada2,
						};
						break;
					case FormulariosTiposPergunta.CodigoPostal:
						// The text joins the code and the description from v_spoCodPostal. With no
						// matching row, "1000-001" gives "1000-001 " with a trailing space.
						if (!String.IsNullOrWhiteSpace(ind.ind_codpostal))
						{
							ixd = new FormsAnswers()
							{
								resp_bit = true,
								resp_bdvalor = ind.ind_codpostal,
								resp_bdtexto = ind.ind_codpostal + " " + this.db.v_spoCodPostal.FirstOrDefault(c => c.cp_codigo == ind.ind_codpostal)?.cp_descricao,
							};
						}
						break;
					case FormulariosTiposPergunta.Nascimento:
						ixd = new FormsAnswers()
						{
							resp_data1 = ind.ind_dtnasc
						};
						break;
					case FormulariosTiposPergunta.Escola:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_enceducacao,
						};
						break;
					case FormulariosTiposPergunta.TelefoneUrgencia:
						// Same bracket formatting as the mobile numbers.
						var telph = String.IsNullOrEmpty(ind.ind_telurgencia) ? "" : ind.ind_telurgencia.Length < 5 ? ind.ind_telurgencia : ind.ind_telurgencia.Insert(0, "(").Insert(4, ")");
						ixd = new FormsAnswers()
						{
							resp_str = telph,
						};
						break;
					case FormulariosTiposPergunta.Sexo:
						ixd = new FormsAnswers()
						{
							resp_bit = true,
							resp_bdvalor = ind.ind_sexo
						};
						break;
					case FormulariosTiposPergunta.EstadoCivil:
						ixd = new FormsAnswers()
						{
							resp_bit = true,
							resp_bdvalor = ind.ind_estcivil
						};
						break;
					case FormulariosTiposPergunta.TipoDoc:
						ixd = new FormsAnswers()
						{
							resp_bit = true,
							resp_bdvalor = ind.ind_doctipo
						};
						break;
					case FormulariosTiposPergunta.DocNum:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_docnum
						};
						break;
					case FormulariosTiposPergunta.Profissao:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_profissao,
						};
						break;
					case FormulariosTiposPergunta.Habilitacoes:
						// The numeric id is sent as a string, or null when the person has none.
						ixd = new FormsAnswers()
						{
							resp_bit = true,
							resp_bdvalor = ind.ind_habid.HasValue ? ind.ind_habid.Value.ToString() : null
						};
						break;
					case FormulariosTiposPergunta.NIBeMB:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_nib,
						};
						break;
					case FormulariosTiposPergunta.NomeTitular:
						ixd = new FormsAnswers()
						{
							resp_str = ind.ind_titular,
						};
						break;
					case FormulariosTiposPergunta.TipoSegmento:
						ixd = new FormsAnswers()
						{
							resp_bit = true,
							resp_bdvalor = ind.ind_segid.HasValue ? ind.ind_segid.Value.ToString() : null
						};
						break;
					case FormulariosTiposPergunta.TermoResponsabilidade:
						ixd = new FormsAnswers()
						{
							resp_bit = ind.ind_termoresp,
						};
						break;
					case FormulariosTiposPergunta.TermoResponsabilidadeValid:
						ixd = new FormsAnswers()
						{
							resp_data1 = ind.ind_termorespvalidade,
						};
						break;
					case FormulariosTiposPergunta.CodConcelho:
						ixd = new FormsAnswers()
						{
							resp_bit = true,
							resp_bdvalor = ind.ind_cenidinsc
						};
						break;
					case FormulariosTiposPergunta.CodConcelhoFiscal:
						ixd = new FormsAnswers()
						{
							resp_bit = true,
							resp_bdvalor = ind.ind_cenidreceita
						};
						break;
				}
				// Every answer, from any case, gets the question id and its question object.
				// Question is null if the converted list has no entry with that per_id.
				ixd.resp_perid = perg.per_id;
				ixd.Question = request.DynamicFormQuestions.FirstOrDefault(c => c.per_id == perg.per_id);
				request.DynamicFormAnswers.Add(ixd);
			}

			// Distinct ensures each lookup query runs once, even when several questions share it.
			// TipoSegmento, CodConcelho and CodConcelhoFiscal questions never trigger a query
			// here.
			foreach (var query in lstPergs.Where(c => c.per_qry == true && c.tipoEnum != FormulariosTiposPergunta.TipoSegmento && c.tipoEnum != FormulariosTiposPergunta.CodConcelho && c.tipoEnum != FormulariosTiposPergunta.CodConcelhoFiscal).Select(c => c.per_qryid).Distinct())
			{
				// A frmformularios_queries row must exist for every referenced query id, because
				// qry_query is read without a null check.
				var sql = this.db.frmformularios_queries.FirstOrDefault(c => c.qry_id == query).qry_query;
				// These two query ids are listed with null Results and their SQL is not executed.
				if (query == ESPORT.Enums.FormulariosTiposQueries.Distrito_Concelho.GetEnumDescription())
				{
					request.DynamicFormQueries.Add(new FormsQueries()
					{
						QueryId = query,
						Results = null,
					});
					continue;
				}
				if (query == ESPORT.Enums.FormulariosTiposQueries.StateReasonsAssiduidade.GetEnumDescription())
				{
					request.DynamicFormQueries.Add(new FormsQueries()
					{
						QueryId = query,
						Results = null,
					});
					continue;
				}
				// " ORDER BY Texto" is appended to the stored SQL, so that SQL needs a Texto
				// column and no ORDER BY clause of its own. Rows map to FormularioBDContainer.
				request.DynamicFormQueries.Add(new FormsQueries()
				{
					QueryId = query,
					Results = this.db.Database.SqlQuery<FormularioBDContainer>(sql + " ORDER BY Texto").ToList(),
				});
			}

			//Load Segments
			IEnumerable<Segment> segs = this.db.sposegmentos.Where(e => e.seg_status == true && e.seg_selfservice == true).Select(e => new Segment()
			{
				Id = e.seg_id,
				EntityType = e.seg_tipoentidade,
				Description = e.seg_descricao,
				RequiresProof = e.seg_comprovativo == true,
			}).ToList();

			// Segments are those with seg_status and seg_selfservice both true.
			request.Segments = segs;

			// The caller gets back the same instance it passed in, now filled.
			return request;
		}
	}
}
