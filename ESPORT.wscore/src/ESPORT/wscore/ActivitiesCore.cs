/*
 * Thin wrappers that turn web-facing string ids into typed filters and pass each call to a
 * short-lived business object from the BLLv3 layer. Each method creates its own Activities or
 * ManageUser instance inside a using block, calls one method on it and returns that method's
 * result unchanged. No state is shared between calls, and no call order is required. Read,
 * ActivityFamilies and ActivityPlans share the same id handling, while the form methods pass the
 * ActivityForm straight through.
 */
using ESPORT.BLLv3.Activities;
using ESPORT.BLLv3.Configurations;
using ESPORT.BLLv3.ManageUser;
using ESPORT.BLLv3.Users;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.ServiceModel.Web;

namespace ESPORT.wscore
{
    public class ActivitiesCore
    {

        /// <summary>
        /// Retorna uma lista de opções referentes às atividades efetuadas pelo utilizador.
        /// </summary>
        /// <param name="id">GUID da atividade que pretende filtrar</param>
        /// <param name="request">Parametros de entrada</param>
        public IEnumerable<Activity> Read(string id, ActivityInputParameters request)
        {
            // A null, empty or non-numeric id, such as "abc" or "12.5", leaves the filter null,
            // while "42" becomes 42.
            int? activityId = null;
            if (int.TryParse(id, out int intId))
            {
                activityId = intId;
            }

            IEnumerable<Activity> ret = null;
            using (Activities bll = new Activities())
            {
                ret = bll.GetActivities(activityId, request);
            }

            return ret;
        }

        public IEnumerable<Activity> ActivityFamilies(string id, ActivityInputParameters request)
        {
            int? activityId = null;
            if (int.TryParse(id, out int intId))
            {
                activityId = intId;
            }

            IEnumerable<Activity> ret = null;
            using (Activities bll = new Activities())
            {
                ret = bll.GetActivityFamilies(activityId, request);
            }

            return ret;
        }

        public IEnumerable<Activity> ActivityPlans(string id, ActivityInputParameters request)
        {
            // Same parsing as Read, but the number is passed to GetActivityPlans as a family id.
            int? familyId = null;
            if (int.TryParse(id, out int intId))
            {
                familyId = intId;
            }

            IEnumerable<Activity> ret = null;
            using (Activities bll = new Activities())
            {
                ret = bll.GetActivityPlans(familyId, request);
            }

            return ret;
        }


        /// <summary>
        /// Get activity Form
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ActivityForm GetForm(ActivityForm request)
        {
            ActivityForm ret = null;
            using (Activities bll = new Activities())
            {
                ret = bll.GetForm(request);
            }
            return ret;
        }

        /// <summary>
        /// Update activity form
        /// </summary>
        /// <param name="request"></param>
        /// <param name="operId"></param>
        /// <param name="logger"></param>
        /// <returns></returns>
        public bool UpdateForm(ActivityForm request, Guid operId, ILogger logger)
        {
            bool ret = false;
            using (ManageUser bll = new ManageUser())
            {
                // Saving goes through ManageUser rather than Activities. It reuses the
                // dynamic-user update with the fixed third argument 0 and the caller's operator id
                // and logger.
                ret = bll.UpdateUserDyn(request, operId, 0, logger);
            }
            return ret;
        }
    }
}
