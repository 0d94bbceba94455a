/*
 * Creates Entity Framework contexts of type ESDataModel from named connections, either with lazy
 * loading on and a configured command timeout, or with lazy loading off. Only one EFLoader ever
 * exists, built on first use through the Lazy field. The static helpers all go through that shared
 * Instance or straight to EFFactory and ConnectionManager. Password updates and plain SQL
 * connection strings are passed through to EFFactory unchanged.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using galtalor.pt.secure;

namespace ESPORT.DataModel
{
    public sealed partial class EFLoader : IPasswordManager
    {
        /// <summary>
        /// Read once in the private constructor and shared by every context made through
        /// LoadDbcontext; with 180 passed as the fallback to AppConfigSettings.
        /// </summary>
        private readonly int timeoutSeconds;
        public static EFLoader Instance
        {
            get
            {
                return _lazyInstance.Value;
            }
        }

        private EFLoader() {
            timeoutSeconds = AppConfigSettings.Get<int>("DbTimeoutSeconds", 180);
        }

        #region EF Config connections - Linq

        /// <summary>
        /// Lazy&lt;T&gt; with its default thread-safety mode runs the constructor at most once,
        /// even when several threads read Instance at the same time.
        /// </summary>
        private static readonly Lazy<EFLoader> _lazyInstance = new Lazy<EFLoader>(() => new EFLoader());

        public static string LoadEFConnectionString(string connectionName)
        {
            // The "encryptedPass" setting, with false as the fallback, is passed on to
            // ConnectionManager together with the connection name.
            return ConnectionManager.LoadEFConnectionString(AppConfigSettings.Get<bool>("encryptedPass", false), connectionName);
        }

        #endregion

        #region EF lazy loader

        public static ESDataModel LoadInstance()
        {

            System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
            var nameCalling = t.GetFrame(1).GetMethod().Name;
            return (ESDataModel)Instance.LoadDbcontext("ESDataModel");
        }

        public DbContext LoadDbcontext(string contextName)
        {
            // EFFactory resolves the named entry to an entity connection string, so an unknown
            // name fails here before any query runs.
            System.Data.Entity.DbContext ret = new ESDataModel(EFFactory.GetEntityConnectionString(contextName));
            // Applies the configured timeout to every command this context sends; the other loader
            // methods do not set it.
            ret.Database.CommandTimeout = timeoutSeconds;
            return ret;
        }

        public DbContext LoadDbContextInstance(string contextName, Type type)
        {
            // The context is built from the given type, so its connection and settings come from
            // that type's own constructor.
            return (System.Data.Entity.DbContext)EFFactory.CreateInstance(type);

        }
        #endregion

        #region EF not lazy loader

        public static ESDataModel LoadNotLazyInstance()
        {

            // This calls LoadNotLazyDbcontext, so the context it returns has lazy loading turned
            // off.
            return (ESDataModel)Instance.LoadNotLazyDbcontext("ESDataModel");
        }

        public DbContext LoadNotLazyDbcontext(string contextName)
        {
            System.Data.Entity.DbContext ret = new ESDataModel(EFFactory.GetEntityConnectionString(contextName));
            // With lazy loading off, navigation properties stay unloaded until they are fetched
            // explicitly, for example with Include.
            ret.Configuration.LazyLoadingEnabled = false;
            return ret;

        }


        public DbContext LoadNotLazyDbContextInstance(string contextName, Type type)
        {
            System.Data.Entity.DbContext db = (System.Data.Entity.DbContext)EFFactory.CreateInstance(type);
            // Disables lazy loading on the context built from the given type, just as
            // LoadNotLazyDbcontext does for ESDataModel.
            db.Configuration.LazyLoadingEnabled = false;

            return db; 

        }
        #endregion

        #region MIST static manager

        /// <summary>
        /// newPassword is passed by ref, so the caller's variable holds whatever value EFFactory
        /// leaves in it.
        /// </summary>
        public static bool UpdatePassword(string userId, string connectionName, ref string newPassword, out string error)
        {
            return Instance.UpdateDBPassword(userId, connectionName, ref newPassword, out error);
        }

        public bool UpdateDBPassword(string userId, string connectionName, ref string newPassword, out string error)
        {
            return EFFactory.UpdateDBPassword(userId, connectionName, ref newPassword, out error);
        }

        public static string LoadSqlConnection(string connectionName)
        {
            return EFFactory.LoadSqlFromEFConnectionString(connectionName);
        }

        #endregion 

    }
}
