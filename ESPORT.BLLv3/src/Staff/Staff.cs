/*
 * Builds the staff list: users who are active, professional, in "PT", searchable and not
 * anonymous, optionally narrowed to one individual id, each mapped to a contract with name,
 * contact details, profession, photo and center. Filtering runs in the database. After ToList, the
 * projection and the sort by name run in memory, which is where ToBase64 and the Facebook link
 * concatenation are done.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace ESPORT.BLLv3.Staff
{
    /// <summary>
    /// Queries go through the db context, which this class does not declare itself.
    /// </summary>
    public class Staff : BaseManager
    {
        /// <summary>
        /// A null id skips the id filter. A missing Facebook id becomes an empty string. A missing
        /// photo passes null to ToBase64.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.Staff> GetStaff(Guid? id, GeneralInputParameters input)
        {
            // The Include paths load spoindividuos, but the filters and the projection read
            // spoindividuos6. They are resolved by the model's own navigation mapping.
            return db.spoindusers
                .Include("spoindividuos")
                .Include("spoindividuos.spocentros")
                .Where(p => (id == null || p.inu_indid == id)
                && p.inu_status == true
                && p.inu_profissional == true
                && p.inu_tcol == "PT"
                && (p.spoindividuos6.ind_naopesquisavel == null || p.spoindividuos6.ind_naopesquisavel == false)
                && p.spoindividuos6.ind_anonimo == null
                )
                .ToList()
                .Select(p => new ESPORT.Contracts.Staff
                {
                    Id = p.inu_indid,
                    Name = p.spoindividuos6.ind_nome,
                    Facebook = p.spoindividuos6.ind_facebookid == null ? "" : ("https://www.facebook.com/" + p.spoindividuos6.ind_facebookid),
                    Email = p.spoindividuos6.ind_email,
                    Profession = p.spoindividuos6.ind_profissao,
                    Image = FileUtilities.ToBase64(p.spoindividuos6.spoindfotos?.ifo_foto),
                    Center = new Center
                    {
                        Id = p.spoindividuos6.spocentros.cen_id,
                        Description = p.spoindividuos6.spocentros.cen_descricao
                    }
                })
                .OrderBy(x => x.Name)
                .ToList();
        }
    }
}
