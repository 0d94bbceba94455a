/*
 * Validates, creates and updates person records (spoindividuos) and entity records (spoentidades)
 * through a caller-supplied ESDataModel context, together with their extra field values, photos or
 * logos, user links, permissions and cards. Each insert or update method first builds a localised
 * list of missing mandatory fields from the form-definition rows in spoformularios_detalhe. If
 * anything is missing it returns false with that list; otherwise it fills still-null properties
 * from each row's default text by reflection, stamps audit fields and calls SaveChanges. Every
 * public write method catches any exception, hands it back through the ref _excepcao parameter and
 * returns false. New people also get a card whose number GetNewCard draws from a range read from
 * spoconf, and a few read-only helpers return lookup lists.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using ESPORT.DataModel;
using ESPORT.BLLv3;
using Shared.Utils.Utilities;
using System.Data.Entity.Validation;
using Shared.Utils.Extensions;
using ESPORT.Resources;

namespace ESPORT.BLLV3
{
    /// <summary>
    /// Holds only static members; every method works on the ESDataModel passed in and leaves the
    /// lifetime of that context to the caller.
    /// </summary>
    public class UsersAndEntidades : BaseManager
    {
        /// <summary>
        /// Inserts a new person with its user link, extra values, optional photo and a card,
        /// returning true on success. It returns false in two ways: with _obrigatoriosMsg set when
        /// mandatory fields are missing, in which case nothing has been added to db, or with
        /// _excepcao set when any step throws. SaveChanges runs several times, here and inside
        /// AddNewCard, and each call commits on its own, so an exception in a later step leaves the
        /// rows already saved in place while the method returns false.
        /// </summary>
        public static bool InsertNewUser(ref ESDataModel db, ref spoindividuos _individuo, List<spoindadicionais> _indadicionais,
                                        ref string _obrigatoriosMsg, ref bool _newRecord,
                                        Guid? _userId, ref Exception _excepcao, Guid? _indID, string _codigoBarras, spoindusers _induser, empresa _empresa, byte[] photo, string l)
        {
            // Everything, including validation, conversion of defaults and every save, runs inside
            // this try, so no exception leaves the method.
            try
            {
                // The prefix is fetched for culture l and followed by one space. Each missing
                // field appends its label and a comma, and the check after the loop detects
                // "nothing missing" by comparing msg with this untouched prefix.
                string msg = Resources.Utilities.GetResourceWithCulture(typeof(External), External.OsSeguintesCamposDeveraoSerPreenchidosOuDevemConterValoresPorOmissao, l) + " ";
                // Country, tax number and name are always checked here with resource labels,
                // independent of the form rows, which is why the loops below skip these three
                // fields.
                if (string.IsNullOrWhiteSpace(_individuo?.ind_pais))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.Pais, l) + ",";
                }
                if (string.IsNullOrWhiteSpace(_individuo?.ind_ncont))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.NIF, l) + ",";
                }
                if (string.IsNullOrWhiteSpace(_individuo?.ind_nome))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.Nome, l) + ",";
                }
                // The reflected type is reused by both loops to read and write properties named by
                // the form rows.
                var myType = (typeof(spoindividuos));
                // Loads the mandatory rows of form 10 that are flagged as primary key or visible.
                // The same list drives both the missing-field check and the default filling below,
                // so a row that is not mandatory gets neither.
                var detalhes = db.spoformularios_detalhe.Where(p => p.spoformularios_master.frm_id == 10 && p.frd_mandatorio == true && (p.frd_pk == true || p.frd_visivel == true)).ToList();
                foreach (var detalhe in detalhes)
                {
                    // Properties are matched by exact name against the lowercased field name. A
                    // field name with no matching property yields null here and is then treated as
                    // a null value.
                    PropertyInfo propAtual = myType.GetProperties().FirstOrDefault(p => p.Name == detalhe.frd_nomecampo.ToLower());
                    object valorAtual = propAtual?.GetValue(_individuo, null);
                    // A field counts only when its reflected value is null and its row has no
                    // default, because rows with a default are left for the filling loop instead.
                    // Because of the null precondition, the text branches below fire only for null
                    // strings, so here a whitespace-only address, phone, email or postal code is
                    // not reported.
                    if (valorAtual == null && !detalhe.frd_nomecampo.ToUpper().Equals("IND_PAIS") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_NCONT") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_NOME") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_CENIDINSC") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_CENIDRECEITA") && string.IsNullOrWhiteSpace(detalhe.frd_default))
                    {
                        // The five named text fields get an IsNullOrWhiteSpace test; every other
                        // field that reaches the final else is reported outright, since its value
                        // is already known to be null.
                        if (detalhe.frd_nomecampo.ToUpper().Equals("IND_MORADA1"))
                        {
                            if (string.IsNullOrWhiteSpace(_individuo.ind_morada1))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("IND_MORADA2"))
                        {
                            if (string.IsNullOrWhiteSpace(_individuo.ind_morada2))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("IND_TELEMOVEL1"))
                        {
                            if (string.IsNullOrWhiteSpace(_individuo.ind_telemovel1))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("IND_EMAIL"))
                        {
                            if (string.IsNullOrWhiteSpace(_individuo.ind_email))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("IND_CODPOSTAL"))
                        {
                            if (string.IsNullOrWhiteSpace(_individuo.ind_codpostal))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else
                        {
                            // Labels come from the form row's frd_labelcampo, so the reported
                            // wording follows the form definition rather than the resource file.
                            msg = msg + detalhe.frd_labelcampo + ",";
                        }
                    }
                }

                // Worked example: with prefix P and missing labels A and B, msg is "P A,B,", and
                // the next line cuts the last comma and adds a period, giving "P A,B.".
                if (!msg.Equals(Resources.Utilities.GetResourceWithCulture(typeof(External), External.OsSeguintesCamposDeveraoSerPreenchidosOuDevemConterValoresPorOmissao, l) + " "))
                {
                    // Returning here happens before anything is added to db, so a failed
                    // validation adds nothing to the context.
                    _obrigatoriosMsg = msg.Substring(0, msg.Length - 1) + ".";
                    return false;
                }

                // Only rows whose default text is neither null nor empty are visited. The
                // condition inside also rejects whitespace-only defaults and excludes the key
                // fields and four contact fields, which never receive a default here.
                foreach (var detalhe in detalhes.Where(p => p.frd_default != null && p.frd_default != ""))
                {
                    if (!detalhe.frd_nomecampo.ToUpper().Equals("IND_PAIS") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_NCONT") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_NOME")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("IND_CENIDINSC") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_CENIDRECEITA")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("IND_MORADA1") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_TELEMOVEL1")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("IND_EMAIL") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_CODPOSTAL")
                        && !string.IsNullOrWhiteSpace(detalhe.frd_default))
                    {
                        // A row naming no property of spoindividuos is skipped without error.
                        PropertyInfo prop = myType.GetProperties().FirstOrDefault(p => p.Name == detalhe.frd_nomecampo.ToLower());
                        if (prop != null)
                        {
                            var t = prop.PropertyType;
                            // Defaults apply only to properties that are still null, so a value
                            // sent by the caller always wins over the form default.
                            if (prop.GetValue(_individuo, null) == null)
                            {
                                // Type matching uses Contains on FullName, which also matches
                                // nullable types because the full name of Nullable<DateTime>
                                // embeds "System.DateTime". The branches are tried in order and
                                // the first match wins.
                                if (t.FullName.Contains("System.DateTime") && prop.GetValue(_individuo, null) == null)
                                {
                                    // TODAY or HOJE, in any letter case, yield the current date at
                                    // midnight.
                                    if (detalhe.frd_default.ToUpper().Equals("TODAY") || detalhe.frd_default.ToUpper().Equals("HOJE"))
                                    {
                                        prop.SetValue(_individuo, DateTime.Today, null);
                                    }
                                    else
                                    {
                                        // Any other text goes through Convert.ToDateTime with the
                                        // current culture and throws FormatException when it
                                        // cannot be read, which the outer catch turns into a false
                                        // result.
                                        prop.SetValue(_individuo, Convert.ToDateTime(detalhe.frd_default), null);
                                    }
                                }
                                else if (t.FullName.Contains("System.Boolean"))
                                {
                                    // Convert.ToBoolean accepts True or False in any letter case;
                                    // text such as 1 or S throws and ends the insert through the
                                    // catch.
                                    prop.SetValue(_individuo, Convert.ToBoolean(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Double"))
                                {
                                    // Double and Decimal conversions use the current culture, so a
                                    // default such as 1,5 or 1.5 is read according to the server's
                                    // decimal separator.
                                    prop.SetValue(_individuo, Convert.ToDouble(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Decimal"))
                                {
                                    prop.SetValue(_individuo, Convert.ToDecimal(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Int16"))
                                {
                                    // Integer defaults must fit the property's width: 40000 fits
                                    // Int32 but overflows Int16 and throws OverflowException.
                                    prop.SetValue(_individuo, Convert.ToInt16(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Int32"))
                                {
                                    prop.SetValue(_individuo, Convert.ToInt32(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Int64"))
                                {
                                    prop.SetValue(_individuo, Convert.ToInt64(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Guid"))
                                {
                                    // Guid properties start from null. The comparison below keeps
                                    // null for the one text it names; any other text is parsed
                                    // with the Guid constructor, which throws on malformed text.
                                    Guid? gd = null;
                                    if (detalhe.frd_default != "00000000-0000-0000-0000-000000000000")
                                        gd = new Guid(detalhe.frd_default);
                                    prop.SetValue(_individuo, gd, null);
                                }
                                else
                                {
                                    // Any other property type receives the raw default string;
                                    // SetValue throws ArgumentException if the property cannot
                                    // hold a string.
                                    prop.SetValue(_individuo, detalhe.frd_default, null);
                                }
                            }
                        }
                    }
                }

                // When the card name is empty it is built from the first and last space-separated
                // words of ind_nome: "Alfa Beta Gama" gives "Alfa Gama" and a single word "Alfa"
                // stays "Alfa". ind_nome is known to be non-blank here because the earlier check
                // would have returned.
                if (string.IsNullOrWhiteSpace(_individuo.ind_nomecartao))
                {
                    string[] _nome = _individuo.ind_nome.Split(' ');
                    _individuo.ind_nomecartao = _nome[0] + (_nome.Count() > 1 ? " " + _nome[_nome.Length - 1] : "");
                }

                // Atualizar entidades (informação da herança de dados)
                _individuo.ind_id = _indID !=null && _indID != Guid.Empty ?_indID.Value:Guid.NewGuid();
                // Insert and modified audit fields start out equal; the timestamps use local
                // DateTime.Now.
                _individuo.ind_opinsert = _userId;
                _individuo.ind_dtinsert = DateTime.Now;
                _individuo.ind_opmodified = _userId;
                _individuo.ind_dtmodified = DateTime.Now;
                // Add only marks the person for insertion; nothing reaches the database until the
                // SaveChanges further down.
                db.spoindividuos.Add(_individuo);

                // A collaborator linked to a company marks that company's third-party type as I.
                // The empresa object is changed in memory and is saved only if db tracks it.
                if (_empresa != null)
                {
                    if (_individuo.ind_colaborador.GetValueOrDefault(false))
                    {
                        _empresa.emp_tipoterceiro = "I";
                    }
                }

                // Without a caller-supplied link, a minimal spoindusers row is created for the new
                // person and company. Menu and project permissions are created only in the other
                // branch, when a link object is passed in.
                if (_induser == null)
                {
                    spoindusers _newInduser = new spoindusers();
                    _newInduser.inu_empid = _empresa?.emp_id;
                    _newInduser.inu_dtinsert = DateTime.Now;
                    _newInduser.inu_opmodified = _userId;
                    _newInduser.inu_dtmodified = DateTime.Now;
                    // The link points at the person through ind_id, which is why the id must be
                    // assigned before this step.
                    _newInduser.inu_indid = _individuo.ind_id;
                    if (_empresa != null)
                    {
                        _newInduser.inu_empid = _empresa.emp_id;
                    }

                    db.spoindusers.Add(_newInduser);
                }
                else
                {
                    // The passed link is bound to the new person and company and then added, so it
                    // is inserted as a new row rather than updated.
                    _induser.inu_indid = _individuo.ind_id;
                    if (_empresa != null)
                    {
                        _induser.inu_empid = _empresa.emp_id;
                    }

                    if (_individuo.ind_colaborador.GetValueOrDefault(false))
                    {
                        // A collaborator whose link is flagged as a third party gets inu_tcol PT;
                        // other links keep whatever inu_tcol they carry.
                        if (_induser.inu_terceiro.GetValueOrDefault(false))
                        {
                            _induser.inu_tcol = "PT";
                        }
                    }
                    // The link is activated and its insert audit is set to the current user and
                    // time, replacing anything it arrived with.
                    _induser.inu_status = true;
                    _induser.inu_opinsert = _userId;
                    _induser.inu_dtinsert = DateTime.Now;
                    _induser.inu_opmodified = _userId;
                    _induser.inu_dtmodified = DateTime.Now;
                    db.spoindusers.Add(_induser);

                    // Se for um colaborador ou um utilizador insere as permissões ao menu e aos projetos
                    if (_individuo.ind_colaborador.GetValueOrDefault(false) || _individuo.ind_user.GetValueOrDefault(false))
                    {
                        // Insere as permissões ao menu. Por omissão não pode fazer nada, é necessário fazer o Duplicar de outro utilizador
                        foreach (var menuInd in db.spomenu.ToList())
                        {
                            // One spousrmenu row is added per menu entry, each with an empty
                            // permission string. db.spomenu.ToList() loads every menu row, so the
                            // number of rows added equals the size of the menu table.
                            spousrmenu _newUserMenu = new spousrmenu();
                            _newUserMenu.ume_inuindid = _individuo.ind_id;
                            _newUserMenu.ume_menid = menuInd.men_id;
                            _newUserMenu.ume_permis = "";
                            _newUserMenu.ume_opmodified = _userId;
                            _newUserMenu.ume_dtmodified = DateTime.Now;
                            db.spousrmenu.Add(_newUserMenu);
                        }

                        // Project access is granted only to collaborators, not to plain users.
                        if (_individuo.ind_colaborador.GetValueOrDefault(false))
                        {
                            // Insere as permissões aos projetos comerciais de topo
                            foreach (var projtopo in db.spoprojectos.Where(p => p.pro_nivelhierarquia == 0 && p.pro_tipo == "T").ToList())
                            {
                                // Each centre-project of every top-level project (level 0, type T)
                                // gets a row with the Utilizador profile and indicators off; the
                                // rows are read through the spocenproj navigation property of each
                                // project.
                                foreach (var cenproj in projtopo.spocenproj.ToList())
                                {
                                    spousrprojectos _newUserProj = new spousrprojectos();
                                    _newUserProj.upr_indid = _individuo.ind_id;
                                    _newUserProj.upr_cprid = cenproj.cpr_id;
                                    _newUserProj.upr_perfil = "Utilizador";
                                    _newUserProj.upr_indicadores = false;
                                    _newUserProj.upr_opmodified = _userId;
                                    _newUserProj.upr_dtmodified = DateTime.Now;
                                    db.spousrprojectos.Add(_newUserProj);
                                }
                            }
                        }
                    }
                }

                // Each extra field value is stamped with the person's id and audit values and gets
                // a new iad_id, regardless of any id it arrived with.
                if (_indadicionais != null && _indadicionais.Count() > 0)
                {
                    foreach (var _adicional in _indadicionais)
                    {
                        _adicional.iad_indid = _individuo.ind_id;
                        _adicional.iad_dtinsert = _individuo.ind_dtinsert;
                        _adicional.iad_dtmodified = _individuo.ind_dtmodified;
                        _adicional.iad_opinsert = _individuo.ind_opinsert;
                        _adicional.iad_opmodified = _individuo.ind_opmodified;
                        _adicional.iad_id = Guid.NewGuid();
                        db.spoindadicionais.Add(_adicional);
                    }
                }

                // The first save writes the person, link, permissions and extra values together.
                // The state change that follows is made after the insert, so the second save
                // writes it as a separate update.
                db.SaveChanges();
                _individuo.ind_estado = 0;   // é necessário update para o workflow inicial de registo
                _individuo.ind_opmodified = _userId;
                _individuo.ind_dtmodified = DateTime.Now;
                db.SaveChanges();


                // Foto do utilizador, caso exista:
                if (photo != null)
                {
                    // The photo row uses the person's id as its key and ind_foto points at it.
                    // Because _individuo is tracked after the earlier save, this change is written
                    // by the SaveChanges below.
                    _individuo.ind_foto = _individuo.ind_id;

                    db.spoindfotos.Add(new spoindfotos()
                    {
                        ifo_id = _individuo.ind_id,
                        ifo_foto = photo,
                        ifo_dtinsert = DateTime.Now,
                        ifo_dtmodified = DateTime.Now,
                        ifo_opinsert = _userId,
                        ifo_opmodified = _userId
                    });
                    db.SaveChanges();
                }

                // Card type is P for collaborators or users and U otherwise. AddNewCard saves on
                // its own, so a failure there returns false after the person is already stored.
                AddNewCard(db, _individuo.ind_id, _userId, (_individuo.ind_colaborador.GetValueOrDefault(false) || _individuo.ind_user.GetValueOrDefault(false)) ? "P" : "U");
            }
            catch (Exception _excep)
            {
                // Only the exception is reported; _obrigatoriosMsg keeps whatever value the caller
                // passed.
                _excepcao = _excep;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates and saves changes to an existing person, its extra values, the linked
        /// company's copy of its details and its photo. Unlike InsertNewUser, it neither adds
        /// _individuo to db nor touches user links, permissions or cards, so the person's own edits
        /// are written only when db already tracks that object. Returns false with _obrigatoriosMsg
        /// on missing fields or with _excepcao on any exception.
        /// </summary>
        public static bool UpdateUser(ref ESDataModel db, spoindividuos _individuo, List<spoindadicionais> _lstAdicionais,
                                    ref string _obrigatoriosMsg, ref bool _newRecord, Guid? _userId, ref Exception _excepcao, spoindusers _induser, empresa _empresa, byte[] photo, string l)
        {
            try
            {
                // The same prefix-and-compare scheme as in InsertNewUser detects whether any label
                // was appended.
                string msg = Resources.Utilities.GetResourceWithCulture(typeof(External), External.OsSeguintesCamposDeveraoSerPreenchidosOuDevemConterValoresPorOmissao, l) + " ";
                if (string.IsNullOrWhiteSpace(_individuo?.ind_pais))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.Pais, l) + ",";
                }
                if (string.IsNullOrWhiteSpace(_individuo?.ind_ncont))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.NIF, l) + ",";
                }
                if (string.IsNullOrWhiteSpace(_individuo?.ind_nome))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.Nome, l) + ",";
                }

                var myType = (typeof(spoindividuos));
                // Uses the same form 10 rows as the insert path, so one form definition governs
                // both.
                var detalhes = db.spoformularios_detalhe.Where(p => p.spoformularios_master.frm_id == 10 && p.frd_mandatorio == true && (p.frd_pk == true || p.frd_visivel == true)).ToList();
                foreach (var detalhe in detalhes)
                {
                    // Apart from the five named text fields, a mandatory field without a default
                    // is reported as missing when its current value, read by reflection, is null.
                    if (!detalhe.frd_nomecampo.ToUpper().Equals("IND_PAIS") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_NCONT") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_NOME") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_CENIDINSC") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_CENIDRECEITA") && string.IsNullOrWhiteSpace(detalhe.frd_default))
                    {
                        // Here the text branches test IsNullOrWhiteSpace directly, so a
                        // whitespace-only address, phone, email or postal code is reported, which
                        // InsertNewUser lets through.
                        if (detalhe.frd_nomecampo.ToUpper().Equals("IND_MORADA1"))
                        {
                            if (string.IsNullOrWhiteSpace(_individuo.ind_morada1))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("IND_MORADA2"))
                        {
                            if (string.IsNullOrWhiteSpace(_individuo.ind_morada2))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("IND_TELEMOVEL1"))
                        {
                            if (string.IsNullOrWhiteSpace(_individuo.ind_telemovel1))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("IND_EMAIL"))
                        {
                            if (string.IsNullOrWhiteSpace(_individuo.ind_email))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("IND_CODPOSTAL"))
                        {
                            if (string.IsNullOrWhiteSpace(_individuo.ind_codpostal))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (myType.GetProperties().FirstOrDefault(p => p.Name == detalhe.frd_nomecampo.ToLower())?.GetValue(_individuo, null) == null)
                        {
                            // A field name with no matching property also lands here, because the
                            // null-conditional chain yields null.
                            msg = msg + detalhe.frd_labelcampo + ",";
                        }
                    }
                }

                // If anything was appended, the trailing comma becomes a period and the method
                // returns before saving.
                if (!msg.Equals(Resources.Utilities.GetResourceWithCulture(typeof(External), External.OsSeguintesCamposDeveraoSerPreenchidosOuDevemConterValoresPorOmissao, l) + " "))
                {
                    _obrigatoriosMsg = msg.Substring(0, msg.Length - 1) + ".";
                    return false;
                }

                // Defaults fill only still-null properties, so on an update they reach only fields
                // the record leaves empty. The conversion rules match InsertNewUser, including the
                // TODAY and HOJE keywords and culture-dependent parsing.
                foreach (var detalhe in detalhes.Where(p => p.frd_default != null && p.frd_default != ""))
                {
                    if (!detalhe.frd_nomecampo.ToUpper().Equals("IND_PAIS") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_NCONT") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_NOME")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("IND_CENIDINSC") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_CENIDRECEITA")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("IND_MORADA1") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_TELEMOVEL1")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("IND_EMAIL") && !detalhe.frd_nomecampo.ToUpper().Equals("IND_CODPOSTAL")
                        && !string.IsNullOrWhiteSpace(detalhe.frd_default))
                    {
                        PropertyInfo prop = myType.GetProperties().FirstOrDefault(p => p.Name == detalhe.frd_nomecampo.ToLower());
                        if (prop != null)
                        {
                            var t = prop.PropertyType;
                            if (prop.GetValue(_individuo, null) == null)
                            {
                                if (t.FullName.Contains("System.DateTime"))
                                {
                                    if (detalhe.frd_default.ToUpper().Equals("TODAY") || detalhe.frd_default.ToUpper().Equals("HOJE"))
                                    {
                                        prop.SetValue(_individuo, DateTime.Today, null);
                                    }
                                    else
                                    {
                                        prop.SetValue(_individuo, Convert.ToDateTime(detalhe.frd_default), null);
                                    }
                                }
                                else if (t.FullName.Contains("System.Boolean"))
                                {
                                    // A default that cannot be converted throws here and the
                                    // update returns false through the catch, before any save.
                                    prop.SetValue(_individuo, Convert.ToBoolean(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Double"))
                                {
                                    prop.SetValue(_individuo, Convert.ToDouble(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Decimal"))
                                {
                                    prop.SetValue(_individuo, Convert.ToDecimal(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Int16"))
                                {
                                    prop.SetValue(_individuo, Convert.ToInt16(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Int32"))
                                {
                                    prop.SetValue(_individuo, Convert.ToInt32(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Int64"))
                                {
                                    prop.SetValue(_individuo, Convert.ToInt64(detalhe.frd_default), null);
                                }
                                else if (t.FullName.Contains("System.Guid"))
                                {
                                    Guid? gd = null;
                                    if (detalhe.frd_default != "00000000-0000-0000-0000-000000000000")
                                        gd = new Guid(detalhe.frd_default);
                                    prop.SetValue(_individuo, gd, null);
                                }
                                else
                                {
                                    prop.SetValue(_individuo, detalhe.frd_default, null);
                                }
                            }
                        }
                    }
                }
                // Only the modified audit fields change; the insert fields keep their stored
                // values.
                _individuo.ind_opmodified = _userId;
                _individuo.ind_dtmodified = DateTime.Now;

                // Atualiza os dados adicionais do individuo
                if (_lstAdicionais != null && _lstAdicionais.Count() > 0)
                {
                    // Each extra value is matched to a stored one by person id and form field id
                    // iad_frdid. No match inserts it; a match overwrites only the value and the
                    // modified audit fields.
                    foreach (var adicional in _lstAdicionais)
                    {
                        if (!db.spoindadicionais.Any(p => p.iad_indid == _individuo.ind_id && p.iad_frdid == adicional.iad_frdid))
                        {
                            adicional.iad_indid = _individuo.ind_id;
                            adicional.iad_valor = adicional.iad_valor;
                            // New extra values take the person's original insert date and
                            // inserting user rather than the current time, so they line up with
                            // the person's own insert audit.
                            adicional.iad_dtinsert = _individuo.ind_dtinsert;
                            adicional.iad_dtmodified = _individuo.ind_dtmodified;
                            adicional.iad_opinsert = _individuo.ind_opinsert;
                            adicional.iad_opmodified = _individuo.ind_opmodified;
                            adicional.iad_id = Guid.NewGuid();

                            db.spoindadicionais.Add(adicional);
                        }
                        else
                        {
                            // This query fetches the row that the Any call just found, so the
                            // result is not null here.
                            var registoAtual = db.spoindadicionais.FirstOrDefault(p => p.iad_indid == _individuo.ind_id && p.iad_frdid == adicional.iad_frdid);

                            registoAtual.iad_valor = adicional.iad_valor;
                            registoAtual.iad_dtmodified = _individuo.ind_dtmodified;
                            registoAtual.iad_opmodified = _individuo.ind_opmodified;
                        }
                    }
                }

                // Collaborator details are copied onto the company only when both a link and a
                // company were passed in.
                if (_individuo.ind_colaborador.GetValueOrDefault(false) && _induser != null && _empresa != null)
                {
                    _empresa.emp_country = _individuo.ind_pais;
                    _empresa.emp_productcompanytaxid = _individuo.ind_ncont;
                    _empresa.emp_email = _individuo.ind_email;
                    _empresa.emp_businessname = _individuo.ind_nome;
                    _empresa.emp_companyname = _individuo.ind_nome; 
                    _empresa.emp_addressdetail = _individuo.ind_morada1;
                    _empresa.emp_postalcode = _individuo.ind_codpostal;
                    _empresa.emp_telephone = _individuo.ind_telemovel1;
                    _empresa.emp_fax = _individuo.ind_telemovel2;
                    // Tax registration country and number are copied from the fields set just
                    // above, so they end up equal to ind_pais and ind_ncont.
                    _empresa.emp_taxregistrationcountry = _empresa.emp_country;
                    _empresa.emp_taxregistrationnumber = _empresa.emp_productcompanytaxid;
                }

                //Insert or Update da foto do utilizador
                if (photo != null)
                {
                    // The lookup uses the current ind_foto. When it is null or points at no stored
                    // photo, a new row keyed by ind_id is added and ind_foto is repointed to it;
                    // otherwise the stored image is replaced in place.
                    if (!db.spoindfotos.Any(p => p.ifo_id == _individuo.ind_foto))
                    {
                        _individuo.ind_foto = _individuo.ind_id;

                        db.spoindfotos.Add(new spoindfotos() {
                            ifo_id = _individuo.ind_id,
                            ifo_foto = photo,
                            ifo_dtinsert = DateTime.Now,
                            ifo_dtmodified = DateTime.Now,
                            ifo_opinsert = _userId,
                            ifo_opmodified = _userId
                        });
                    }
                    else
                    {
                        var foto = db.spoindfotos.FirstOrDefault(p => p.ifo_id == _individuo.ind_foto);

                        foto.ifo_foto = photo;
                        foto.ifo_dtmodified = DateTime.Now;
                        foto.ifo_opmodified = _userId;
                    }
                }

                // One SaveChanges writes every change tracked in db, including any made by the
                // caller before this method ran.
                db.SaveChanges();
            }
            catch (Exception _excep)
            {
                _excepcao = _excep;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts a new entity from form 20 with its extra values and optional logo, and links a
        /// company to it. It follows InsertNewUser's order of validating, applying defaults,
        /// stamping and saving, but creates no user link, permissions or card, and always generates
        /// a fresh ent_id. Returns false with _obrigatoriosMsg or _excepcao in the same way as the
        /// other write methods.
        /// </summary>
        public static bool InsertNewUserCC(ref ESDataModel db, spoentidades _entidade, List<spoindadicionais> _indadicionais,
                                        ref string _obrigatoriosMsg, ref bool _newRecord,
                                        Guid? _userId, ref Exception _excepcao, empresa _empresa, byte[] photo, string l)
        {
            try
            {
                string msg = Resources.Utilities.GetResourceWithCulture(typeof(External), External.OsSeguintesCamposDeveraoSerPreenchidosOuDevemConterValoresPorOmissao, l) + " ";
                // Country, tax number and name are checked directly with resource labels, which is
                // why the loop skips the matching ENT_ fields.
                if (string.IsNullOrWhiteSpace(_entidade?.ent_pais))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.Pais, l) + ",";
                }
                if (string.IsNullOrWhiteSpace(_entidade?.ent_ncont))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.NIF, l) + ",";
                }
                if (string.IsNullOrWhiteSpace(_entidade?.ent_nome))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.Nome, l) + ",";
                }

                // Form 20 supplies the mandatory entity fields; the named text fields checked
                // below are the address lines, first phone, email and postal code of spoentidades.
                var detalhes = db.spoformularios_detalhe.Where(p => p.spoformularios_master.frm_id == 20 && p.frd_mandatorio == true && (p.frd_pk == true || p.frd_visivel == true)).ToList();
                foreach (var detalhe in detalhes)
                {
                    // As in UpdateUser, the named text fields are tested for blank text and every
                    // other field for a null reflected value.
                    if (!detalhe.frd_nomecampo.ToUpper().Equals("ENT_PAIS") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_NCONT") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_NOME") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_CENIDINSC") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_CENIDRECEITA") && string.IsNullOrWhiteSpace(detalhe.frd_default))
                    {
                        if (detalhe.frd_nomecampo.ToUpper().Equals("ENT_MORADA1"))
                        {
                            if (string.IsNullOrWhiteSpace(_entidade.ent_morada1))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("ENT_MORADA2"))
                        {
                            if (string.IsNullOrWhiteSpace(_entidade.ent_morada2))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("ENT_TELEFONE1"))
                        {
                            if (string.IsNullOrWhiteSpace(_entidade.ent_telefone1))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("ENT_EMAIL"))
                        {
                            if (string.IsNullOrWhiteSpace(_entidade.ent_email))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("ENT_CODPOSTAL"))
                        {
                            if (string.IsNullOrWhiteSpace(_entidade.ent_codpostal))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (typeof(spoentidades).GetProperties().FirstOrDefault(p => p.Name == detalhe.frd_nomecampo.ToLower())?.GetValue(_entidade, null) == null)
                        {
                            msg = msg + detalhe.frd_labelcampo + ",";
                        }
                    }
                }

                // Missing labels end as "prefix A,B." exactly as for people, and nothing has been
                // added to db at this point.
                if (!msg.Equals(Resources.Utilities.GetResourceWithCulture(typeof(External), External.OsSeguintesCamposDeveraoSerPreenchidosOuDevemConterValoresPorOmissao, l) + " "))
                {
                    _obrigatoriosMsg = msg.Substring(0, msg.Length - 1) + ".";
                    return false;
                }

                var myType = (typeof(spoentidades));
                // Defaults follow the same type-by-type conversion as the person methods,
                // including TODAY and HOJE for dates and a thrown exception on unreadable text.
                foreach (var detalhe in detalhes.Where(p => p.frd_default != null && p.frd_default != ""))
                {
                    if (!detalhe.frd_nomecampo.ToUpper().Equals("ENT_PAIS") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_NCONT") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_NOME")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_CENIDINSC") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_CENIDRECEITA")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_MORADA1") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_TELEFONE1")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_EMAIL") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_CODPOSTAL")
                        && !string.IsNullOrWhiteSpace(detalhe.frd_default))
                    {
                        PropertyInfo prop = myType.GetProperties().FirstOrDefault(p => p.Name == detalhe.frd_nomecampo.ToLower());
                        var t = prop.PropertyType;
                        // Only properties the caller left null receive the default.
                        if (prop.GetValue(_entidade, null) == null)
                        {
                            if (t.FullName.Contains("System.DateTime") && prop.GetValue(_entidade, null) == null)
                            {
                                if (detalhe.frd_default.ToUpper().Equals("TODAY") || detalhe.frd_default.ToUpper().Equals("HOJE"))
                                {
                                    prop.SetValue(_entidade, DateTime.Today, null);
                                }
                                else
                                {
                                    prop.SetValue(_entidade, Convert.ToDateTime(detalhe.frd_default), null);
                                }
                            }
                            else if (t.FullName.Contains("System.Boolean"))
                            {
                                prop.SetValue(_entidade, Convert.ToBoolean(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Double"))
                            {
                                prop.SetValue(_entidade, Convert.ToDouble(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Decimal"))
                            {
                                prop.SetValue(_entidade, Convert.ToDecimal(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Int16"))
                            {
                                prop.SetValue(_entidade, Convert.ToInt16(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Int32"))
                            {
                                prop.SetValue(_entidade, Convert.ToInt32(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Int64"))
                            {
                                prop.SetValue(_entidade, Convert.ToInt64(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Guid"))
                            {
                                Guid? gd = null;
                                if (detalhe.frd_default != "00000000-0000-0000-0000-000000000000")
                                    gd = new Guid(detalhe.frd_default);
                                prop.SetValue(_entidade, gd, null);
                            }
                            else
                            {
                                prop.SetValue(_entidade, detalhe.frd_default, null);
                            }
                        }
                    }
                }

                // Atualizar entidades (informação da herança de dados)
                _entidade.ent_id = Guid.NewGuid();
                // Insert and modified audit fields start out equal and take the current user and
                // local time.
                _entidade.ent_opinsert = _userId;
                _entidade.ent_dtinsert = DateTime.Now;
                _entidade.ent_opmodified = _userId;
                _entidade.ent_dtmodified = DateTime.Now;
                db.spoentidades.Add(_entidade);

                // Extra values for an entity are linked through iad_entid rather than iad_indid,
                // and each gets a new iad_id.
                if (_indadicionais != null && _indadicionais.Count() > 0)
                {
                    foreach (var _adicional in _indadicionais)
                    {
                        _adicional.iad_entid = _entidade.ent_id;
                        _adicional.iad_dtinsert = _entidade.ent_dtinsert;
                        _adicional.iad_dtmodified = _entidade.ent_dtmodified;
                        _adicional.iad_opinsert = _entidade.ent_opinsert;
                        _adicional.iad_opmodified = _entidade.ent_opmodified;
                        _adicional.iad_id = Guid.NewGuid();
                        db.spoindadicionais.Add(_adicional);
                    }
                }
                // The company is marked with third-party type E and pointed at the new entity,
                // whose id has been set above.
                if (_empresa != null)
                {
                    _empresa.emp_tipoterceiro = "E";
                    _empresa.emp_entid = _entidade.ent_id;
                }
                // This save writes the entity, its extra values and the company change; a logo is
                // saved in a second step.
                db.SaveChanges();

                // Foto da entidade, caso exista:
                if (photo != null)
                {
                    // The logo row uses the entity id as its key and ent_logo refers to it; the
                    // entity is tracked after the previous save, so the next save writes this
                    // change too.
                    _entidade.ent_logo = _entidade.ent_id;

                    db.spoentlogos.Add(new spoentlogos() {
                        elo_id = _entidade.ent_id,
                        elo_logo = photo,
                        elo_dtinsert = DateTime.Now,
                        elo_dtmodified = DateTime.Now,
                        elo_opinsert = _userId,
                        elo_opmodified = _userId
                    });
                    db.SaveChanges();
                }
            }
            catch (Exception _excep)
            {
                // An exception after the first save leaves the entity stored while the method
                // still returns false.
                _excepcao = _excep;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates and saves an existing entity and inserts or replaces its logo. Like
        /// UpdateUser, it does not add _entidade to db, so its edits are saved only if db already
        /// tracks it.
        /// </summary>
        public static bool UpdateUserCC(ref ESDataModel db, spoentidades _entidade,
                                    ref string _obrigatoriosMsg, ref bool _newRecord, Guid? _userId, ref Exception _excepcao, empresa _empresa, byte[] photo, string l)
        {
            try
            {
                string msg = Resources.Utilities.GetResourceWithCulture(typeof(External), External.OsSeguintesCamposDeveraoSerPreenchidosOuDevemConterValoresPorOmissao, l) + " ";
                if (string.IsNullOrWhiteSpace(_entidade?.ent_pais))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.Pais, l) + ",";
                }
                if (string.IsNullOrWhiteSpace(_entidade?.ent_ncont))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.NIF, l) + ",";
                }
                if (string.IsNullOrWhiteSpace(_entidade?.ent_nome))
                {
                    msg = msg + Resources.Utilities.GetResourceWithCulture(typeof(External), External.Nome, l) + ",";
                }

                // Uses the same form 20 rows as the insert path, so the two entity methods
                // validate alike.
                var detalhes = db.spoformularios_detalhe.Where(p => p.spoformularios_master.frm_id == 20 && p.frd_mandatorio == true && (p.frd_pk == true || p.frd_visivel == true)).ToList();
                foreach (var detalhe in detalhes)
                {
                    // Apart from the five named text fields, a mandatory field without a default
                    // is reported as missing when its current value is null.
                    if (!detalhe.frd_nomecampo.ToUpper().Equals("ENT_PAIS") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_NCONT") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_NOME") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_CENIDINSC") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_CENIDRECEITA") && string.IsNullOrWhiteSpace(detalhe.frd_default))
                    {
                        if (detalhe.frd_nomecampo.ToUpper().Equals("ENT_MORADA1"))
                        {
                            if (string.IsNullOrWhiteSpace(_entidade.ent_morada1))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("ENT_MORADA2"))
                        {
                            if (string.IsNullOrWhiteSpace(_entidade.ent_morada2))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("ENT_TELEFONE1"))
                        {
                            if (string.IsNullOrWhiteSpace(_entidade.ent_telefone1))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("ENT_EMAIL"))
                        {
                            if (string.IsNullOrWhiteSpace(_entidade.ent_email))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (detalhe.frd_nomecampo.ToUpper().Equals("ENT_CODPOSTAL"))
                        {
                            if (string.IsNullOrWhiteSpace(_entidade.ent_codpostal))
                            {
                                msg = msg + detalhe.frd_labelcampo + ",";
                            }
                        }
                        else if (typeof(spoentidades).GetProperties().FirstOrDefault(p => p.Name == detalhe.frd_nomecampo.ToLower())?.GetValue(_entidade, null) == null)
                        {
                            msg = msg + detalhe.frd_labelcampo + ",";
                        }
                    }
                }

                // A non-empty list of labels returns false before any save, with the message
                // formed as in the other methods.
                if (!msg.Equals(Resources.Utilities.GetResourceWithCulture(typeof(External), External.OsSeguintesCamposDeveraoSerPreenchidosOuDevemConterValoresPorOmissao, l) + " "))
                {
                    _obrigatoriosMsg = msg.Substring(0, msg.Length - 1) + ".";
                    return false;
                }

                var myType = (typeof(spoentidades));
                // Defaults fill still-null entity properties with the same conversions and failure
                // behaviour as elsewhere.
                foreach (var detalhe in detalhes.Where(p => p.frd_default != null && p.frd_default != ""))
                {
                    if (!detalhe.frd_nomecampo.ToUpper().Equals("ENT_PAIS") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_NCONT") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_NOME")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_CENIDINSC") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_CENIDRECEITA")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_MORADA1") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_TELEFONE1")
                        && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_EMAIL") && !detalhe.frd_nomecampo.ToUpper().Equals("ENT_CODPOSTAL")
                        && !string.IsNullOrWhiteSpace(detalhe.frd_default))
                    {
                        PropertyInfo prop = myType.GetProperties().FirstOrDefault(p => p.Name == detalhe.frd_nomecampo.ToLower());
                        var t = prop.PropertyType;
                        if (prop.GetValue(_entidade, null) == null)
                        {
                            if (t.FullName.Contains("System.DateTime") && prop.GetValue(_entidade, null) == null)
                            {
                                if (detalhe.frd_default.ToUpper().Equals("TODAY") || detalhe.frd_default.ToUpper().Equals("HOJE"))
                                {
                                    prop.SetValue(_entidade, DateTime.Today, null);
                                }
                                else
                                {
                                    prop.SetValue(_entidade, Convert.ToDateTime(detalhe.frd_default), null);
                                }
                            }
                            else if (t.FullName.Contains("System.Boolean"))
                            {
                                prop.SetValue(_entidade, Convert.ToBoolean(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Double"))
                            {
                                prop.SetValue(_entidade, Convert.ToDouble(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Decimal"))
                            {
                                prop.SetValue(_entidade, Convert.ToDecimal(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Int16"))
                            {
                                prop.SetValue(_entidade, Convert.ToInt16(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Int32"))
                            {
                                prop.SetValue(_entidade, Convert.ToInt32(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Int64"))
                            {
                                prop.SetValue(_entidade, Convert.ToInt64(detalhe.frd_default), null);
                            }
                            else if (t.FullName.Contains("System.Guid"))
                            {
                                Guid? gd = null;
                                if (detalhe.frd_default != "00000000-0000-0000-0000-000000000000")
                                    gd = new Guid(detalhe.frd_default);
                                prop.SetValue(_entidade, gd, null);
                            }
                            else
                            {
                                prop.SetValue(_entidade, detalhe.frd_default, null);
                            }
                        }
                    }
                }

                // Only the modified audit fields are stamped; insert audit stays as stored.
                _entidade.ent_opmodified = _userId;
                _entidade.ent_dtmodified = DateTime.Now;

                //Insert or update da foto da empresa 
                if (photo != null)
                {
                    // An ent_logo that is null or points at no stored logo leads to inserting a
                    // new row keyed by ent_id; otherwise the stored logo bytes are replaced.
                    if (!db.spoentlogos.Any(p => p.elo_id == _entidade.ent_logo))
                    {
                        _entidade.ent_logo = _entidade.ent_id;

                        db.spoentlogos.Add(new spoentlogos() {
                            elo_id = _entidade.ent_id,
                            elo_logo = photo,
                            elo_dtinsert = DateTime.Now,
                            elo_dtmodified = DateTime.Now,
                            elo_opinsert = _userId,
                            elo_opmodified = _userId
                        });
                    }
                    else
                    {
                        var logo = db.spoentlogos.FirstOrDefault(p => p.elo_id == _entidade.ent_logo);

                        logo.elo_logo = photo;
                        logo.elo_dtmodified = DateTime.Now;
                        logo.elo_opmodified = _userId;
                    }
                }

                // One save writes the entity edits, the logo and anything else the caller left
                // tracked in db.
                db.SaveChanges();
            }
            catch (Exception _excep)
            {
                _excepcao = _excep;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds an active card for person _id, numbered by GetNewCard, valid from now until a fixed
        /// far-off end date, and saves it immediately. The card number is computed from cards
        /// already stored, before this save.
        /// </summary>
        private static void AddNewCard(ESDataModel db, Guid _id, Guid? _userId, string _cardType = "U")
        {
            db.spocartoes.Add(new spocartoes()
            {
                car_status = true,
                car_tipo = _cardType,
                car_indid = _id,
                car_visnum = GetNewCard(db, _cardType),
                car_dtinicio = DateTime.Now,
                car_dttermino = new DateTime(2099, 12, 31),
                car_opinsert = _userId,
                car_dtinsert = DateTime.Now,
                car_opmodified = _userId,
                car_dtmodified = DateTime.Now
            });

            // Saving here keeps each card insert separate from the caller's earlier saves.
            db.SaveChanges();
        }

        /// <summary>
        /// Returns one more than the highest stored car_visnum inside the configured range, or the
        /// range start when the range holds no card.
        /// </summary>
        private static int GetNewCard(ESDataModel db, string _cardType = "U")
        {
            // These bounds cover 0 to 999999 and are kept when configuration row 231 is missing or
            // its value lacks two semicolon-separated parts, because the empty catch swallows the
            // resulting exception.
            string minCardt = "000000";
            string maxCardt = "999999";

            var commandSettings = db.spoconf.Find(230);
            string add = "";
            // Row 230 with value S prepends two zeros to both bounds; Convert.ToInt32 ignores
            // leading zeros, so "00" + "100000" still parses to 100000.
            if (commandSettings != null && commandSettings.spo_valor.Equals("S"))
            {
                add = "00";
            }

            commandSettings = db.spoconf.Find(231);
            try
            {
                // The value is read as "min;max", for example "100000;199999".
                minCardt = commandSettings.spo_valor.Split(';')[0];
                maxCardt = commandSettings.spo_valor.Split(';')[1];
            }
            catch { }

            // Non-numeric bounds throw FormatException here, outside the local catch, and the
            // exception passes through AddNewCard to the caller's catch.
            int minCard = Convert.ToInt32(add + minCardt);
            int maxCard = Convert.ToInt32(add + maxCardt);

            // Example: range 100000 to 199999 with highest stored 100041 gives 100042. With no
            // card in range, Max yields null, the fallback is Math.Max(100000, 1) - 1 = 99999, and
            // the result is 100000. A range starting at 0 gives 1, because Math.Max lifts the
            // start to 1 before subtracting.
            return db.spocartoes.Where(p => p.car_visnum >= minCard && p.car_visnum <= maxCard).Max(p => p.car_visnum).GetValueOrDefault(Math.Max(minCard, 1) - 1) + 1;
        }

        /// <summary>
        /// Returns every gender row in database order.
        /// </summary>
        public static List<spogeneros> GetGenders(ESDataModel db)
        {
            return db.spogeneros.ToList();
        }

        /// <summary>
        /// Returns every civil-state row sorted by description.
        /// </summary>
        public static List<spoestcivil> GetCivilStates(ESDataModel db)
        {
            return db.spoestcivil.OrderBy(e => e.ecv_descricao).ToList();
        }

        /// <summary>
        /// Returns every identification-document type sorted by description.
        /// </summary>
        public static List<spodocidentificacao> GetDocumentTypes(ESDataModel db)
        {
            return db.spodocidentificacao.OrderBy(e => e.doc_descricao).ToList();
        }

        /// <summary>
        /// Returns every qualification row in database order.
        /// </summary>
        public static List<spohabilitacoes> GetQualifications(ESDataModel db)
        {
            return db.spohabilitacoes.ToList();
        }

        /// <summary>
        /// Returns every entity sorted by name.
        /// </summary>
        public static List<spoentidades> GetCompanies(ESDataModel db)
        {
            return db.spoentidades.OrderBy(p => p.ent_nome).ToList();
        }

        /// <summary>
        /// Finds the first active contract type whose tco_tipo equals contractType and returns its
        /// active models sorted by description. An unknown or inactive type gives an empty list
        /// rather than null.
        /// </summary>
        public static List<spocontratosmodelos> GetContractModels(ESDataModel db, string contractType)
        {
            spotcontratos contractModelType = db.spotcontratos.FirstOrDefault(p => p.tco_status == true && p.tco_tipo == contractType);

            if(contractModelType != null)
            {
                var contractModels = db.spocontratosmodelos.Where(p => p.con_status == true && p.con_tipo == contractModelType.tco_id);

                return contractModels == null ? null : contractModels.OrderBy(p => p.con_descricao).ToList();
            }
            else
            {
                return new List<spocontratosmodelos>();
            }

        }
    }
}
