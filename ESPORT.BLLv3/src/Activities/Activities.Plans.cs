using ESPORT.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.Activities
{
    public partial class Activities : BaseManager
    {
        /// <summary>
        /// The plans of a family: the activities (packages) whose family is id, or input.FamilyId
        /// when no id is given, with the same filters as GetActivities; the family itself is left
        /// out.
        /// </summary>
        public List<Activity> GetActivityPlans(int? id, ActivityInputParameters input)
        {
            input.FamilyId = id ?? input.FamilyId;
            return GetActivities(null, input).Where(a => a.Id != input.FamilyId).ToList();
        }
    }
}
