/*
 * Thin facade over the Centers business object. Each method creates a fresh Centers instance in a
 * using block, forwards its arguments to one call and returns that result as it comes back, so no
 * state is shared between calls. The instance is disposed even when the call throws.
 * GetUserCenters and GetCenterProjects first turn the string id into a nullable Guid, while the
 * other methods pass the raw string through.
 */
using System;
using System.Collections.Generic;
using ESPORT.BLLv3.Centers;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class CentersCore
    {

        public List<Center> List(string id, CenterInputParameters request)
        {
            List<Center> resp = null;

            using (Centers bll = new Centers())
            {
                resp = bll.ListCenters(id, request);
            }

            return resp;
        }

        public List<Center> Read(string id, CenterInputParameters request)
        {
            List<Center> resp = null;

            using (Centers bll = new Centers())
            {
                resp = bll.GetCenters(id, request);
            }

            return resp;
        }


        public List<UserCenter> GetUserCenters(string id, CenterInputParameters request)
        {
            List<UserCenter> resp = null;
            Guid? indId = null;

            // A non-Guid id such as "abc", an empty string or null fails TryParse, so indId stays
            // null and is passed on that way.
            if (Guid.TryParse(id, out Guid parsedindId))
            {
                indId = parsedindId;
            }

            using (Centers bll = new Centers())
            {
                resp = bll.ListUserCenters2(indId, request);
            }

            return resp;
        }
        public List<CenterProject> GetCenterProjects(string id, CenterProjectInputParameters request)
        {
            List<CenterProject> resp = null;
            Guid? indId = null;

            // Same parsing as GetUserCenters: only a valid Guid string gives indId a value.
            if (Guid.TryParse(id, out Guid parsedindId))
            {
                indId = parsedindId;
            }

            using (Centers bll = new Centers())
            {
                resp = bll.GetCenterProjects(indId, request);
            }
            return resp;
        }

        public List<Center> GetEnrollmentCenters(string id, CenterInputParameters request)
        {
            List<Center> resp = null;
            
            using (Centers bll = new Centers())
            {
                resp = bll.GetEnrollmentCenters(id, request);
            }

            return resp;
        }

    }
}
