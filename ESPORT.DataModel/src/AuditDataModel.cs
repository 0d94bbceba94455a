/*
 * Entity Framework 6 context exposing two sets, Logs and WsStats. It works only from a
 * database-first model, so every query and save goes through the mapping reached by the
 * AuditDataModel connection string.
 */
namespace ESPORT.DataModel
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class AuditDataModel : DbContext
    {
        /// <summary>
        /// The "name=" form makes DbContext look up a connection string with this key in the
        /// application configuration and fail if none is found, instead of treating the text as a
        /// database name.
        /// </summary>
        public AuditDataModel()
            : base("name=AuditDataModel")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here stops Entity Framework from building a model by Code First
            // conventions, so the model must come from the metadata named in the connection
            // string.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// The sets are virtual so a derived context or test double can replace them.
        /// </summary>
        public virtual DbSet<Log> Logs { get; set; }
        public virtual DbSet<WsStat> WsStats { get; set; }
    }
}
