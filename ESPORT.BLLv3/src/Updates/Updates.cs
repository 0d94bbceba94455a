/*
 * Reads the updates table through the inherited db context and returns the entry with the latest
 * upd_data. The result is a list of at most one Update, and its link is passed through CheckLink.
 */
namespace ESPORT.BLLv3.Updates
{
    using ESPORT.BLL;
    using ESPORT.Contracts;
    using ESPORT.DataModel;
    using ESPORT.Resources;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Linq.Expressions;

    public class Updates : BaseManager
    {
        public List<Contracts.Update> GetMostRecentUpdate(GeneralInputParameters input)
        {
            List<Contracts.Update> Result = new List<Contracts.Update>();

            
            var upd = this.db.updates.OrderByDescending(c => c.upd_data).FirstOrDefault();

            // When the table is empty, the caller gets an empty list rather than null.
            if (upd != null) 
            {
                Result.Add(new Update
                {
                    Id = upd.upd_id,
                    Date = upd.upd_data,
                    Link = CheckLink(upd.upd_link),
                });
            }
                     

            return Result;
        }
    }
}
