/*
 * Reporting messages: one request type each for reports, views and cards, where cards also take
 * SQL parameters, and a single wide response that can carry a configuration, cards, shared cards,
 * records, a Guid list, a flag, a count or a raw table.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.Data;

namespace ESPORT.Data.Reporting
{
    public class ReportingRequest
    {
        public string Id { get; set; }
        public ReportingInputParameters Parameters { get; set; }
    }

    public class ReportingViewsRequest
    {
        public ReportingViewsInputParameters Parameters { get; set; }
    }
    public class ReportingCardsRequest
    {
        public ReportingCardsInputParameters Parameters { get; set; }
        public SQLInputParameters ParametersSQL { get; set; } 
   }


    public class ReportingResponse : BaseResponse
    {
        public ReportingConf Conf { get; set; }
        public IEnumerable<ReportingConfCard> Cards { get; set; }

        public IEnumerable<ReportingSharedCard> SharedCards { get; set; }

        public IEnumerable<ReportingRecord> Records { get; set; }
        public IEnumerable<Guid> Ids { get; set; }

        public Boolean Result { get; set; }
        public Int32 Count { get; set; }

        /// <summary>
        /// Holds a System.Data.DataTable, which is a single table even though the property is named
        /// DataSet.
        /// </summary>
        public DataTable DataSet { get; set; }


     }
}
