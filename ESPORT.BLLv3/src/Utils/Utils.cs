/*
 * Checks that the database can be reached by opening the context's connection and reading its
 * state. The finally block closes the connection again whether the check returns or fails.
 */
namespace ESPORT.BLLv3.Utils
{
    using ESPORT.BLL;
    using ESPORT.Contracts;
    using ESPORT.DataModel;
    using ESPORT.Resources;
    using System.Data;
    using System.Linq.Expressions;

    public class Utils : BaseManager
    {
        public bool GetDatabaseStatus()
        {
            db.Database.Connection.Open();
            try
            {
                return db.Database.Connection.State == ConnectionState.Open;
            }
            finally
            {
                db.Database.Connection.Close();
            }
        }
    }
}
