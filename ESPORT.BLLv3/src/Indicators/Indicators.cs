/*
 * Returns, for one centre, the most recent reading of each of its active maintenance indicators,
 * optionally limited to a recent window of days. The centre id and the window come from the
 * request, with the route id as fallback. The selection of latest readings is done in one database
 * query before the results are shaped into IndicatorMeasurment objects.
 */
using ESPORT.Contracts;
using ESPORT.Enums;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Indicators
{
    /// <summary>
    /// Readings of the maintenance indicators (water chlorine, pH, temperature ...) of the centres.
    /// </summary>
    public class Indicators : BaseManager
    {
        /// <summary>
        /// The latest reading of each active indicator of the centre (request.CenterId, else id),
        /// only readings of the last DaysBefore days when given.
        /// </summary>
        public IEnumerable<IndicatorMeasurment> GetCurrentIndicators(string id, IndicatorsInputParameters request)
        {
            // request may be null; its CenterId, when not blank, overrides id.
            string centerId = string.IsNullOrWhiteSpace(request?.CenterId) ? id : request.CenterId;
            if (string.IsNullOrWhiteSpace(centerId))
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoCentroEObrigatoria, request?.Language), HttpStatusCode.BadRequest);
            }

            // The window is counted from midnight today: DaysBefore 7 keeps readings from midnight
            // seven days ago onward, and 0 keeps only today's readings. Null sets no lower bound.
            DateTime? since = request?.DaysBefore != null ? DateTime.Today.AddDays(-request.DaysBefore.Value) : (DateTime?)null;

            // Indicators without any reading in the window are dropped. The cast to IndicatorType
            // and the building of the output objects happen after ToList, in memory.
            return db.manindicador
                .Where(i => i.mid_cenid == centerId && i.mid_status == true)
                .Select(i => new
                {
                    i.mid_cenid,
                    i.mid_tipo,
                    i.mid_unidmed,
                    i.mid_minimo,
                    i.mid_maximo,
                    Reading = i.manregisto.Where(r => since == null || r.mre_datahora >= since).OrderByDescending(r => r.mre_datahora).FirstOrDefault()
                })
                .Where(i => i.Reading != null)
                .ToList()
                .Select(i => new IndicatorMeasurment
                {
                    CenterId = i.mid_cenid,
                    IndType = (IndicatorType)i.mid_tipo,
                    Value = i.Reading.mre_valor,
                    Unit = i.mid_unidmed,
                    MinValue = i.mid_minimo,
                    MaxValue = i.mid_maximo,
                    Timestamp = i.Reading.mre_datahora
                })
                .ToList();
        }
    }
}
