/*
 * Manages household-membership agreements (spoacordofamiliar rows), each linking a head person
 * (afa_indid_cabcasal) to a member (afa_indid_familiar), through the db context inherited from
 * BaseManager. GetFamily either lists the caller's current household or, when a VAT number is
 * supplied, checks whether the person holding it can be invited and returns a single status entry.
 * Update checks a registration code and then inserts a new agreement, oriented by whether the
 * caller is currently a member of someone else's household. HandleCartAfterCreateFamily moves one
 * person's open-cart enrolments to another person. Every public path reads households through the
 * private GetFamilyMembers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Entity;

using Shared.Utils.Utilities;

using ESPORT.Enums;
using ESPORT.Contracts;
using ESPORT.DataModel;

namespace ESPORT.BLLv3.Devices
{
    public class Family : BaseManager
    {
        /// <summary>
        /// Obter Lista de membros do Agregado Familiar
        /// </summary>
        /// <param name="id">Id to search</param>
        /// <param name="request">Request Parameters</param>
        /// <returns>List of Family Members</returns>        
        public IEnumerable<FamilyMember> GetFamily(string id, FamilyInputParameters request)
        {
            List<FamilyMember> _ret = new List<FamilyMember>();
            // new Guid throws FormatException when id is not a GUID, before any query runs.
            Guid _indId=new Guid(id);
            if (!string.IsNullOrWhiteSpace(request.VAT))
            {
                // All individuals with the requested VAT number in the requested country. The
                // count of this list picks the outcome below.
                List<spoindividuos> _checkInd = db.spoindividuos.Where(c => c.ind_ncont == request.VAT &&
                                                                                    c.ind_pais == request.CountryId).ToList();
                // Exist is returned when the VAT is ambiguous (two or more matches) or when the
                // only match is the caller.
                if ((_checkInd.Count > 1) || (_checkInd.Count == 1 && _checkInd.FirstOrDefault(c => c.ind_id == _indId) != null))
                {
                    _ret.Add(new FamilyMember { Status = FamilyMemberStatus.Exist });
                }
                else if (_checkInd.Count == 0)
                {
                    _ret.Add(new FamilyMember { Status = FamilyMemberStatus.NotExist });
                }
                else
                {
                    // Only one match is left here, and it is someone other than the caller.
                    var _members = this.GetFamilyMembers(id);

                    if (_members != null && _members.Count() > 0)
                    {
                        // IsFamilyHead is true only for entries from the member-side branch of
                        // GetFamilyMembers. So the caller already belongs to another household and
                        // cannot invite anyone.
                        if (_members.Any(c => c.IsFamilyHead ==true))
                        {
                            _ret.Add(new FamilyMember { Status = FamilyMemberStatus.Exist });
                            return _ret;
                        }
                    }

                    // Safe to dereference, because _checkInd holds exactly one row at this point.
                    Guid _famId = _checkInd.FirstOrDefault().ind_id;

                    // Every agreement where the candidate is on either side. There is no status or
                    // date filter, so ended or inactive agreements count too.
                    List<spoacordofamiliar> _couples = db.spoacordofamiliar.Where(c=> c.afa_indid_familiar == _famId || c.afa_indid_cabcasal == _famId).ToList();



                    // The candidate counts as taken only if they have an agreement and the caller
                    // already has members. For example, a caller with no members and a candidate
                    // with one old agreement falls through to the email check.
                    if (_couples != null && _couples.Count > 0 && _members != null && _members.Count()>0)
                    {
                        _ret.Add(new FamilyMember { Status = FamilyMemberStatus.Exist });
                    }
                    else if (StringUtilities.IsValidEmail(_checkInd.FirstOrDefault().ind_email))
                    {
                        // ToAppprove carries the candidate's id and email so that an approval step
                        // can reach them. PersonId is set only on this status.
                        _ret.Add(new FamilyMember { PersonId = _checkInd.FirstOrDefault().ind_id, Status = FamilyMemberStatus.ToAppprove, Email = _checkInd.FirstOrDefault().ind_email });
                    }
                    else
                    {
                        // Without a valid email the candidate cannot be asked to approve, so the
                        // result is reported as Exist.
                        _ret.Add(new FamilyMember { Status = FamilyMemberStatus.Exist });
                    }
                }
            }
            else
            {
                // Without a VAT this is a plain listing. UserFamily chooses which person and which
                // relationship label GetFamilyMembers reports.
                _ret = this.GetFamilyMembers(id, request.UserFamily).ToList();
            }

            return _ret;
        }

        /// <summary>
        /// Actualizar Agregado Familar
        /// </summary>
        /// <param name="id">Responsável do Agregado Familiar</param>
        /// <param name="request">Request com dados do novo membro e grau de parentesco</param>
        /// <param name="operId">Responsável da operação</param>
        /// <returns>List of Family Members</returns>
        public IEnumerable<FamilyMember> Update(string id, FamilyInputParameters request, Guid? operId)
        {
            Guid _indId = new Guid(id);
            List<FamilyMember> _ret = new List<FamilyMember>();
            // The code sent in the request must match the target person's inu_passwdreg. If the
            // user row is missing or the code differs, the method returns null.
            spoindusers _check = db.spoindusers.FirstOrDefault(c => c.inu_indid == request.PersonId);
            if (_check != null && _check.inu_passwdreg == request.Code)
            {

                // ver se ja esta na lista        
                _ret = this.GetFamilyMembers(id).ToList();
                // If the person is already listed, the current list is returned and no duplicate
                // agreement is inserted.
                if (_ret != null && _ret.Any(e => e.PersonId == request.PersonId))
                {
                    return _ret;
                }
                // adicionar como filho
                spoacordofamiliar ret = new spoacordofamiliar
                {
                    afa_id = Guid.NewGuid(),
                    afa_indid_cabcasal = _indId,
                    afa_indid_familiar = request.PersonId,
                    afa_gparid = request.Relationship,
                    afa_status = true,
                    afa_inicio = DateTime.Today,
                    afa_termino = DateTime.MaxValue,
                    afa_opinsert = operId,
                    afa_dtinsert = DateTime.Now,
                    afa_opmodified = operId,
                    afa_dtmodified = DateTime.Now
                };
                // By default the caller becomes the head and the new person the member. The
                // agreement starts today and ends at DateTime.MaxValue, so the date filter in
                // GetFamilyMembers treats it as active.
                if (_ret != null && _ret.Count > 0)
                {
                    // A caller whose list came from the member-side branch is already a member of
                    // another household. The roles are then swapped: the new person becomes head
                    // and the caller becomes member.
                    if (_ret.Any(c => c.IsFamilyHead == true))
                    {
                        ret.afa_indid_cabcasal = request.PersonId;
                        ret.afa_indid_familiar = _indId; ;
                    }
                }
                db.spoacordofamiliar.Add(ret);
                db.SaveChanges();
                // Re-reads the household from the caller's side with userFam false, so the
                // returned list includes the new row.
                return this.GetFamilyMembers(id);
            }
            return null;
        }

        /// <summary>
        /// Handling cart after Family Created
        /// </summary>
        /// <param name="id">User Id</param>
        /// <param name="familyId">Nova cabeça de casal</param>
        /// <param name="FirstUser">Principal da pessoa</param>
        public void HandleCartAfterCreateFamily(string id, Guid familyId, Guid FirstUser)
        {
            Guid _indId = new Guid(id);
            // Throws NullReferenceException if no Users row has this IndId, so the individual must
            // have a login account.
            string _userId = db.Users.FirstOrDefault(c => c.IndId == _indId).Id;
            // The caller's open cart is the one with ccm_status true and ccm_estado 0.
            portalcarrinhocompras_master _check = db.portalcarrinhocompras_master.FirstOrDefault(c => c.ccm_status == true && c.ccm_userid == _userId && c.ccm_estado==0);
            if (_check!=null && _check.portalcarrinhocompras.Any(c=>c.spoinscricoes.ins_indid==FirstUser))
            {
                // Only cart lines whose enrolment belongs to FirstUser are moved.
                foreach (portalcarrinhocompras item in _check.portalcarrinhocompras.Where(c => c.spoinscricoes.ins_indid == FirstUser))
                {
                    // Applies only to package lines. The package fee row matched on the
                    // enrolment's fee id (ins_txpid) is checked. If that row names a discount that
                    // differs from the enrolment's current ins_descod, its code and percentage are
                    // copied onto the enrolment. The percentage becomes null when that fee row has
                    // no discount entity.
                    if (item.cc_pacid != null && item.portalpacotes.portalpacotes_taxas.FirstOrDefault(c=>c.ptax_taxid==item.spoinscricoes.ins_txpid)?.ptax_desid!=null &&
                        item.spoinscricoes.ins_descod!=item.portalpacotes.portalpacotes_taxas.FirstOrDefault(c=>c.ptax_taxid==item.spoinscricoes.ins_txpid).ptax_desid)
                    {
                        item.spoinscricoes.ins_descod = item.portalpacotes.portalpacotes_taxas.FirstOrDefault(c => c.ptax_taxid == item.spoinscricoes.ins_txpid).ptax_desid;
                        item.spoinscricoes.ins_desperc = item.portalpacotes.portalpacotes_taxas.FirstOrDefault(c => c.ptax_taxid == item.spoinscricoes.ins_txpid).spodescontos?.des_percdesc;
                    }

                    // Reassigns the enrolment to familyId whether or not the discount changed.
                    item.spoinscricoes.ins_indid = familyId;
                }
                // One SaveChanges persists the discount updates and the reassignment of every
                // moved line together.
                db.SaveChanges();
            }
        }
        /// <summary>
        /// Obter Lista de membros do Agregado Familiar
        /// </summary>
        /// <param name="id">Id to search</param>
        /// <param name="userFam">Lista na perspetiva do utilizador</param>
        /// <returns>List of Family Members</returns>        
        private IEnumerable<FamilyMember> GetFamilyMembers(string id, bool userFam=false)
        {

            // Shared reader for GetFamily and Update. An agreement counts as active when
            // afa_status is true, its start is null or not after today, and its end is today or
            // later.
            Guid _indId = new Guid(id);
           

            // The head side wins. A person who heads any active agreement gets only those
            // agreements and never the ones where they are the member.
            if (db.spoacordofamiliar.Any(c=>c.afa_indid_cabcasal==_indId && c.afa_status==true && (c.afa_inicio==null || c.afa_inicio<=DateTime.Today) && c.afa_termino>=DateTime.Today)) 
            {
                // ToList runs the query before Select. The projection then runs in memory, where
                // the null-conditional operators and FileUtilities.ToBase64 can be used, since
                // neither can appear in a LINQ to Entities expression. Each entry describes
                // spoindividuos1 with IsFamilyHead false. A missing birth date becomes today.
                return db.spoacordofamiliar.Where(c => c.afa_indid_cabcasal == _indId && c.afa_status == true && (c.afa_inicio == null || c.afa_inicio <= DateTime.Today) && c.afa_termino >= DateTime.Today).Include(e => e.spoindividuos1).Include(e => e.spoparentescos).ToList().Select(c => new FamilyMember
                {
                    PersonId = c.spoindividuos1.ind_id,
                    UserId = c.spoindividuos1.Users.FirstOrDefault()?.Id,
                    Segment = c.spoindividuos1.sposegmentos != null ? new Segment
                    {
                        Id = c.spoindividuos1.sposegmentos.seg_id,
                        Description = c.spoindividuos1.sposegmentos.seg_descricao,
                        EntityType = c.spoindividuos1.sposegmentos.seg_tipoentidade,
                        RequiresProof = c.spoindividuos1.sposegmentos.seg_comprovativo == true
                    } : null,
                    CenterId = c.spoindividuos1.ind_cenidinsc,
                    CenterTitle = c.spoindividuos1.spocentros.cen_descricao,
                    IsFamilyHead = false,
                    Relationship = userFam ? c.spoparentescos.gpar_dir : c.spoparentescos.gpar_esq,
                    FullName = c.spoindividuos1.ind_nome,
                    CardName = c.spoindividuos1.ind_nomecartao,
                    CardNumber = c.spoindividuos1.spocartoes?.FirstOrDefault(e => e.car_tipo == "U")?.car_visnum.ToString(),
                    Photo = c.spoindividuos1.spoindfotos != null ? FileUtilities.ToBase64(c.spoindividuos1.spoindfotos.ifo_foto) : null,
                    Email = c.spoindividuos1.ind_email,
                    IBAN = c.spoindividuos1.ind_nib,
                    UlSaldo = c.spoindividuos1.ind_ulsaldo,
                    DateOfBirth = c.spoindividuos1.ind_dtnasc.GetValueOrDefault(DateTime.Today),

                }).ToList();
            }
            else
            {
                // Member side: one entry per active agreement naming this id as
                // afa_indid_familiar, each flagged IsFamilyHead true. With userFam the entry
                // describes spoindividuos and uses the gpar_dir label. Otherwise it describes
                // spoindividuos1 with the gpar_esq label.
                return this.db.spoacordofamiliar.Where(c => c.afa_indid_familiar == _indId && c.afa_status == true && (c.afa_inicio == null || c.afa_inicio <= DateTime.Today) && c.afa_termino >= DateTime.Today).Include(e => e.spoindividuos).Include(e => e.spoparentescos).Include(e => e.spoindividuos1).ToList().Select(c => new FamilyMember
                {
                    PersonId = (userFam ? c.spoindividuos : c.spoindividuos1).ind_id,
                    UserId = (userFam ? c.spoindividuos : c.spoindividuos1).Users.FirstOrDefault()?.Id,
                    Segment = (userFam ? c.spoindividuos : c.spoindividuos1).sposegmentos != null ? new Segment
                    {
                        Id = (userFam ? c.spoindividuos : c.spoindividuos1).sposegmentos.seg_id,
                        Description = (userFam ? c.spoindividuos : c.spoindividuos1).sposegmentos.seg_descricao,
                        EntityType = (userFam ? c.spoindividuos : c.spoindividuos1).sposegmentos.seg_tipoentidade,
                        RequiresProof = (userFam ? c.spoindividuos : c.spoindividuos1).sposegmentos.seg_comprovativo == true
                    } : null,
                    CenterId = (userFam ? c.spoindividuos : c.spoindividuos1).ind_cenidinsc,
                    CenterTitle = (userFam ? c.spoindividuos : c.spoindividuos1).spocentros.cen_descricao,
                    IsFamilyHead = true,
                    Relationship = userFam ? c.spoparentescos.gpar_dir : c.spoparentescos.gpar_esq,
                    FullName = (userFam ? c.spoindividuos : c.spoindividuos1).ind_nome,
                    CardName = (userFam ? c.spoindividuos : c.spoindividuos1).ind_nomecartao,
                    CardNumber = (userFam ? c.spoindividuos : c.spoindividuos1).spocartoes?.FirstOrDefault(e => e.car_tipo == "U")?.car_visnum.ToString(),
                    Photo = (userFam ? c.spoindividuos : c.spoindividuos1).spoindfotos != null ? FileUtilities.ToBase64((userFam ? c.spoindividuos : c.spoindividuos1).spoindfotos.ifo_foto) : null,
                    Email = (userFam ? c.spoindividuos : c.spoindividuos1).ind_email,
                    IBAN = (userFam ? c.spoindividuos : c.spoindividuos1).ind_nib,
                    UlSaldo = (userFam ? c.spoindividuos : c.spoindividuos1).ind_ulsaldo,
                    DateOfBirth = (userFam ? c.spoindividuos : c.spoindividuos1).ind_dtnasc.GetValueOrDefault(DateTime.Today),

                }).ToList();
            }
        }
    }
}
