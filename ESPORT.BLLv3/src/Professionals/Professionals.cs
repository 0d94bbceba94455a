/*
 * Lists people who can currently appear as professionals, with their id, name and photo as Base64
 * text. The filter runs as one database query; the results are then mapped in memory and sorted by
 * name.
 */
using System;
using System.Linq;
using ESPORT.DataModel;
using System.Collections.Generic;
using ESPORT.Contracts;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.Professionals
{
    public class Professionals : BaseManager

    {
        public IEnumerable<Professor> GetProfessionals(Guid? id, GeneralInputParameters input)
        {
            // A null id returns everyone who matches. A row needs inu_status true, at least one
            // spousrtaxas row with utx_status and utx_pode true, ind_colaborador and
            // ind_selfservice true and ind_anonimo null; a null inu_dtadmissao or inu_dtdemissao
            // leaves that bound open, and both bounds include today. The ToList before Select
            // moves the projection into memory, where FileUtilities.ToBase64 runs on each photo.
            return db.spoindusers.Include("spoindividuos").Include("spoindividuos.spocentros").Where(p => (id == null || p.inu_indid == id) && p.inu_status == true &&
                                                                                             p.spousrtaxas.Any(ut => ut.utx_status == true && ut.utx_pode == true)
                                                                                              && (p.inu_dtadmissao == null || p.inu_dtadmissao <= DateTime.Today)
                                                                                              && (p.inu_dtdemissao == null || p.inu_dtdemissao >= DateTime.Today)
                                                                                              && p.spoindividuos6.ind_colaborador == true
                                                                                              && p.spoindividuos6.ind_selfservice == true
                                                                                              && p.spoindividuos6.ind_anonimo == null).ToList()
                                                                                              .Select(p => new Professor()
                                                                                              {
                                                                                                  Id = p.inu_indid,
                                                                                                  Name = p.spoindividuos6.ind_nome,
                                                                                                  Image = FileUtilities.ToBase64(p.spoindividuos6.spoindfotos?.ifo_foto)
                                                                                              }).OrderBy(p => p.Name).ToList();
        }
    }
}
