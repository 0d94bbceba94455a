/*
 * Lists facilities as Facility objects carrying their linked fee ids and an evaluation flag,
 * sorted by name. Without an id, only facilities that pass the status, self-service and fee
 * filters are returned; with an id, that facility is returned without any filtering.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Xml.Serialization;
using ESPORT.Attributes;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.Facilities
{
    public class Facilities : BaseManager
    {
        public List<Facility> GetFacilities(Guid? id, FacilityInputParameters input)
        {
            var result = new List<Facility>();
           
            IQueryable<sporecintos> queryToExec = null;

            var cprId = Guid.Empty;

            // Configuration row 4230 holds a Guid; when the row is missing or its value does not
            // parse, TryParse leaves cprId as Guid.Empty and no facility is flagged as an
            // evaluation.
            Guid.TryParse(db.spoconf.Find(4230)?.spo_valor, out cprId);
            
            if(!id.HasValue)
            {
                // The != false tests let null flags pass, so only an explicit false excludes a
                // facility. It needs an active fee link to an active fee with unit "MR", in
                // input.ProjectId when one is given, and enabled on at least one weekday.
                queryToExec =
                    db.sporecintos.AsNoTracking().Where(r => r.rec_status != false && r.rec_selfservice != false && r.sporectaxas.Any(rt =>
                        rt.rtax_status != false && rt.spotaxas != null && rt.spotaxas.tax_status != false &&
                        rt.spotaxas.tax_unidut == "MR"  && (input.ProjectId== null ||rt.spotaxas.spocenproj.cpr_proid == input.ProjectId) &&
                        (rt.rtax_seg != false || rt.rtax_ter != false || rt.rtax_qua != false ||
                         rt.rtax_qui != false || rt.rtax_sex != false || rt.rtax_sab != false || rt.rtax_dom != false)));
            }
            else
            {
                // With an id, none of the status, self-service or fee filters apply.
                queryToExec = db.sporecintos.AsNoTracking().Where(r =>r.rec_id==id);
            }

            // Taxes lists every fee link of the facility, not just the links that passed the
            // filter, and a link with no fee id becomes Guid.Empty.
            var res = queryToExec.Select(e => new
            {
               e.rec_id,
               e.rec_nome,
               e.rec_obs,
               IsEval = cprId != Guid.Empty && e.sporectaxas.Any(rt =>rt.spotaxas.tax_cprid == cprId),
               Taxes = e.sporectaxas.Select(rt => new { Id = rt.rtax_taxid.HasValue ? rt.rtax_taxid.Value : Guid.Empty }).ToList()
            }).ToList();

            foreach (var rec in res)
            {
                result.Add(new Facility
                {
                    Id = rec.rec_id,
                    Name = rec.rec_nome,
                    Observations = rec.rec_obs,
                    IsEvaluation = rec.IsEval,
                    Taxes = rec.Taxes.Select(e=> new Tax
                    {
                        Id = e.Id                        
                    }).ToList(),
                });
            }

            // The sort by name happens in memory, after the query has run.
            return result.OrderBy(f => f.Name).ToList();
        }
    }
}
