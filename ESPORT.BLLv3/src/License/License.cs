/*
 * Builds the license list from the active licenciamento rows, optionally narrowed to one id. It
 * then appends one extra entry with id 700, assembled from spoconf rows 700 to 706. Null status
 * and licensed flags become false.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.License
{
    public class License : BaseManager
    {
        public IEnumerable<Contracts.License> GetLicenses(int? id, GeneralInputParameters input)
        {
            var licenses = (from e in db.licenciamento
                            where (id == null || e.lic_id == id) && e.lic_status == true
                            select new Contracts.License()
                            {
                                Id = e.lic_id,
                                Status = e.lic_status ?? false,
                                Name = e.lic_nomeproduto,
                                Code = e.lic_licenca,
                                IsLicensed = e.lic_licenciado ?? false,
                                Link = e.lic_link,
                                Date = e.lic_datalic
                            }).ToList();

            // The entry reads rows by position in id order: 0 gives name and date, 1 the link and 4 the code.
            // It counts as active only when all seven rows exist.
            var licRml = db.spoconf.Where(e => e.spo_id >= 700 && e.spo_id <= 706).OrderBy(e => e.spo_id).ToArray();

            // ToArray never returns null, so the extra entry is always appended, even when an id
            // was requested. With no spoconf rows it has empty name, code and link and a null
            // date. With five rows, for example, Status is false, Code comes from index 4 and Link
            // from index 1.
            if (licRml != null)
            {
                licenses.Add(new Contracts.License
                {
                    Id = 700,
                    Status = licRml.Length == 7,
                    Name = licRml.Length == 0 ? "" : licRml[0].spo_valor,
                    Code = licRml.Length > 4 ? licRml[4].spo_valor : "",
                    IsLicensed = true,
                    Link = licRml.Length > 1 ? licRml[1].spo_valor : "",
                    Date = licRml.Length == 0 ? null : licRml[0].spo_dtmodified
                });
            }

            return licenses;
        }
    }
}
