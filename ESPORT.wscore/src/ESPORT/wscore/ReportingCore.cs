/*
 * Pass-through to the Reporting business object for configuration and card reads, per-view counts
 * and record lists, card creation and editing, and a raw data-set query. Each method opens its own
 * Reporting instance in a using block, makes one call and returns what it gets, so no instance is
 * shared across methods. Only the three id-based reads convert the id: two parse it as a Guid and
 * one as an int, passing null when parsing fails. All other methods take a typed request and no
 * id.
 */
using ESPORT.BLLv3.Reporting;
using ESPORT.Contracts;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class ReportingCore
    {
        public ReportingConf GetReportingConfig(string id, ReportingInputParameters request)
        {
            ReportingConf resp = null;

            Guid? indId = null;

            // An id that is not a valid Guid, for example "42", fails to parse, so the
            // configuration is requested with indId null.
            if (Guid.TryParse(id, out Guid parsedindId))
            {
                indId = parsedindId;
            }

            using (Reporting bll = new Reporting())
            {
                resp = bll.GetReportingConf(indId, request);
            }

            return resp;
        }

        /// <summary>
        /// Unlike the other id-based reads here, this one keys on an integer id rather than a Guid.
        /// </summary>
        public List<ReportingConfCard> GetReportingConfigCards(string id, ReportingInputParameters request)
        {
            List<ReportingConfCard> resp = null;

            int? reportCardsGrpId = null;

            // "7" gives reportCardsGrpId 7, while "7.5", "abc" or a value past int.MaxValue such
            // as "3000000000" leaves it null.
            if (int.TryParse(id, out int parsedReportCardsGrpId))
            {
                reportCardsGrpId = parsedReportCardsGrpId;
            }

            using (Reporting bll = new Reporting())
            {
                resp = bll.GetReportingConfCards(reportCardsGrpId, request);
            }

            return resp;
        }

        public List<ReportingSharedCard> GetReportingSharedCards(string id, ReportingInputParameters request)
        {
            List<ReportingSharedCard> resp = null;
            Guid? indId = null;

            // Parsed like the config read: only a valid Guid string gives indId a value, and
            // anything else leaves it null.
            if (Guid.TryParse(id, out Guid parsedindId))
            {
                indId = parsedindId;
            }

            using (Reporting bll = new Reporting())
            {
                resp = bll.GetReportingSharedCards(indId, request);
            }

            return resp;
        }

        /// <summary>
        /// The view-based methods from here on take no id; whatever filtering they need travels
        /// inside ReportingViewsInputParameters.
        /// </summary>
        public List<ReportingRecord> GetReportingInsuranceCenters(ReportingViewsInputParameters request)
        {
            List<ReportingRecord> res = null;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetReportingInsuranceCenters(request);
            }

            return res;
        }

        /// <summary>
        /// The counts start at 0, but that default is always replaced by the Reporting result. If
        /// the call throws, the exception propagates and no 0 is returned.
        /// </summary>
        public int GetUsersStates(ReportingViewsInputParameters request)
        {
            int res = 0;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetUsersStates(request);
            }

            return res;
        }

        public List<Guid> GetClassScheduleIds(ReportingViewsInputParameters request)
        {
            List<Guid> res = null;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetClassScheduleIds(request);
            }

            return res;
        }

        public int GetPTServices(ReportingViewsInputParameters request)
        {
            int res = 0;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetPTServices(request);
            }

            return res;
        }

        public int GetLTEnrolled(ReportingViewsInputParameters request)
        {
            int res = 0;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetLTEnrolled(request);
            }

            return res;
        }

        public int GetULEnrolled(ReportingViewsInputParameters request)
        {
            int res = 0;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetULEnrolled(request);
            }

            return res;
        }

        public int GetSuspensions(ReportingViewsInputParameters request)
        {
            int res = 0;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetSuspensions(request);
            }

            return res;
        }

        public int GetScheduledCancellations(ReportingViewsInputParameters request)
        {
            int res = 0;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetScheduledCancellations(request);
            }

            return res;
        }

        /// <summary>
        /// Same shape as GetReportingInsuranceCenters: a list of ReportingRecord built wholly by
        /// the Reporting object from the request.
        /// </summary>
        public List<ReportingRecord> GetReportingEnrollments(ReportingViewsInputParameters request)
        {
            List<ReportingRecord> res = null;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetReportingEnrollments(request);
            }

            return res;
        }

        public int GetBirthdays(ReportingViewsInputParameters request)
        {
            int res = 0;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetBirthdays(request);
            }

            return res;
        }

        public int GetFortnights(ReportingViewsInputParameters request)
        {
            int res = 0;

            using (Reporting bll = new Reporting())
            {
                res = bll.GetFortnights(request);
            }

            return res;
        }

        /// <summary>
        /// The card mutations from here through ReorderCards share ReportingCardsInputParameters
        /// and report success as the bool that Reporting returns. The starting false is never
        /// returned without that call having run, so a failure to reach Reporting shows up as an
        /// exception rather than false.
        /// </summary>
        public bool CreateCard(ReportingCardsInputParameters request)
        {
            bool res = false;

            using (Reporting bll = new Reporting())
            {
                res = bll.CreateCard(request);
            }

            return res;
        }

        public bool DeleteCard(ReportingCardsInputParameters request)
        {
            bool res = false;

            using (Reporting bll = new Reporting())
            {
                res = bll.DeleteCard(request);
            }

            return res;
        }

        public bool SaveCardOptions(ReportingCardsInputParameters request)
        {
            bool res = false;

            using (Reporting bll = new Reporting())
            {
                res = bll.SaveCardOptions(request);
            }

            return res;
        }

        public bool SaveCardName(ReportingCardsInputParameters request)
        {
            bool res = false;

            using (Reporting bll = new Reporting())
            {
                res = bll.SaveCardName(request);
            }

            return res;
        }

        public bool CreateCardConfig(ReportingCardsInputParameters request)
        {
            bool res = false;

            using (Reporting bll = new Reporting())
            {
                res = bll.CreateCardConfig(request);
            }

            return res;
        }


        public bool EditCardConfig(ReportingCardsInputParameters request)
        {
            bool res = false;

            using (Reporting bll = new Reporting())
            {
                res = bll.EditCardConfig(request);
            }

            return res;
        }

        public bool EditConfigFields(ReportingCardsInputParameters request)
        {
            bool res = false;

            using (Reporting bll = new Reporting())
            {
                res = bll.EditConfigFields(request);
            }

            return res;
        }

        public bool ShareCard(ReportingCardsInputParameters request)
        {
            bool res = false;

            using (Reporting bll = new Reporting())
            {
                res = bll.ShareCard(request);
            }

            return res;
        }

        public bool ReorderCards(ReportingCardsInputParameters request)
        {
            bool res = false;

            using (Reporting bll = new Reporting())
            {
                res = bll.ReorderCards(request);
            }

            return res;
        }

        /// <summary>
        /// Runs the query described by SQLInputParameters through Reporting.GetDataSet and returns
        /// the DataTable it produces.
        /// </summary>
        public System.Data.DataTable GetDataSet(SQLInputParameters request)
        {
            System.Data.DataTable res = new System.Data.DataTable();

            using (Reporting bll = new Reporting())
            {
                res = bll.GetDataSet(request);
            }

            return res;
        }
    }
}
